using System;

namespace Advise.Core.Logic.Services
{
    /// <summary>
    /// Essences a clip holds on its video server; a clip may hold several.
    /// </summary>
    [Flags]
    public enum EEssence
    {
        IFrame = 1,
        Lgop = 2,
        ProRes = 4
    }

    public enum EResolution
    {
        Hd1080P,
        Hd1080I,
        Sd
    }

    public enum EServerState
    {
        Connected,
        Disconnected,
        Disconnecting
    }

    /// <summary>
    /// Kind of a clip id. An LSM id ("123A") is the id the server's MTPC and Linx give, so MtpcId
    /// and LinxId are the same kind.
    /// </summary>
    public enum EIdType
    {
        LSM,
        UM,
        Variable,
        MtpcId = LSM,
        LinxId = LSM
    }
}
