/*
 * Groups scan folder options: growing files, delayed mode, path, extension and version.
 */
using System.Runtime.Serialization;
namespace Advise.Configuration.Common
{
    /// <summary>
    /// No namespace is given, so the contract namespace comes from the CLR namespace rather than
    /// from ConfigurationFault.DefaultNamespace.
    /// </summary>
    [DataContractAttribute]
    public class ScanFolderConfigurationParameters
    {
        [DataMember]
        public bool AllowGrowing { get; set; }
        /// <summary>
        /// A bool here, whereas ScanFolderDto declares DelayedMode as an int.
        /// </summary>
        [DataMember]
        public bool DelayedMode { get; set; }
        [DataMember]
        public string FolderPath { get; set; }
        [DataMember]
        public string Extension { get; set; }
        [DataMember]
        public byte[] Version { get; set; }
    }
}
