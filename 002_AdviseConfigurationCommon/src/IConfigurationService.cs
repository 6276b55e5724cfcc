/*
 * Declares the WCF service contract through which clients read and change this application's
 * configuration, its users and roles, and their rights. Each member is an operation contract whose
 * FaultContract attributes list the typed SOAP faults a client can receive. Most members also
 * carry XmlSerializerFormat, so XmlSerializer shapes their messages. The rest, mainly the role,
 * group, rights and profile calls, fall back to the default DataContractSerializer. Many
 * operations take no token argument yet declare InvalidTokenFault and SessionExpiredFault, and the
 * file-level aliases point the short names ConcurrencyFault, CredentialConflictFault, Fault and
 * UnauthorizedOperationFault at Advise.UserManagement types.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using Advise.Jobs;
using ProjectBase.Configuration;
using UserManagement.Common;
using ConcurrencyFault = Advise.UserManagement.ConcurrencyFault;
using CredentialConflictFault = Advise.UserManagement.CredentialConflictFault;
using Fault = Advise.UserManagement.Fault;
using UnauthorizedOperationFault = Advise.UserManagement.UnauthorizedOperationFault;

namespace Advise.Configuration.Common
{
    // Namespaces Advise.UserManagement, Advise.Authentication and Advise.User would otherwise hide
    // the global ones these names mean.
    using Authentication = global::Authentication;
    using User = global::UserManagement.Common.User;
    using UserManagement = global::UserManagement;

    /// <summary>
    /// The Namespace value becomes the XML namespace of this contract's messages and metadata, so
    /// changing it breaks every client generated against the current value.
    /// </summary>
    [ServiceContract(Namespace = "http://www.torbetor.tv/XMLSchema/Advise/Configuration/")]
    public interface IConfigurationService
    {
        #region License

        /// <summary>
        /// Declares only ConfigurationFault, with no authorization or token faults, unlike most
        /// operations further down.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        bool HasValidLicense();
        /// <summary>
        /// The nullable return lets the XML reply carry no date at all, which a client has to tell
        /// apart from a date that has already passed.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        DateTime? GetLicenseValidityDateTime();

        /// <summary>
        /// Has the same return type and fault list as GetLicenseValidityDateTime but is a separate
        /// operation. WCF dispatches by operation name, so renaming or removing either one breaks
        /// clients that call it by that name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        DateTime? GetLicenseValidyDateTime();

        /// <summary>
        /// Returns a plain string, and nothing in the contract constrains its format.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        string GetXsquareVersion();

        #endregion
        #region XServer

        /// <summary>
        /// Saves the whole array in one call and returns nothing. The declared faults cover a
        /// duplicate name, a null argument, a null name, an unknown object and a concurrency clash,
        /// so a client must be ready for any of them from a single call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(NameAlreadyExistsFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(NameCannotBeNullFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void SaveClusters(ClusterDto[] clusters);

        /// <summary>
        /// Read counterpart of SaveClusters: it declares the authorization and token faults but
        /// none of the validation faults that saving can raise.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        ClusterDto[] GetClusters();

        #endregion
        #region Jobs

        /// <summary>
        /// The Public variants declare only ConfigurationFault, plus InvalidJobProcessorTypeFault
        /// for the type filters. They have no UnauthorizedOperationFault and no token faults, in
        /// contrast with GetJobProcessors and GetJobProcessorsByType below.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        JobProcessorDto[] PublicGetJobProcessors();

        /// <summary>
        /// Filters by a single type string, with InvalidJobProcessorTypeFault as the declared
        /// answer to a type the service rejects.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(InvalidJobProcessorTypeFault))]
        [XmlSerializerFormat]
        JobProcessorDto[] PublicGetJobProcessorsByType(string type);

        /// <summary>
        /// Array form of PublicGetJobProcessorsByType. One fault type covers a rejected entry
        /// anywhere in the array.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(InvalidJobProcessorTypeFault))]
        [XmlSerializerFormat]
        JobProcessorDto[] PublicGetJobProcessorsByTypes(string[] types);
        
        /// <summary>
        /// Returns job processor types as strings, the same kind of value that the ByType and
        /// ByTypes operations take as input.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        string[] PublicGetJobProcessorTypes();

        /// <summary>
        /// Authenticated counterpart of PublicGetJobProcessors. It has the same return type but can
        /// also fail with UnauthorizedOperationFault, InvalidTokenFault or SessionExpiredFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        JobProcessorDto[] GetJobProcessors();

        /// <summary>
        /// Authenticated form of PublicGetJobProcessorsByType, keeping the same
        /// InvalidJobProcessorTypeFault for a rejected type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(InvalidJobProcessorTypeFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        JobProcessorDto[] GetJobProcessorsByType(string type);

        /// <summary>
        /// Job processors are keyed by int here, unlike the Guid keys used for profiles, templates,
        /// scans, targets, icons and labels.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        JobProcessorDto GetJobProcessorById(int id);

        /// <summary>
        /// Takes the settings and an enable flag together, so one call both configures and sets the
        /// enabled state. JobProcessorConnectionFault and CannotConfigureJobProcessorFault are its
        /// declared answers when the processor cannot be reached or will not take the settings.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(JobProcessorConnectionFault))]
        [FaultContract(typeof(CannotConfigureJobProcessorFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void SaveJobProcessorConfiguration(int jobProcessorId, JobProcessorConfigurationDto config, bool enableJobProcessor);

        /// <summary>
        /// Takes the same id, enable flag and fault list as SaveJobProcessorConfiguration, but the
        /// settings arrive as RawDictionaryItem entries instead of a typed
        /// JobProcessorConfigurationDto. This is the same shape that
        /// GetDefaultProcessorConfigurationDictionary returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(JobProcessorConnectionFault))]
        [FaultContract(typeof(CannotConfigureJobProcessorFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void SaveJobProcessorConfigurationDictionary(int jobProcessorId, RawDictionaryItem[] config, bool enableJobProcessor);

        /// <summary>
        /// Declares LicenseValidationFault, which LinkJobProcessor also declares, alongside the
        /// connection and unknown-object faults for the int id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(JobProcessorConnectionFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void ReconnectJobProcessor(int id);

        /// <summary>
        /// Marked Obsolete, so C# code compiled against this interface gets a compiler warning,
        /// though the member is still an operation contract. It takes no processor type, whereas
        /// GetDefaultProcessorConfigurationDictionary does.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        [Obsolete]
        JobProcessorConfigurationDto GetDefaultProcessorConfiguration();

        /// <summary>
        /// Returns default settings for the given type as RawDictionaryItem entries, the same item
        /// type SaveJobProcessorConfigurationDictionary accepts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        RawDictionaryItem[] GetDefaultProcessorConfigurationDictionary(string type);
        #endregion
        #region EncoderProfiles

        /// <summary>
        /// Returns every encoder profile in one array; there are no paging or filter parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        EncoderProfileDto[] GetEncoderProfiles();

        /// <summary>
        /// Reads a single encoder profile by Guid and declares the same faults as
        /// GetEncoderProfiles.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        EncoderProfileDto GetEncoderProfileById(Guid id);

        /// <summary>
        /// Returns a Guid, the same key type that GetEncoderProfileById, DeleteEncoderProfile and
        /// IsEncoderProfileInUse take. CannotSaveFault is declared here, on SaveWrapperProfile and
        /// on SaveXServer, but on no other Save operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(CannotSaveFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(NameAlreadyExistsFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(NameCannotBeNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveEncoderProfile(EncoderProfileDto profile);

        /// <summary>
        /// ObjectDoesNotExistFault is the declared answer for a Guid with no profile behind it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteEncoderProfile(Guid id);

        /// <summary>
        /// Returns a bare bool for one Guid. Checking and then deleting are two separate calls, so
        /// the answer can change between them.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        bool IsEncoderProfileInUse(Guid id);

        #endregion
        #region WrapperProfiles

        /// <summary>
        /// The wrapper profile operations mirror the encoder profile ones one for one, with the
        /// same key type, return shapes and fault lists.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        WrapperProfileDto[] GetWrapperProfiles();

        /// <summary>
        /// Reads one wrapper profile by Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        WrapperProfileDto GetWrapperProfileById(Guid id);

        /// <summary>
        /// Returns the saved profile's Guid. Like SaveEncoderProfile, it declares
        /// NameAlreadyExistsFault and NameCannotBeNullFault, so the name is checked on save.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(CannotSaveFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(NameAlreadyExistsFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(NameCannotBeNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveWrapperProfile(WrapperProfileDto profile);

        /// <summary>
        /// Declares ObjectDoesNotExistFault for an unknown Guid, as DeleteEncoderProfile does.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteWrapperProfile(Guid id);

        /// <summary>
        /// As with IsEncoderProfileInUse, the answer holds only for the moment of the call, not for
        /// a later DeleteWrapperProfile.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        bool IsWrapperProfileInUse(Guid id);

        #endregion
        #region JobTemplates

        /// <summary>
        /// Template reads take a supportedApiVersion string. InvalidXMLFault is declared on both
        /// template reads and on no other operation in the contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(InvalidXMLFault))]
        [XmlSerializerFormat]
        JobTemplateDto[] GetJobTemplates(string supportedApiVersion);

        /// <summary>
        /// Of the two template reads, only this one declares SupportedApiVersionFault. The same
        /// split holds for scan folders, XML scans and targets: the array read lacks it and the
        /// by-id read has it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(SupportedApiVersionFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(InvalidXMLFault))]
        [XmlSerializerFormat]
        JobTemplateDto GetJobTemplateById(Guid id, string supportedApiVersion);

        /// <summary>
        /// Returns the template's Guid. Besides the name and concurrency faults it declares
        /// ObjectDoesNotExistFault, whereas SaveEncoderProfile declares CannotSaveFault instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(NameAlreadyExistsFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(NameCannotBeNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveJobTemplate(JobTemplateDto template);

        /// <summary>
        /// Its in-use check is the separate IsTemplateInUse call, which a client has to make
        /// itself.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteJobTemplate(Guid id);

        
        /// <summary>
        /// Parameter names become element names in the XML message body, so renaming templateId to
        /// match the id used elsewhere would break existing clients.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        bool IsTemplateInUse(Guid templateId);
        #endregion
        #region Scans

        /// <summary>
        /// Like the template and target reads, scan folder reads take a supportedApiVersion string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        ScanFolderDto[] GetScanFolders(string supportedApiVersion);

        /// <summary>
        /// By-id scan folder read; it adds SupportedApiVersionFault to the faults of
        /// GetScanFolders.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(SupportedApiVersionFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        ScanFolderDto GetScanFolderById(Guid id, string supportedApiVersion);

        /// <summary>
        /// Returns a Guid. Unlike SaveJobTemplate and SaveTarget, it declares no name faults, so no
        /// name uniqueness or non-null check is advertised for scan folders.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveScanFolder(ScanFolderDto scan);

        /// <summary>
        /// Takes a Guid of the same kind that SaveScanFolder returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteScanFolder(Guid scanId);

        /// <summary>
        /// Has the longest fault list in the contract. Besides the authorization and token faults
        /// it declares DirectoryNotFoundFault, CannotAccessRemoteFault, CannotWriteOrDeleteFault,
        /// ScanPathAlreadyInUseFault, UnvalidProfileFault, ScanNotReadyFault and
        /// CredentialConflictFault. That last one is the Advise.UserManagement type, via the alias
        /// at the top.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ScanNotReadyFault))]
        [FaultContract(typeof(CredentialConflictFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(UnvalidProfileFault))]
        [FaultContract(typeof(CannotWriteOrDeleteFault))]
        [FaultContract(typeof(CannotAccessRemoteFault))]
        [FaultContract(typeof(DirectoryNotFoundFault))]
        [FaultContract(typeof(ScanPathAlreadyInUseFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void StartScan(Guid id);

        /// <summary>
        /// Shares DirectoryNotFoundFault, CannotAccessRemoteFault and ScanPathAlreadyInUseFault
        /// with StartScan, but none of its profile, credential or readiness faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DirectoryNotFoundFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ScanPathAlreadyInUseFault))]
        [FaultContract(typeof(CannotAccessRemoteFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        void StopScan(Guid id);

        #endregion
        #region Scans

        /// <summary>
        /// XML scans have their own read, save and delete operations, parallel to the scan folder
        /// ones, but no start or stop operations in this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        XmlScanDto[] GetXmlScans(string supportedApiVersion);

        /// <summary>
        /// By-id XML scan read; it adds SupportedApiVersionFault to the faults of GetXmlScans.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(SupportedApiVersionFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        XmlScanDto GetXmlScanById(Guid id, string supportedApiVersion);

        /// <summary>
        /// Returns a Guid, the same key type that GetXmlScanById and DeleteXmlScan take.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveXmlScan(XmlScanDto scan);

        /// <summary>
        /// Declares ObjectDoesNotExistFault for an unknown scanId.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteXmlScan(Guid scanId);
        #endregion

        #region Authentication

        /// <summary>
        /// Its string result is the same type that Logout and GetUserByToken accept as their token
        /// argument. Its only declared faults are ValidateUserFault and the generic
        /// Authentication.Common.Fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.ValidateUserFault))]
        [XmlSerializerFormat]
        string Authenticate(string username, string password);

        /// <summary>
        /// Takes no arguments, so the NTLM credentials it refers to cannot come from the message
        /// body.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.ValidateUserFault))]
        [XmlSerializerFormat]
        string AuthenticateWithNtlmCredentials();

        /// <summary>
        /// One of only two operations that take the token as an argument; the other is
        /// GetUserByToken.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void Logout(string token);

        /// <summary>
        /// Returns a bare int with no unit stated in the contract. It takes no token, yet can fail
        /// with InvalidTokenFault or SessionExpiredFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        int GetRemainingSessionTime();
        
        /// <summary>
        /// Has no XmlSerializerFormat, so it uses DataContractSerializer. Fault here resolves
        /// through the file-level alias to Advise.UserManagement.Fault, not to the
        /// Authentication.Common.Fault that the neighbouring operations declare.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidAuthenticationMode))]
        string GetAuthenticationMode();

        #endregion

        #region Targets
        /// <summary>
        /// Target reads take supportedApiVersion like the template and scan reads.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        TargetDto[] GetTargets(string supportedApiVersion);

        /// <summary>
        /// By-id target read; it adds SupportedApiVersionFault to the faults of GetTargets.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(SupportedApiVersionFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        TargetDto GetTargetById(Guid id, string supportedApiVersion);

        /// <summary>
        /// Declares exactly the same faults as SaveJobTemplate. The Guid it returns is the same key
        /// type as the targetId taken by PublishTarget, UnPublishTarget and
        /// GetGroupsPublishedToTarget.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(NameAlreadyExistsFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(NameCannotBeNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveTarget(TargetDto target);

        /// <summary>
        /// Declares ObjectDoesNotExistFault for an unknown Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteTarget(Guid id);

        #endregion
        #region Icons

        /// <summary>
        /// Returns every icon in one array with no filter parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        IconDto[] GetIcons();

        /// <summary>
        /// Reads one icon by Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        IconDto GetIconById(Guid id);

        /// <summary>
        /// Declares no name faults, as with SaveLabel, SaveScanFolder and SaveXmlScan, so only
        /// null, concurrency and unknown-object failures are advertised.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveIcon(IconDto icon);

        /// <summary>
        /// Declares ObjectDoesNotExistFault for an unknown Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteIcon(Guid id); 

        #endregion
        #region Parameters

        /// <summary>
        /// Parameters form a single ParametersDto with no id: this call reads the whole object and
        /// SetParameters takes the whole object back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        ParametersDto GetParameters();

        /// <summary>
        /// ArgumentNullFault is its only validation fault, and it declares no ConcurrencyFault,
        /// unlike the Save operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void SetParameters(ParametersDto parameters);

        #endregion
        #region Labels

        /// <summary>
        /// Returns every label in one array.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        LabelDto[] GetLabels();

        /// <summary>
        /// Reads one label by Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        LabelDto GetLabelById(Guid id);

        /// <summary>
        /// Returns the label's Guid and declares no name faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(ConcurrencyFault))]
        [FaultContract(typeof(ArgumentNullFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        Guid SaveLabel(LabelDto label);

        /// <summary>
        /// Declares ObjectDoesNotExistFault for an unknown Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteLabel(Guid id); 

        #endregion

        /// <summary>
        /// Takes the processor id as a string, whereas GetJobProcessorById and
        /// ReconnectJobProcessor take an int. Its fault attributes come before OperationContract,
        /// and attribute order on a member has no effect.
        /// </summary>
        [FaultContract(typeof(CannotLinkOrUnlinkJobProcessorFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [OperationContract]
        [XmlSerializerFormat]
        void LinkJobProcessor(string id);

        /// <summary>
        /// Declares JobStillInProgressFault, which LinkJobProcessor lacks, and drops
        /// LinkJobProcessor's LicenseValidationFault.
        /// </summary>
        [FaultContract(typeof(JobStillInProgressFault))]
        [FaultContract(typeof(CannotLinkOrUnlinkJobProcessorFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [OperationContract]
        [XmlSerializerFormat]
        void UnLinkJobProcessor(string id);

        #region UserManagement

        /// <summary>
        /// User is the namespace-level alias for UserManagement.Common.User, and the password is
        /// sent as a separate argument rather than inside it. The unqualified
        /// UnauthorizedOperationFault maps through the file-level alias to
        /// Advise.UserManagement.UnauthorizedOperationFault, the same type written out in full
        /// elsewhere.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.ObjectAlreadyExistsFault))]
        [FaultContract(typeof(UserManagement.Common.UnknownGroupFault))]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        void CreateUser(User user, string password);

        /// <summary>
        /// Takes no password, so ChangePassword is the only operation here that sets a new password
        /// for an existing user.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownGroupFault))]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        void UpdateUser(User user);

        /// <summary>
        /// Users are addressed by username string, not by a numeric or Guid id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        void DeleteUser(string username);

        /// <summary>
        /// Looks a user up by username; UnknownUserFault is the declared answer when none matches.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        User GetUserByUsername(string username);

        /// <summary>
        /// Returns every user in one array.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        User[] GetUsers();

        /// <summary>
        /// Takes nothing and returns nothing, so its effect is visible to a client only through
        /// later reads such as GetUsers.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        void RefreshUsers();

        /// <summary>
        /// Takes the target username as well as the new password, so the user being changed is
        /// named explicitly rather than taken from the session.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        void ChangePassword(string username, string newPassword);

        /// <summary>
        /// Has no arguments and declares only Authentication.Common.Fault, with no token,
        /// authorization or license faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [XmlSerializerFormat]
        void CreateRecoveryUser();

        /// <summary>
        /// Takes the token explicitly. Apart from UnknownUserFault, it declares only the generic
        /// and token faults, and no UnauthorizedOperationFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownUserFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        User GetUserByToken(string token);

        /// <summary>
        /// Returns role names as strings, the same kind of value that CreateRole, DeleteRole and
        /// the role-rights operations take.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        string[] GetAllRoles();

        /// <summary>
        /// ObjectAlreadyExistsFault is the declared answer to a role name that is already taken.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.ObjectAlreadyExistsFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(LicenseValidationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        [XmlSerializerFormat]
        void CreateRole(string roleName);

        /// <summary>
        /// Has no XmlSerializerFormat, and its Fault is the aliased Advise.UserManagement.Fault
        /// rather than Authentication.Common.Fault. CannotDeleteObjectFault is its declared
        /// refusal.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(UserManagement.Common.CannotDeleteObjectFault))]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        void DeleteRole(string roleName);

        /// <summary>
        /// Profile operations store string values under string keys, take no username, and use
        /// DataContractSerializer because they lack XmlSerializerFormat.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        void SaveProfile(string key, string value);

        /// <summary>
        /// Declares ProfileManagement.Common.KeyNotFoundFault for an unknown key, which SaveProfile
        /// does not declare.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ProfileManagement.Common.KeyNotFoundFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        string GetProfile(string key);

        /// <summary>
        /// Like GetProfile, it declares KeyNotFoundFault for an unknown key.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ProfileManagement.Common.KeyNotFoundFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        void DeleteProfile(string key);

        #endregion

        #region Time functions

        /// <summary>
        /// Both time operations return a non-nullable DateTime and declare only ConfigurationFault,
        /// with no token faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        DateTime GetNow();

        /// <summary>
        /// UTC counterpart of GetNow, with the same fault list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationFault))]
        [XmlSerializerFormat]
        DateTime GetUtcNow();

        #endregion

        #region XServers

        /// <summary>
        /// Returns one XServersDto wrapper rather than an array. ServiceKnownType registers
        /// XServerDto as a type that may appear in that response.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(XServerDto))]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        XServersDto GetXServers();

        /// <summary>
        /// XServers are keyed by int, the same key type as the id DeleteXServer takes. A duplicate
        /// is reported with UserManagement.Common.ObjectAlreadyExistsFault rather than
        /// NameAlreadyExistsFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(CannotSaveFault))]
        [FaultContract(typeof(UserManagement.Common.ObjectAlreadyExistsFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        int SaveXServer(XServerDto xServer);

        /// <summary>
        /// Declares both ObjectDoesNotExistFault for an unknown id and CannotDeleteObjectFault as a
        /// refusal.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(UserManagement.Common.CannotDeleteObjectFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DeleteXServer(int id);

        /// <summary>
        /// Takes nothing and returns nothing, so any outcome other than a fault reaches the client
        /// only through other operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        void DiscoverXServers();

        #endregion

        #region Groups and rights

        /// <summary>
        /// The group operations lack XmlSerializerFormat and so use DataContractSerializer, unlike
        /// most of the contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.ObjectAlreadyExistsFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void CreateGroup(string groupName);

        /// <summary>
        /// CannotDeleteObjectFault is its declared refusal; no UnknownGroupFault is declared here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.CannotDeleteObjectFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void DeleteGroup(string groupName);

        /// <summary>
        /// Returns group names as strings, the same kind of value that PublishTarget and
        /// UnPublishTarget take as groupName.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        string[] GetAllGroups();

        /// <summary>
        /// Applies RightDetailDto entries to a role across a whole ObjectType.
        /// AddOrUpdateRoleRightOnObject narrows this to one objectId and takes bare Operation
        /// values.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void AddOrUpdateRoleRightOnObjectType(string rolename, ObjectType objectType, RightDetailDto[] rightDetails);

        /// <summary>
        /// Targets one object of the given type; the objectId is a string whichever ObjectType is
        /// passed.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void AddOrUpdateRoleRightOnObject(string rolename, ObjectType objectType, string objectId, Operation[] operations);

        /// <summary>
        /// The null default applies only to C# code compiled against this interface, because
        /// defaults are filled in at compile time. UnknownRightFault is the declared answer when
        /// there is no such right to delete.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(UserManagement.Common.UnknownRightFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void DeleteRoleRight(string rolename, ObjectType objectType, string objectId = null);

        /// <summary>
        /// Takes only a role name and declares UnknownRoleFault for an unknown one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void DeleteAllRoleRights(string rolename);

        /// <summary>
        /// Takes no role name and so declares no UnknownRoleFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void DeleteAllRightsForObjectType(ObjectType objectType);

        /// <summary>
        /// Like DeleteRole, it declares the aliased Advise.UserManagement.Fault. Unlike the other
        /// rights operations, it declares no UnauthorizedOperationFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownRoleFault))]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        Right[] GetRoleRights(string rolename);

        /// <summary>
        /// objectId is a string, as in AddOrUpdateRoleRightOnObject and DeleteRoleRight, while the
        /// entity operations above key by Guid or int.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void DeleteAllRightsForObject(ObjectType objectType, string objectId);

        /// <summary>
        /// Links a group name to a target Guid. UnknownGroupFault and ObjectDoesNotExistFault are
        /// declared for the two arguments.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownGroupFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void PublishTarget(string groupName, Guid targetId);

        /// <summary>
        /// Declares UnknownRightFault, which PublishTarget does not declare.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownGroupFault))]
        [FaultContract(typeof(UserManagement.Common.UnknownRightFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        void UnPublishTarget(string groupName, Guid targetId);

        /// <summary>
        /// Returns group names as strings for one target Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserManagement.Common.UnknownRightFault))]
        [FaultContract(typeof(ObjectDoesNotExistFault))]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        string[] GetGroupsPublishedToTarget(Guid targetId);

        /// <summary>
        /// Takes a batch of CanIDetailDto checks in one call and returns a bool array.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Authentication.Common.Fault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [FaultContract(typeof(UnauthorizedOperationFault))]
        bool[] CanI(CanIDetailDto[] details);

        #endregion

        /// <summary>
        /// Declares no faults and has no XmlSerializerFormat, so any failure reaches the client as
        /// a fault not typed by this contract.
        /// </summary>
        [OperationContract]
        Advise.Jobs.Enum[] GetEnums();

        /// <summary>
        /// Unlike GetJobTemplates, it takes no supportedApiVersion and declares no InvalidXMLFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Advise.UserManagement.UnauthorizedOperationFault))]
        [FaultContract(typeof(ConfigurationFault))]
        [FaultContract(typeof(Authentication.Common.InvalidTokenFault))]
        [FaultContract(typeof(Authentication.Common.SessionExpiredFault))]
        [XmlSerializerFormat]
        JobTemplateLiteDto[] GetJobTemplatesLite();
    }
}
