using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace ProjectBase.Tools
{
    /// <summary>
    /// Access to a folder, local or on a Windows share (\\server\share). A share with a user name
    /// is connected with those credentials (WNetAddConnection2); any other folder needs no
    /// connection.
    /// </summary>
    public class ShareFolderAccess
    {
        private string _username;
        private string _password;

        /// <param name="path">The folder.</param>
        /// <param name="username">The account of the share, or null/empty for the current one.</param>
        /// <param name="password">The password of the account.</param>
        /// <param name="needWrite">Whether the caller writes to the folder (the account's rights decide).</param>
        public ShareFolderAccess(string path, string username, string password, bool needWrite)
        {
            SharePath = path;
            UpdateCredentials(username, password);
        }

        public string SharePath { get; private set; }

        /// <summary>
        /// The folder, read afresh at each call.
        /// </summary>
        public DirectoryInfo Directory
        {
            get { return new DirectoryInfo(SharePath); }
        }

        /// <summary>
        /// Whether the folder was reachable at the last <see cref="Connect"/>.
        /// </summary>
        public bool IsConnected { get; private set; }

        public void UpdateCredentials(string username, string password)
        {
            _username = username;
            _password = password;
        }

        /// <summary>
        /// Connects a share with the credentials; throws <see cref="Win32Exception"/> when the
        /// share refuses them.
        /// </summary>
        public void Connect()
        {
            IsConnected = false;
            if (IsShare)
            {
                var resource = new NetResource { Type = 1 /* RESOURCETYPE_DISK */, RemoteName = SharePath };
                int error = WNetAddConnection2(ref resource, _password, _username, 0);
                if (error != 0)
                {
                    throw new Win32Exception(error);
                }
            }
            IsConnected = Directory.Exists;
        }

        public void Disconnect()
        {
            if (IsShare && IsConnected)
            {
                WNetCancelConnection2(SharePath, 0, true);
            }
            IsConnected = false;
        }

        private bool IsShare
        {
            get { return SharePath.StartsWith(@"\\") && !string.IsNullOrEmpty(_username) && Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct NetResource
        {
            public int Scope;
            public int Type;
            public int DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(ref NetResource netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);
    }
}
