/*
 * Defines two WCF data-contract enums: the kinds of configuration objects and the operations that
 * can be applied to them. Both share one XML namespace, so their serialized values fall under the
 * same schema.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
    /// <summary>
    /// Under DataContract, only members marked EnumMember can be serialized, and each is written by
    /// its name, so renaming a member changes its wire value.
    /// </summary>
    [DataContract(Namespace = "http://www.mediavendor.example/XMLSchema/Advise/Configuration/")]
    public enum ObjectType
    {
        [EnumMember]
        Template,

        [EnumMember]
        WrapperProfile,

        [EnumMember]
        EncoderProfile,

        [EnumMember]
        Target,

        [EnumMember]
        Processor,

        [EnumMember]
        Icon,

        [EnumMember]
        ScanFolder,

        [EnumMember]
        ScanXml,

        [EnumMember]
        Scan,

        [EnumMember]
        Cluster,

        [EnumMember]
        User,

        [EnumMember]
        XServer,

        [EnumMember]
        Job,

        [EnumMember]
        QueueManagement,

        [EnumMember]
        Observer,

        [EnumMember]
        Label,

        [EnumMember]
        Parameters
    }

    [DataContract(Namespace = "http://www.mediavendor.example/XMLSchema/Advise/Configuration/")]
    public enum Operation
    {
        [EnumMember]
        Create,

        [EnumMember]
        Read,

        [EnumMember]
        Update,

        [EnumMember]
        Delete,

        [EnumMember]
        Publish
    }
}
