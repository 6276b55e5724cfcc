using System;
using System.Collections.Generic;
using System.Linq;
using Advise.Jobs;

namespace Advise.Workflow.Common
{
    /// <summary>
    /// Settings of a workflow, read from a job dictionary.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        public Configuration()
        { }

        /// <summary>
        /// Creates a Configuration from a job dictionary; a missing key leaves its setting null.
        /// </summary>
        /// <param name="dictionary">the job dictionary</param>
        public Configuration(IEnumerable<DictionaryItem> dictionary)
        {
            Dictionary = dictionary;
            ErrorFolder = GetValue(Dictionary, "ErrorFolder");
            XsquareUsername = GetValue(Dictionary, "XsquareUsername");
            XsquarePassword = GetValue(Dictionary, "XsquarePassword");
            string xsquareUri = GetValue(Dictionary, "XsquareUri");
            if (xsquareUri != null)
            {
                XsquareUri = new Uri(xsquareUri);
            }
        }

        /// <summary>
        /// Gets the job dictionary the settings were read from.
        /// </summary>
        protected IEnumerable<DictionaryItem> Dictionary { get; private set; }

        /// <summary>
        /// Gets or sets the path to a folder where the item should be moved if the workflow fails
        /// </summary>
        public string ErrorFolder { get; set; }

        /// <summary>
        /// Gets or sets the user name for the Xsquare server
        /// </summary>
        public string XsquareUsername { get; set; }

        /// <summary>
        /// Gets or sets the password for the Xsquare server
        /// </summary>
        public string XsquarePassword { get; set; }

        /// <summary>
        /// Gets or sets the address of the Xsquare server
        /// </summary>
        public Uri XsquareUri { get; set; }

        /// <summary>
        /// Returns the value of the first item named <paramref name="key"/>, or null if there is none.
        /// </summary>
        protected static string GetValue(IEnumerable<DictionaryItem> dictionary, string key)
        {
            DictionaryItem item = dictionary.FirstOrDefault(i => i.Key == key);
            return item == null ? null : item.Value;
        }
    }
}
