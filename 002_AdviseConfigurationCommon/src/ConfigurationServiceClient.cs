/*
 * Client-side WCF proxy for the configuration service: every operation of IConfigurationService is
 * forwarded unchanged to the channel that ClientBase builds from the chosen endpoint. The
 * channel's return value or exception comes straight back to the caller. The constructors only
 * decide where that endpoint comes from, either a named entry in the application's configuration
 * or an explicit binding and address. The one piece of state added on top of ClientBase is the
 * header scope kept by AddHeader. Headers must therefore be added before the calls meant to carry
 * them, and on the same thread.
 */
namespace Advise.Configuration.Common {
    using Advise.Jobs;
    using ProjectBase.Configuration;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using global::UserManagement.Common;
    // Namespace Advise.UserManagement would otherwise hide the global one.
    using UserManagement = global::UserManagement;
    
    
    /// <summary>
    /// Holds no data of its own beyond the base proxy and the header scope. No method checks its
    /// arguments, so null or odd values go to the service as they are, and any fault the service
    /// raises surfaces as a WCF exception on the calling thread.
    /// </summary>
    public class ConfigurationServiceClient : System.ServiceModel.ClientBase<IConfigurationService>, IConfigurationService {
        
        /// <summary>
        /// Uses the one endpoint for this contract found in the application's configuration; WCF
        /// fails when it finds none, or more than one, because no name is given to choose between
        /// them.
        /// </summary>
        public ConfigurationServiceClient() {
        }
        
        /// <summary>
        /// Picks the configured endpoint by its name, and uses the address written in that entry.
        /// </summary>
        public ConfigurationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes the binding and behaviours from the named entry but replaces its address with this
        /// string, which must parse as an absolute URI.
        /// </summary>
        public ConfigurationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ConfigurationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration file at all, because the caller supplies both the binding and the
        /// address.
        /// </summary>
        public ConfigurationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Null until the first AddHeader. After that the same scope is reused by every later
        /// AddHeader, so all added headers collect in one outgoing context.
        /// </summary>
        private OperationContextScope headerScope;
        
        /// <summary>
        /// The scope that holds the headers stays open, so they go with every later call that this
        /// thread makes through the proxy.
        /// </summary>
        public void AddHeader(MessageHeader header) {
            // First call only: creating the scope makes a fresh OperationContext for InnerChannel
            // current on this thread. Later calls reuse it instead of stacking new scopes.
            if (this.headerScope == null) {
                this.headerScope = new OperationContextScope(this.InnerChannel);
            }
            // Headers accumulate, so a second AddHeader adds to the same outgoing collection
            // rather than replacing the first. The call goes through OperationContext.Current, so
            // it must run on the thread that created the scope, where that context is still
            // current.
            OperationContext.Current.OutgoingMessageHeaders.Add(header);
        }
        
        /// <summary>
        /// The API version string is sent as given; the proxy does not check it, and which targets
        /// come back is decided by the service.
        /// </summary>
        public Advise.Configuration.Common.TargetDto[] GetTargets(string supportedApiVersion) {
            return base.Channel.GetTargets(supportedApiVersion);
        }
        
        /// <summary>
        /// Returns the Guid the service reports for the saved target, which is the id that
        /// GetTargetById and DeleteTarget take.
        /// </summary>
        public System.Guid SaveTarget(Advise.Configuration.Common.TargetDto target) {
            return base.Channel.SaveTarget(target);
        }
        
        public void DeleteTarget(System.Guid id) {
            base.Channel.DeleteTarget(id);
        }
        
        public Advise.Configuration.Common.IconDto[] GetIcons() {
            return base.Channel.GetIcons();
        }
        
        public System.Guid SaveIcon(Advise.Configuration.Common.IconDto icon) {
            return base.Channel.SaveIcon(icon);
        }
        
        public void DeleteIcon(System.Guid id) {
            base.Channel.DeleteIcon(id);
        }
        
        public Advise.Configuration.Common.LabelDto[] GetLabels() {
            return base.Channel.GetLabels();
        }
        
