// Stand-in for the metadata service that the referencing workflow (024) downloads destination
// metadata from (a server outside the tree): answers HTTP GET on a loopback address with the
// XML files of a folder.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Stubs.Servers.Metadata
{
    /// <summary>
    /// GET &lt;prefix&gt;metadata/NAME answers the file NAME.xml of the folder; anything else is 404.
    /// </summary>
    public sealed class MetadataHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;

        /// <param name="prefix">Listening prefix on a loopback address, e.g. "http://127.0.0.1:18401/".</param>
        /// <param name="folder">Folder holding the metadata files.</param>
        public MetadataHttpServer(string prefix, string folder)
        {
            _folder = folder;
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is HttpListenerException)
            {
                return;
            }

            using (var response = context.Response)
            {
                var segments = context.Request.Url.Segments;
                var name = segments.Length == 3 && segments[1] == "metadata/" ? Uri.UnescapeDataString(segments[2]) : null;
                var path = name != null && Path.GetFileName(name) == name ? Path.Combine(_folder, name + ".xml") : null;
                if (context.Request.HttpMethod != "GET" || path == null || !File.Exists(path))
                {
                    response.StatusCode = 404;
                    return;
                }
                var body = Encoding.UTF8.GetBytes(File.ReadAllText(path));
                response.ContentType = "application/xml; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
