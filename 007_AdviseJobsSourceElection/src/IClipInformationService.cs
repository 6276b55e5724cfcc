/*
 * Declares lookups of a clip by an identifier and three addresses, and of a server by the same
 * three addresses.
 */
using Advise.Core.Logic.Services;

namespace Advise.Jobs.SourceElection
{
    public interface IClipInformationService
    {
        IClip GetClipInfo(string lsmId, string mtpcAddress, string gigaAddress1, string gigaAddress2
            , EIdType idType = EIdType.MtpcId);
        IServer GetServer(string mtpcAddress, string gigaAddress1, string gigaAddress2);
    }
}