        public Advise.Configuration.Common.LabelDto GetLabelById(System.Guid id) {
            return base.Channel.GetLabelById(id);
        }
        
        public System.Guid SaveLabel(Advise.Configuration.Common.LabelDto label) {
            return base.Channel.SaveLabel(label);
        }
        
        public void DeleteLabel(System.Guid id) {
            base.Channel.DeleteLabel(id);
        }
        
        /// <summary>
        /// Sends the whole array in one call and returns nothing, unlike the single-item Save
        /// methods, which return an id.
        /// </summary>
        public void SaveClusters(Advise.Configuration.Common.ClusterDto[] clusters) {
            base.Channel.SaveClusters(clusters);
        }
        
        public Advise.Configuration.Common.ClusterDto[] GetClusters() {
            return base.Channel.GetClusters();
        }
        
        public Advise.Configuration.Common.JobProcessorDto[] GetJobProcessors() {
            return base.Channel.GetJobProcessors();
        }
        
        public Advise.Configuration.Common.JobProcessorDto GetJobProcessorById(int id) {
            return base.Channel.GetJobProcessorById(id);
        }
        
        /// <summary>
        /// The dictionary variant below takes RawDictionaryItem entries instead of a
        /// JobProcessorConfigurationDto, with the same id and flag parameters. Both methods pass
        /// enableJobProcessor through unchanged.
        /// </summary>
        public void SaveJobProcessorConfiguration(int jobProcessorId, Advise.Configuration.Common.JobProcessorConfigurationDto config, bool enableJobProcessor) {
            base.Channel.SaveJobProcessorConfiguration(jobProcessorId, config, enableJobProcessor);
        }
        
        public void SaveJobProcessorConfigurationDictionary(int jobProcessorId, ProjectBase.Configuration.RawDictionaryItem[] config, bool enableJobProcessor) {
            base.Channel.SaveJobProcessorConfigurationDictionary(jobProcessorId, config, enableJobProcessor);
        }
        
        /// <summary>
        /// The type string selects which defaults the service returns.
        /// GetDefaultProcessorConfiguration further down takes no type and returns the typed DTO
        /// instead.
        /// </summary>
        public ProjectBase.Configuration.RawDictionaryItem[] GetDefaultProcessorConfigurationDictionary(string type) {
            return base.Channel.GetDefaultProcessorConfigurationDictionary(type);
        }
        
        public Advise.Configuration.Common.EncoderProfileDto[] GetEncoderProfiles() {
            return base.Channel.GetEncoderProfiles();
        }
        
        public Advise.Configuration.Common.EncoderProfileDto GetEncoderProfileById(System.Guid id) {
            return base.Channel.GetEncoderProfileById(id);
        }
        
        public System.Guid SaveEncoderProfile(Advise.Configuration.Common.EncoderProfileDto profile) {
            return base.Channel.SaveEncoderProfile(profile);
        }
        
        public void DeleteEncoderProfile(System.Guid id) {
            base.Channel.DeleteEncoderProfile(id);
        }
        
        /// <summary>
        /// The answer reflects the service at the moment of the call. It can be out of date by the
        /// time a following DeleteEncoderProfile is sent, because the two are separate round trips.
        /// </summary>
        public bool IsEncoderProfileInUse(System.Guid id) {
            return base.Channel.IsEncoderProfileInUse(id);
        }
        
        public Advise.Configuration.Common.WrapperProfileDto[] GetWrapperProfiles() {
            return base.Channel.GetWrapperProfiles();
        }
        
        public Advise.Configuration.Common.WrapperProfileDto GetWrapperProfileById(System.Guid id) {
            return base.Channel.GetWrapperProfileById(id);
        }
        
        public System.Guid SaveWrapperProfile(Advise.Configuration.Common.WrapperProfileDto profile) {
            return base.Channel.SaveWrapperProfile(profile);
        }
        
        public void DeleteWrapperProfile(System.Guid id) {
            base.Channel.DeleteWrapperProfile(id);
        }
        
        public bool IsWrapperProfileInUse(System.Guid id) {
            return base.Channel.IsWrapperProfileInUse(id);
        }
        
