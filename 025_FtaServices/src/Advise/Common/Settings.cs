using System.Net;

namespace Advise.Common
{
    /// <summary>
    /// Settings shared by the Advise parts.
    /// </summary>
    public static class Settings
    {
        private static string staticHost = Dns.GetHostName();

        /// <summary>
        /// The name of this Advise host, as the job processors know it; the machine's host name
        /// unless set.
        /// </summary>
        public static string StaticHost
        {
            get { return staticHost; }
            set { staticHost = value; }
        }
    }
}
