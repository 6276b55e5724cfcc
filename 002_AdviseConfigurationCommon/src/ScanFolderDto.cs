/*
 * Adds folder-specific options on top of ScanDto and JobReceiverDto, so one message carries the
 * receiver, scan and folder members together.
 */
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces;
namespace Advise.Configuration.Common
{
    [ DataContract(Namespace = ConfigurationFault.DefaultNamespace)]
    public class ScanFolderDto:ScanDto
    {
        [ DataMember]
        public bool AllowGrowing {get; set;}
        /// <summary>
        /// An int here, although ScanFolderConfigurationParameters declares a bool with the same
        /// name.
        /// </summary>
        [ DataMember]
        public int DelayedMode {get; set;}
        /// <summary>
        /// Nullable, so the sender may leave this limit unset.
        /// </summary>
        [ DataMember]
        public int? MaxRunningSources {get; set;}
        [ DataMember]
        public bool CreateMetadataFile {get; set;}
        /// <summary>
        /// One string, not an array, so any list of extensions has to fit in a single value.
        /// </summary>
        [ DataMember]
        public string Extensions {get; set;}
        [ DataMember]
        public string DoneFolder {get; set;}
        [ DataMember]
        public bool UseFilenameAsVarId {get; set;}
        [ DataMember]
        public bool ForceLocal {get; set;}

        [ DataMember]
        public EScanFolderType ScanFolderType {get; set;}

    }
}