        public Advise.Configuration.Common.JobTemplateDto[] GetJobTemplates(string supportedApiVersion) {
            return base.Channel.GetJobTemplates(supportedApiVersion);
        }
        
        public Advise.Configuration.Common.JobTemplateDto GetJobTemplateById(System.Guid id, string supportedApiVersion) {
            return base.Channel.GetJobTemplateById(id, supportedApiVersion);
        }
        
        public System.Guid SaveJobTemplate(Advise.Configuration.Common.JobTemplateDto template) {
            return base.Channel.SaveJobTemplate(template);
        }
        
        public void DeleteJobTemplate(System.Guid id) {
            base.Channel.DeleteJobTemplate(id);
        }
        
        /// <summary>
        /// Takes a template id, the same Guid that SaveJobTemplate returns.
        /// </summary>
        public bool IsTemplateInUse(System.Guid templateId) {
            return base.Channel.IsTemplateInUse(templateId);
        }
        
        public Advise.Configuration.Common.ScanFolderDto[] GetScanFolders(string supportedApiVersion) {
            return base.Channel.GetScanFolders(supportedApiVersion);
        }
        
        public Advise.Configuration.Common.ScanFolderDto GetScanFolderById(System.Guid id, string supportedApiVersion) {
            return base.Channel.GetScanFolderById(id, supportedApiVersion);
        }
        
        public System.Guid SaveScanFolder(Advise.Configuration.Common.ScanFolderDto scan) {
            return base.Channel.SaveScanFolder(scan);
        }
        
        public void DeleteScanFolder(System.Guid scanId) {
            base.Channel.DeleteScanFolder(scanId);
        }
        
        /// <summary>
        /// StartScan and StopScan both take the scan folder id, forward only that id and return
        /// nothing.
        /// </summary>
        public void StartScan(System.Guid id) {
            base.Channel.StartScan(id);
        }
        
        public void StopScan(System.Guid id) {
            base.Channel.StopScan(id);
        }
        
        public Advise.Configuration.Common.XmlScanDto[] GetXmlScans(string supportedApiVersion) {
            return base.Channel.GetXmlScans(supportedApiVersion);
        }
        
        public Advise.Configuration.Common.XmlScanDto GetXmlScanById(System.Guid id, string supportedApiVersion) {
            return base.Channel.GetXmlScanById(id, supportedApiVersion);
        }
        
        public System.Guid SaveXmlScan(Advise.Configuration.Common.XmlScanDto scan) {
            return base.Channel.SaveXmlScan(scan);
        }
        
        public void DeleteXmlScan(System.Guid scanId) {
            base.Channel.DeleteXmlScan(scanId);
        }
        
        /// <summary>
        /// Job processors are identified here by a string id, while GetJobProcessorById and
        /// ReconnectJobProcessor take an int.
        /// </summary>
        public void LinkJobProcessor(string id) {
            base.Channel.LinkJobProcessor(id);
        }
        
        public void UnLinkJobProcessor(string id) {
            base.Channel.UnLinkJobProcessor(id);
        }
        
        /// <summary>
        /// The returned string is what Logout and GetUserByToken take as their token. Username and
        /// password travel as plain operation arguments, so how they are protected on the wire
        /// depends on the binding in use.
        /// </summary>
        public string Authenticate(string username, string password) {
            return base.Channel.Authenticate(username, password);
        }
        
        public string AuthenticateWithNtlmCredentials() {
            return base.Channel.AuthenticateWithNtlmCredentials();
        }
        
        public void Logout(string token) {
            base.Channel.Logout(token);
        }
        
        public string GetAuthenticationMode() {
            return base.Channel.GetAuthenticationMode();
        }
        
        public void CreateUser(UserManagement.Common.User user, string password) {
            base.Channel.CreateUser(user, password);
        }
        
        public void UpdateUser(UserManagement.Common.User user) {
            base.Channel.UpdateUser(user);
        }
        
        public void DeleteUser(string username) {
            base.Channel.DeleteUser(username);
        }
        
