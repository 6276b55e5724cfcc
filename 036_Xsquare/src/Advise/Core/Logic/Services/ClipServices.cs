using System;

namespace Advise.Core.Logic.Services
{
    /// <summary>
    /// Clip and server facts of the video servers.
    /// </summary>
    public interface ILogicClipService
    {
        IClip GetClip(string id, string mtpcAddress, string gigaAddress1, string gigaAddress2, EIdType idType);

        IServer GetServer(string mtpcAddress, string gigaAddress1, string gigaAddress2);
    }

    public interface IClip
    {
        EEssence Essence { get; }

        EResolution Resolution { get; }

        /// <summary>
        /// Null when the server does not report it.
        /// </summary>
        bool? IsSlowMotion { get; }
    }

    public interface IServer
    {
        EServerState State { get; }

        Version MulticamVersion { get; }
    }

    /// <summary>
    /// An open transaction on one clip, committed or rolled back when disposed.
    /// </summary>
    public interface IClipUnitOfWork : IDisposable
    {
        EEssence GetClipEssence();

        EResolution GetResolution();
    }

    /// <summary>
    /// Error codes of the video server's access library (its refusal codes).
    /// </summary>
    public enum EErrorCode
    {
        LinxIdInvalid = 1
    }

    /// <summary>
    /// A video server refused or failed a clip request; LinxErrorCode is set when Code is a known
    /// <see cref="EErrorCode"/>.
    /// </summary>
    public class ClipServiceException : Exception
    {
        public int Code { get; set; }

        public EErrorCode LinxErrorCode { get; set; }

        public string Error { get; set; }

        public string MethodName { get; set; }

        public override string Message
        {
            get { return MethodName + ": " + Error + " (" + Code + ")"; }
        }
    }

    /// <summary>
    /// No video server answers at the address.
    /// </summary>
    public class CannotFindServerException : Exception
    {
    }

    /// <summary>
    /// No MTPC address is known for the server's addresses.
    /// </summary>
    public class UnknownMtpcXServerException : Exception
    {
    }
}
