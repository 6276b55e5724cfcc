using System.Configuration;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Configuration section "LoggingConfiguration/Default/EmailConfiguration"; its settings are
    /// not read.
    /// </summary>
    public class EmailConfiguration : ConfigurationSection
    {
    }
}