        public UserManagement.Common.User GetUserByUsername(string username) {
            return base.Channel.GetUserByUsername(username);
        }
        
        public UserManagement.Common.User[] GetUsers() {
            return base.Channel.GetUsers();
        }
        
        public void RefreshUsers() {
            base.Channel.RefreshUsers();
        }
        
        public void ChangePassword(string username, string newPassword) {
            base.Channel.ChangePassword(username, newPassword);
        }
        
        public UserManagement.Common.User GetUserByToken(string token) {
            return base.Channel.GetUserByToken(token);
        }
        
        public bool HasValidLicense() {
            return base.Channel.HasValidLicense();
        }
        
        /// <summary>
        /// Nullable result, so callers must handle a null date as well as a value.
        /// </summary>
        public System.Nullable<System.DateTime> GetLicenseValidityDateTime() {
            return base.Channel.GetLicenseValidityDateTime();
        }
        
        /// <summary>
        /// A separate operation from GetLicenseValidityDateTime above; each name forwards to its
        /// own contract operation.
        /// </summary>
        public System.Nullable<System.DateTime> GetLicenseValidyDateTime() {
            return base.Channel.GetLicenseValidyDateTime();
        }
        
        public string GetXsquareVersion() {
            return base.Channel.GetXsquareVersion();
        }
        
        /// <summary>
        /// The Public-prefixed methods are separate operations from their unprefixed counterparts,
        /// such as GetJobProcessors, and are forwarded the same way.
        /// </summary>
        public Advise.Configuration.Common.JobProcessorDto[] PublicGetJobProcessors() {
            return base.Channel.PublicGetJobProcessors();
        }
        
        public void CreateRecoveryUser() {
            base.Channel.CreateRecoveryUser();
        }
        
        public JobProcessorConfigurationDto GetDefaultProcessorConfiguration() {
            return base.Channel.GetDefaultProcessorConfiguration();
        }
        
        public string[] GetAllRoles() {
            return base.Channel.GetAllRoles();
        }
        
        public void CreateRole(string roleName) {
            base.Channel.CreateRole(roleName);
        }
        
        public void DeleteRole(string roleName) {
            base.Channel.DeleteRole(roleName);
        }
        
        public Advise.Configuration.Common.TargetDto GetTargetById(System.Guid id, string supportedApiVersion) {
            return base.Channel.GetTargetById(id, supportedApiVersion);
        }
        
        public Advise.Configuration.Common.IconDto GetIconById(System.Guid id) {
            return base.Channel.GetIconById(id);
        }
        
        /// <summary>
        /// Profile entries are plain string pairs, and SaveProfile, GetProfile and DeleteProfile
        /// all address an entry by the same key.
        /// </summary>
        public void SaveProfile(string key, string value) {
            base.Channel.SaveProfile(key, value);
        }
        
        public string GetProfile(string key) {
            return base.Channel.GetProfile(key);
        }
        
        public void DeleteProfile(string key) {
            base.Channel.DeleteProfile(key);
        }
        
        public void ReconnectJobProcessor(int id) {
            base.Channel.ReconnectJobProcessor(id);
        }
        
        /// <summary>
        /// Both read the service's clock, not the local one, so their results compare directly with
        /// times the service produces.
        /// </summary>
        public System.DateTime GetNow() {
            return base.Channel.GetNow();
        }
        
        public System.DateTime GetUtcNow() {
            return base.Channel.GetUtcNow();
        }
        
        public int GetRemainingSessionTime() {
            return base.Channel.GetRemainingSessionTime();
        }
        
        public Advise.Configuration.Common.XServersDto GetXServers() {
            return base.Channel.GetXServers();
        }
        
        /// <summary>
        /// Unlike the other Save methods, this one returns an int id, which is what DeleteXServer
        /// takes.
        /// </summary>
        public int SaveXServer(Advise.Configuration.Common.XServerDto xServer) {
            return base.Channel.SaveXServer(xServer);
        }
        
        public void DeleteXServer(int id) {
            base.Channel.DeleteXServer(id);
        }
        
