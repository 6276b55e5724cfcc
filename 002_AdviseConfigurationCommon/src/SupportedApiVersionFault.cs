/*
 * A configuration fault whose only addition is its type, so a handler can tell it apart.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
    [DataContract (Namespace = ConfigurationFault.DefaultNamespace)]
    public class SupportedApiVersionFault : ConfigurationFault
    {
        public SupportedApiVersionFault(string message) : base(message)
        {
        }
    }
}
