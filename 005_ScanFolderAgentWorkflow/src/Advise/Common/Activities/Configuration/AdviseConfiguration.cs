using System;

namespace Advise.Common.Activities.Configuration
{
    /// <summary>
    /// Connection settings for the Xsquare server used by the Advise activities.
    /// </summary>
    [Serializable]
    public class AdviseConfiguration
    {
        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the server address
        /// </summary>
        public Uri Uri { get; set; }
    }
}