        public void DiscoverXServers() {
            base.Channel.DiscoverXServers();
        }
        
        public void CreateGroup(string groupName) {
            base.Channel.CreateGroup(groupName);
        }
        
        public void DeleteGroup(string groupName) {
            base.Channel.DeleteGroup(groupName);
        }
        
        public string[] GetAllGroups() {
            return base.Channel.GetAllGroups();
        }
        
        public void AddOrUpdateRoleRightOnObjectType(string rolename, ObjectType objectType, Advise.Configuration.Common.RightDetailDto[] rightDetails) {
            base.Channel.AddOrUpdateRoleRightOnObjectType(rolename, objectType, rightDetails);
        }
        
        public void AddOrUpdateRoleRightOnObject(string rolename, ObjectType objectType, string objectId, Operation[] operations) {
            base.Channel.AddOrUpdateRoleRightOnObject(rolename, objectType, objectId, operations);
        }
        
        /// <summary>
        /// The null default applies only when the call goes through this class. Whatever value
        /// results, null or not, is sent to the service as it is.
        /// </summary>
        public void DeleteRoleRight(string rolename, ObjectType objectType, string objectId = null) {
            base.Channel.DeleteRoleRight(rolename, objectType, objectId);
        }
        
        public void DeleteAllRoleRights(string rolename) {
            base.Channel.DeleteAllRoleRights(rolename);
        }
        
        public void DeleteAllRightsForObjectType(ObjectType objectType) {
            base.Channel.DeleteAllRightsForObjectType(objectType);
        }
        
        public Right[] GetRoleRights(string rolename) {
            return base.Channel.GetRoleRights(rolename);
        }
        
        public void DeleteAllRightsForObject(ObjectType objectType, string objectId) {
            base.Channel.DeleteAllRightsForObject(objectType, objectId);
        }
        
        /// <summary>
        /// The bool array comes straight from the service; the proxy does not check that it has one
        /// entry per detail.
        /// </summary>
        public bool[] CanI(Advise.Configuration.Common.CanIDetailDto[] details) {
            return base.Channel.CanI(details);
        }
        
        public void PublishTarget(string groupName, System.Guid targetId) {
            base.Channel.PublishTarget(groupName, targetId);
        }
        
        public void UnPublishTarget(string groupName, System.Guid targetId) {
            base.Channel.UnPublishTarget(groupName, targetId);
        }
        
        public string[] GetGroupsPublishedToTarget(System.Guid targetId) {
            return base.Channel.GetGroupsPublishedToTarget(targetId);
        }
        
        /// <summary>
        /// Written in full because both System and Advise.Jobs are imported, and a bare Enum would
        /// be ambiguous between them.
        /// </summary>
        public Advise.Jobs.Enum[] GetEnums() {
            return base.Channel.GetEnums();
        }
        
        public Advise.Configuration.Common.JobProcessorDto[] GetJobProcessorsByType(string type) {
            return base.Channel.GetJobProcessorsByType(type);
        }
        
        public Advise.Configuration.Common.JobProcessorDto[] PublicGetJobProcessorsByType(string type) {
            return base.Channel.PublicGetJobProcessorsByType(type);
        }
        
        public string[] PublicGetJobProcessorTypes() {
            return base.Channel.PublicGetJobProcessorTypes();
        }
        
        public Advise.Configuration.Common.JobProcessorDto[] PublicGetJobProcessorsByTypes(string[] types) {
            return base.Channel.PublicGetJobProcessorsByTypes(types);
        }
        
        public Advise.Configuration.Common.JobTemplateLiteDto[] GetJobTemplatesLite() {
            return base.Channel.GetJobTemplatesLite();
        }
        
        public Advise.Configuration.Common.ParametersDto GetParameters() {
            return base.Channel.GetParameters();
        }
        
        /// <summary>
        /// Sends the DTO exactly as passed; the proxy keeps no copy of the parameters between
        /// GetParameters and SetParameters.
        /// </summary>
        public void SetParameters(Advise.Configuration.Common.ParametersDto parameters) {
            base.Channel.SetParameters(parameters);
        }
    }
}
