/*
 * Checks LogicLinxService against the stub video server devices. It covers finding clips and
 * servers by MTPC or giga address, and opening Linx transactions on a clip. Each test owns a
 * VideoServerDevices and disposes it, which stops its SNMP agents before the next test in the
 * collection.
 */
using Advise.Core.Logic.Services;
using Advise.Logic.Linx;
using Xunit;

namespace Security.Tests.VideoServers
{
    [Collection("VideoServers")]
    public class LinxClipServiceTests
    {
        [Fact]
        public void ClipAndServerFoundFromGigaAddressAndTransactionCommits()
        {
            using (var devices = new VideoServerDevices())
            {
                var service = new LogicLinxService(devices.Manager, devices.Network);

                // The clip is found from the giga address alone, with a null MTPC address. Its
                // essence is a flag combination, so both flags must match.
                var clip = service.GetClip("103B", null, "10.50.1.1");
                Assert.Equal(EEssence.IFrame | EEssence.Lgop, clip.Essence);
                Assert.Equal(EResolution.Hd1080P, clip.Resolution);
                // A server can also be found by a second giga address.
                Assert.Equal(new System.Version(11, 8), service.GetServer(null, "10.50.2.1").MulticamVersion);

                using (var transaction = service.CreateLinxUnitOfWork("102A", null, "10.50.1.1", null, true))
                {
                    Assert.Equal(EEssence.Lgop, transaction.GetClipEssence());
                }
                // The commit ended the transaction, so the clip can be opened again.
                using (var transaction = service.CreateLinxUnitOfWork("127.0.0.61", "102A"))
                {
                    Assert.Equal(EResolution.Hd1080I, transaction.GetResolution());
                }
            }
        }

        [Fact]
        public void UnknownClipsAndServersAreReported()
        {
            using (var devices = new VideoServerDevices())
            {
                var service = new LogicLinxService(devices.Manager, devices.Network);

                // An unknown clip on a known server makes GetClip return null.
                Assert.Null(service.GetClip("999A", "127.0.0.61", null));
                // Opening a transaction on that unknown clip fails instead, and the error carries
                // LinxIdInvalid.
                var error = Assert.Throws<ClipServiceException>(() => service.CreateLinxUnitOfWork("999A", "127.0.0.61", null));
                Assert.Equal(EErrorCode.LinxIdInvalid, error.LinxErrorCode);
                // An unknown MTPC address gives CannotFindServerException from both GetClip and
                // CreateLinxUnitOfWork.
                Assert.Throws<CannotFindServerException>(() => service.GetClip("101A", "127.0.0.99", null));
                Assert.Throws<CannotFindServerException>(() => service.CreateLinxUnitOfWork("101A", "127.0.0.99", null));
                // An unknown giga address raises a different exception type,
                // UnknownMtpcXServerException.
                Assert.Throws<UnknownMtpcXServerException>(() => service.GetClip("101A", null, "10.9.9.9"));
            }
        }
    }
}
