using System.Configuration;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Configuration section "LoggingConfiguration/Default/SocketConfiguration"; its settings are
    /// not read.
    /// </summary>
    public class SocketConfiguration : ConfigurationSection
    {
    }
}
