using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Security.Examples
{
    /// <summary>
    /// Video servers: the Linx C API (029), the Linx clip service and source election (018, 007),
    /// the XServer manager over SNMP (011).
    /// </summary>
    public static class VideoServerExamples
    {
        /// <summary>
        /// linx-api &lt;ip[:port]&gt; &lt;lsm id, e.g. 123B&gt; [machine]: calls the native Linx library
        /// (stand-in libLinx64.so) through LinxCsApi: version, an IP address and an LSM id as text.
        /// </summary>
        public static int LinxApi(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: linx-api <ip[:port]> <lsm id, e.g. 123B> [machine]");
                return 1;
            }
            uint version = 0;
            Console.WriteLine("LINX_GetVersion: rc=0x{0:X8} version={1}", LinxCsApi.LinxCsApi.LINX_GetVersion(ref version), version);

            var parts = args[0].Split(':');
            var ip = IPAddress.Parse(parts[0]).GetAddressBytes();
            var address = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0);
            uint rc = LinxCsApi.LinxCsApi.LINX_SetIpAddress(ip[0], ip[1], ip[2], ip[3], parts.Length > 1 ? ushort.Parse(parts[1]) : (ushort)0, ref address);
            string text = null;
            if (rc == LinxCsApi.LinxCsApi.BOFERR_NO_ERROR)
            {
                rc = LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref address, out text);
            }
            Console.WriteLine("LINX_SetIpAddress/LINX_IpAdressToString: rc=0x{0:X8} {1}", rc, text);

            var lsm = Regex.Match(args[1], "^([0-9]+)([A-Z])$");
            var id = new LinxCsApi.LinxCsApi.LINX_ID(0);
            rc = LinxCsApi.LinxCsApi.LINX_SetIdLsm(uint.Parse(lsm.Groups[1].Value), (byte)(lsm.Groups[2].Value[0] - 'A'), args.Length > 2 ? uint.Parse(args[2]) : 0, ref id);
            text = null;
            if (rc == LinxCsApi.LinxCsApi.BOFERR_NO_ERROR)
            {
                rc = LinxCsApi.LinxCsApi.LINX_IdToString(ref id, out text);
            }
            Console.WriteLine("LINX_SetIdLsm/LINX_IdToString: rc=0x{0:X8} {1}", rc, text);
            return rc == LinxCsApi.LinxCsApi.BOFERR_NO_ERROR ? 0 : 2;
        }
    }
}
