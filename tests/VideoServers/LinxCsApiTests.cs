/*
 * Round-trips a Linx id and an IP address through the LinxCsApi interop calls and checks their
 * text forms. It also checks that an LSM number of 0 is refused with BOFERR_INVALID_PARAM.
 */
using System.Collections.Generic;
using Xunit;
using Api = LinxCsApi.LinxCsApi;

namespace Security.Tests.VideoServers
{
    public class LinxCsApiTests
    {
        [Fact]
        public void IdAndAddressGoThroughTheNativeLibraryAndBack()
        {
            var id = new Api.LINX_ID(0);
            Assert.Equal(Api.BOFERR_NO_ERROR, Api.LINX_SetIdLsm(123, 1, 2, ref id));
            string text;
            Assert.Equal(Api.BOFERR_NO_ERROR, Api.LINX_IdToString(ref id, out text));
            Assert.Equal("LSM 123B/02", text);

            var address = new Api.LINX_IPADDRESS(0);
            Api.LINX_SetIpAddress(127, 0, 0, 55, 9000, ref address);
            Api.LINX_IpAdressToString(ref address, out text);
            Assert.Equal("127.0.0.55:9000", text);
            var same = new Api.LINX_IPADDRESS(0);
            Api.LINX_SetIpAddress(127, 0, 0, 55, 9000, ref same);
            // HashSet lookup uses the struct's equality and hash code, so two addresses built from
            // the same parts must compare and hash equal.
            Assert.Contains(same, new HashSet<Api.LINX_IPADDRESS> { address });

            Assert.Equal(Api.BOFERR_INVALID_PARAM, Api.LINX_SetIdLsm(0, 1, 2, ref id));
        }
    }
}
