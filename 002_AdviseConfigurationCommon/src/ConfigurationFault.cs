/*
 * Defines serializable fault types for the configuration service, all deriving from the abstract
 * ConfigurationFault, which derives from Fault. Each constructor only passes its message to the
 * base, so the fault's type is what tells one case from another. Three types also carry data
 * members: CredentialConflictFault holds a user and a share, and ObjectDoesNotExistFault and
 * CannotSaveFault hold an ObjectType. Every type repeats the same contract namespace. A new fault
 * needs the same DataContract attribute and namespace to serialize alongside the others.
 */
using ProjectBase.WCF.Error;
using System;
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
    /// <summary>
    /// The base class of all configuration web service faults
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public abstract class ConfigurationFault : Fault
    {
        /// <summary>
        /// Public, but since the class is abstract it runs only through a subclass; it adds nothing
        /// beyond forwarding the message to Fault.
        /// </summary>
        public ConfigurationFault(String message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Like most faults here it adds no data member, so the message text is its only payload
    /// besides the type itself.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class ConcurrencyFault : ConfigurationFault
    {
        public ConcurrencyFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class LicenseValidationFault : ConfigurationFault
    {
        public LicenseValidationFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class JobStillInProgressFault : ConfigurationFault
    {
        public JobStillInProgressFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class DirectoryNotFoundFault : ConfigurationFault
    {
        public DirectoryNotFoundFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class CannotAccessRemoteFault : ConfigurationFault
    {
        public CannotAccessRemoteFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class CannotWriteOrDeleteFault : ConfigurationFault
    {
        public CannotWriteOrDeleteFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class ScanPathAlreadyInUseFault : ConfigurationFault
    {
        public ScanPathAlreadyInUseFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class CredentialConflictFault : ConfigurationFault
    {
        /// <summary>
        /// In code this is set only through the constructor, but DataContractSerializer does not
        /// run constructors when deserializing, so User and Share are filled straight from the
        /// serialized members.
        /// </summary>
        [DataMember]
        public String User { get; set; }

        [DataMember]
        public String Share { get; set; }

        /// <summary>
        /// Stores user and share as given, with no null or empty check, so either may be sent as
        /// null.
        /// </summary>
        public CredentialConflictFault(String message, String user, String share)
            : base(message)
        {
            this.User = user;
            this.Share = share;
        }
    }

    /// <summary>
    /// DataContract sets no Name, so the class name becomes the contract name, and renaming the
    /// class changes the type peers must recognise.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class UnvalidProfileFault : ConfigurationFault
    {
        public UnvalidProfileFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class ScanNotReadyFault : ConfigurationFault
    {
        public ScanNotReadyFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class CannotLinkOrUnlinkJobProcessorFault : ConfigurationFault
    {
        public CannotLinkOrUnlinkJobProcessorFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class JobProcessorConnectionFault : ConfigurationFault
    {
        public JobProcessorConnectionFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class InvalidXMLFault : ConfigurationFault
    {
        public InvalidXMLFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class CannotConfigureJobProcessorFault : ConfigurationFault
    {
        public CannotConfigureJobProcessorFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class ArgumentNullFault : ConfigurationFault
    {
        public ArgumentNullFault(String message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// This is a separate sibling of ArgumentNullFault, so a handler catching one does not catch
    /// the other.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class NameCannotBeNullFault : ConfigurationFault
    {
        public NameCannotBeNullFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class NameAlreadyExistsFault : ConfigurationFault
    {
        public NameAlreadyExistsFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class InvalidJobProcessorTypeFault : ConfigurationFault
    {
        public InvalidJobProcessorTypeFault(String message)
            : base(message)
        {
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class ObjectDoesNotExistFault : ConfigurationFault
    {
        /// <summary>
        /// The constructor sets this once, and the public setter lets serialization fill it on the
        /// receiving side.
        /// </summary>
        [DataMember]
        public ObjectType Type { get; set; }

        public ObjectDoesNotExistFault(String message, ObjectType type)
            : base(message)
        {
            Type = type;
        }
    }

    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class CannotSaveFault : ConfigurationFault
    {
        /// <summary>
        /// Same shape as ObjectDoesNotExistFault: the message plus an ObjectType member set by the
        /// constructor.
        /// </summary>
        [DataMember]
        public ObjectType Type { get; set; }

        public CannotSaveFault(String message, ObjectType type)
            : base(message)
        {
            Type = type;
        }
    }
}
