using System;
using System.Configuration;
using System.IO;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Configuration section of a file logger, e.g.
    /// &lt;DebugFileConfiguration name="Debug" enabled="true" path="logs/debug.log" maxSize="1048576"
    /// filesToKeep="5" severity="DEBUG" dateFormatString="yyyy-MM-dd HH:mm:ss" /&gt;.
    /// </summary>
    public class FileConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("name", DefaultValue = "File")]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("enabled", DefaultValue = true)]
        public bool Enabled
        {
            get { return (bool)this["enabled"]; }
        }

        /// <summary>
        /// The file path as configured; environment variables are expanded by <see cref="GetPath"/>.
        /// </summary>
        [ConfigurationProperty("path", DefaultValue = "")]
        public string Path
        {
            get { return (string)this["path"]; }
        }

        /// <summary>
        /// The size in bytes past which the file is rolled; 0 for no limit.
        /// </summary>
        [ConfigurationProperty("maxSize", DefaultValue = 0)]
        public int MaxSize
        {
            get { return (int)this["maxSize"]; }
        }

        [ConfigurationProperty("filesToKeep", DefaultValue = 1)]
        public int FilesToKeep
        {
            get { return (int)this["filesToKeep"]; }
        }

        [ConfigurationProperty("severity", DefaultValue = LogSeverity.DEBUG)]
        public LogSeverity Severity
        {
            get { return (LogSeverity)this["severity"]; }
        }

        [ConfigurationProperty("dateFormatString", DefaultValue = "yyyy-MM-dd HH:mm:ss.fff")]
        public string DateFormatString
        {
            get { return (string)this["dateFormatString"]; }
        }

        /// <summary>
        /// The file path with environment variables expanded; a relative path is taken under the
        /// application's base directory. Empty when no path is configured.
        /// </summary>
        public string GetPath()
        {
            if (string.IsNullOrEmpty(Path))
            {
                return Path;
            }
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.ExpandEnvironmentVariables(Path));
        }
    }
}
