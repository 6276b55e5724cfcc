using System.Configuration;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Configuration section "LoggingConfiguration/Default/EventConfiguration"; its settings are
    /// not read.
    /// </summary>
    public class EventConfiguration : ConfigurationSection
    {
    }
}
