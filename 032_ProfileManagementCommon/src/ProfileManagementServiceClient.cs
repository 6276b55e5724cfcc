/*
 * Defines a remote key/value profile store that can be addressed either for the calling session or
 * for a named user, and a typed proxy for calling it. The interface declares each operation
 * together with the faults it may send back. The proxy forwards every call unchanged through the
 * channel that ClientBase builds from the chosen endpoint, so all faults and transport errors
 * reach the caller directly. A constructor picks the endpoint, and the first call goes out over
 * that channel.
 */
namespace ProfileManagement.Common
{
    using UserManagement.Common;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Timers;
    using Authentication.Common;
    
    
    /// <summary>
    /// ConfigurationName is the contract name an endpoint in application configuration must use for
    /// the configuration-based constructors below to find it.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/XMLSchema/ProfileManagement/", ConfigurationName="ProfileManagement.Common.IProfileManagementService")]
    public interface IProfileManagementService
    {
        
        /// <summary>
        /// Declares no KeyNotFoundFault, so saving to a key that does not exist yet is not an error
        /// under this contract; only authentication-related faults are declared.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.Fault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.InvalidTokenFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.SessionExpiredFault))]
        void SaveProfile(string key, string value);
        
        /// <summary>
        /// Under WCF, a declared fault reaches the client as FaultException of that type, for
        /// example FaultException&lt;KeyNotFoundFault&gt; when the key is absent.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute]
        [System.ServiceModel.FaultContractAttribute(typeof(KeyNotFoundFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.Fault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.InvalidTokenFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.SessionExpiredFault))]
        string GetProfile(string key);
        
        [System.ServiceModel.OperationContractAttribute]
        [System.ServiceModel.FaultContractAttribute(typeof(KeyNotFoundFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.Fault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.InvalidTokenFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.SessionExpiredFault))]
        void DeleteProfile(string key);
        
        /// <summary>
        /// Adds UnknownUserFault to the caller-scoped version's faults, for a username the service
        /// does not recognise.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute]
        [System.ServiceModel.FaultContractAttribute(typeof(UserManagement.Common.UnknownUserFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.Fault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.InvalidTokenFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.SessionExpiredFault))]
        void SaveProfileForUser(string username, string key, string value);
        
        [System.ServiceModel.OperationContractAttribute]
        [System.ServiceModel.FaultContractAttribute(typeof(UserManagement.Common.UnknownUserFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(KeyNotFoundFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.Fault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.InvalidTokenFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.SessionExpiredFault))]
        string GetProfileForUser(string username, string key);
        
        [System.ServiceModel.OperationContractAttribute]
        [System.ServiceModel.FaultContractAttribute(typeof(KeyNotFoundFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(UserManagement.Common.UnknownUserFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.Fault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.InvalidTokenFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.SessionExpiredFault))]
        void DeleteProfileForUser(string username, string key);

        /// <summary>
        /// Declares only the base Fault type, so no session or token faults are listed for this
        /// call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute]
        [System.ServiceModel.FaultContractAttribute(typeof(Authentication.Common.Fault))]
        string GetVersion();
    }
    
    /// <summary>
    /// The data contract name and namespace, not the CLR type name, identify this fault on the
    /// wire, so both ends must agree on them.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyNotFoundFault", Namespace="http://www.vendor.example/XMLSchema/ProfileManagement/")]
    public class KeyNotFoundFault : Authentication.Common.Fault
    {

        /// <summary>
        /// Has no parameterless constructor and adds no fields; the message is stored by the base
        /// Fault.
        /// </summary>
        public KeyNotFoundFault(string message) : base(message)
        {
        }
    }
    
    /// <summary>
    /// Holds no state of its own: the endpoint, binding and channel all belong to ClientBase.
    /// </summary>
    public class ProfileManagementServiceClient : System.ServiceModel.ClientBase<IProfileManagementService>, IProfileManagementService
    {
        
        /// <summary>
        /// Uses the configured endpoint whose contract matches the ConfigurationName above.
        /// </summary>
        public ProfileManagementServiceClient()
        {
        }
        
        public ProfileManagementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        /// <summary>
        /// Keeps the binding from the named configuration entry but replaces its address with the
        /// given one.
        /// </summary>
        public ProfileManagementServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ProfileManagementServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Needs no configuration file; the binding and address are supplied entirely in code.
        /// </summary>
        public ProfileManagementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        /// <summary>
        /// Virtual, as is GetProfile, so a subclass can replace the remote call; the other
        /// operations cannot be overridden.
        /// </summary>
        public virtual void SaveProfile(string key, string value)
        {
            // Accessing Channel creates the channel on first use, and the remote call then runs
            // through it.
            base.Channel.SaveProfile(key, value);
        }
        
        public virtual string GetProfile(string key)
        {
            return base.Channel.GetProfile(key);
        }
        
        /// <summary>
        /// Any declared fault, such as KeyNotFoundFault, propagates out of this method unchanged.
        /// </summary>
        public void DeleteProfile(string key)
        {
            base.Channel.DeleteProfile(key);
        }
        
        public void SaveProfileForUser(string username, string key, string value)
        {
            base.Channel.SaveProfileForUser(username, key, value);
        }
        
        public string GetProfileForUser(string username, string key)
        {
            return base.Channel.GetProfileForUser(username, key);
        }
        
        public void DeleteProfileForUser(string username, string key)
        {
            base.Channel.DeleteProfileForUser(username, key);
        }

        /// <summary>
        /// Returns whatever string the service reports, without checking or parsing it.
        /// </summary>
        public string GetVersion()
        {
            return base.Channel.GetVersion();
        }
    }
}
