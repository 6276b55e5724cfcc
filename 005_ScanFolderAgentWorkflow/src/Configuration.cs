using System;
using System.Collections.Generic;
using Advise.Jobs;

namespace ScanFolderAgent.Workflow
{
    /// <summary>
    /// Stores configuration parameters for the workflow
    /// </summary>
    [Serializable]
    public class Configuration : Advise.Workflow.Common.Configuration
    {
        /// <summary>
        /// Parameterless constructor leaves every setting at its default: null folders, both flags
        /// false.
        /// </summary>
        public Configuration()
        { }

        /// <summary>
        /// Constructor creation a Configuration from a job dictionary
        /// </summary>
        /// <param name="dictionary">the job dictionary</param>
        public Configuration(IEnumerable<DictionaryItem> dictionary)
            : base(dictionary)
        {
            // Folders are read as given; a missing key leaves them null and no path check is made
            // here.
            DoneFolder = GetValue(Dictionary, "DoneFolder");
            ErrorFolder = GetValue(Dictionary, "ErrorFolder");

            // A missing key leaves CreateMetadata false; any other value must parse as "true" or
            // "false" (case-insensitive), else Boolean.Parse throws FormatException and the
            // constructor fails.
            string execCreateMetadata = GetValue(Dictionary, "CreateMetadata");
            if (execCreateMetadata != null)
            {
                CreateMetadata = Boolean.Parse(execCreateMetadata);
            }
            // Same rule as CreateMetadata: absent means false, an unparsable value throws.
            string execAllowGrowing = GetValue(Dictionary, "AllowGrowing");
            if (execAllowGrowing != null)
            {
                AllowGrowing = Boolean.Parse(execAllowGrowing);
            }
        }

        /// <summary>
        /// Gets or sets the path to a folder where the item to transfer should be moved
        /// after completing the workflow
        /// </summary>
        public string DoneFolder { get; set; }

        /// <summary>
        /// Gets or sets the path to a folder where the item to transfer should be moved
        /// if the workflow fails
        /// </summary>
        public string ErrorFolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if a CreateMetadataJob should be
        /// created to wrap the content with desired metadata.
        /// </summary>
        public bool CreateMetadata { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if file growing is allowed.
        /// </summary>
        public bool AllowGrowing { get; set; }
    }
}
