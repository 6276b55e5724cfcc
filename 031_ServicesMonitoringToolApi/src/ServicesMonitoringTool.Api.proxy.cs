/*
 * Declares the WCF contract shared by the monitoring service and its clients. Service carries each
 * service's name, display name and state, with the state as a plain string. A family of fault
 * types all derive from Fault and carry only a message. The interface exposes bulk operations to
 * start, stop or restart every service and to delete all jobs, a query that lists services, and a
 * call that starts the authentication service. Each operation's FaultContract attributes list the
 * typed faults it may raise as a FaultException of that type, so a client can catch that type and
 * read its detail. The bulk operations declare all three fault types. StartAuthenticationService
 * declares only the parallel-tasks fault, and GetServices declares none, so any fault those two
 * raise reaches the client without a typed detail. Every contract uses the same XML namespace, and
 * client and server must agree on it for the serialized names to match.
 */
namespace ServicesMonitoringTool.Api
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    

    /// <summary>
    /// Represents a fault.
    /// </summary>
    [DataContractAttribute(Namespace="http://www.vendor.example/XMLSchema/AdvISE/ServicesMonitoringTool/")]
    public class Fault
    {
        /// <summary>
        /// Fault message.
        /// </summary>
        [DataMemberAttribute()]
        public string Message { get; set; }

        /// <summary>
        /// Fault constructor
        /// </summary>
        /// <param name="message">
        /// Message to give to the user
        /// </param>
        public Fault(string message)
        {
            // Message is the only data member in the whole fault hierarchy, so it is all that
            // travels in a fault's detail. The subclasses add no members, and the fault type
            // itself is what tells one error apart from another. This constructor runs only where
            // the fault is created. When the detail is deserialized, DataContractSerializer builds
            // the object without calling a constructor and fills Message from the wire, so no
            // parameterless constructor is needed.
            this.Message = message;
        }
    }
    
    /// <summary>
    /// Represents an unauthorized operation fault.
    /// </summary>
    [DataContractAttribute(Namespace="http://www.vendor.example/XMLSchema/AdvISE/ServicesMonitoringTool/")]
    public class UnauthorizedOperationFault : Fault
    {
        /// <summary>
        /// Custom constructor that gets a message to its fathers constructor.
        /// </summary>
        /// <param name="message">Message to give to the user</param>
        public UnauthorizedOperationFault(string message) : base(message)
        { }
    }
    
    /// <summary>
    /// Represents an authentication invalid state fault.
    /// </summary>
    [DataContractAttribute(Namespace="http://www.vendor.example/XMLSchema/AdvISE/ServicesMonitoringTool/")]
    public class AuthenticationServiceNotStartedFault : Fault
    {
        /// <summary>
        /// Custom constructor that gets a message to its fathers constructor.
        /// </summary>
        /// <param name="message">Message to give to the user</param>
        public AuthenticationServiceNotStartedFault(string message) : base(message)
        { }
    }
    
    /// <summary>
    /// Represents a parallel tasks not allowed fault.
    /// </summary>
    [DataContractAttribute(Namespace="http://www.vendor.example/XMLSchema/AdvISE/ServicesMonitoringTool/")]
    public class ParallelTasksNotAllowedFault : Fault
    {
        /// <summary>
        /// Custom constructor that gets a message to its fathers constructor.
        /// </summary>
        /// <param name="message">Message to give to the user</param>
        public ParallelTasksNotAllowedFault(string message) : base(message)
        { }
    }
    
    /// <summary>
    /// Represents Service.
    /// </summary>
    [DataContractAttribute(Namespace="http://www.vendor.example/XMLSchema/AdvISE/ServicesMonitoringTool/")]
    public class Service
    {
        /// <summary>
        /// Gets or sets the Name of the Service.
        /// </summary>
        [DataMemberAttribute()]
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the displayed Name of the Service.
        /// </summary>
        [DataMemberAttribute()]
        public string DisplayName { get; set; }
        
        /// <summary>
        /// Gets or sets the state of the Service.
        /// </summary>
        [DataMemberAttribute()]
        public string State { get; set; }
    }
    
    /// <summary>
    /// Holds all Services Monitoring Tool services.
    /// </summary>
    [ServiceContractAttribute(Namespace="http://www.vendor.example/XMLSchema/AdvISE/ServicesMonitoringTool/")]
    public interface IServicesMonitoringToolApi
    {
        /// <summary>
        /// Delete All Jobs
        /// </summary>
        [OperationContractAttribute()]
        [FaultContractAttribute(typeof(ParallelTasksNotAllowedFault))]
        [FaultContractAttribute(typeof(UnauthorizedOperationFault))]
        [FaultContractAttribute(typeof(AuthenticationServiceNotStartedFault))]
        void DeleteAllJobs();
        
        /// <summary>
        /// Stops all services.
        /// </summary>
        [OperationContractAttribute()]
        [FaultContractAttribute(typeof(UnauthorizedOperationFault))]
        [FaultContractAttribute(typeof(AuthenticationServiceNotStartedFault))]
        [FaultContractAttribute(typeof(ParallelTasksNotAllowedFault))]
        void StopAllServices();
        
        /// <summary>
        /// Starts all Services.
        /// </summary>
        [OperationContractAttribute()]
        [FaultContractAttribute(typeof(ParallelTasksNotAllowedFault))]
        [FaultContractAttribute(typeof(UnauthorizedOperationFault))]
        [FaultContractAttribute(typeof(AuthenticationServiceNotStartedFault))]
        void StartAllServices();
        
        /// <summary>
        /// Restarts all services.
        /// </summary>
        [OperationContractAttribute()]
        [FaultContractAttribute(typeof(ParallelTasksNotAllowedFault))]
        [FaultContractAttribute(typeof(AuthenticationServiceNotStartedFault))]
        [FaultContractAttribute(typeof(UnauthorizedOperationFault))]
        void RestartAllServices();
        
        /// <summary>
        /// Gets all services           
        /// </summary>
        /// <returns>The list of services</returns>
        [OperationContractAttribute()]
        Service[] GetServices();
        
        /// <summary>
        /// Starts Authentication Services.
        /// </summary>
        [OperationContractAttribute()]
        [FaultContractAttribute(typeof(ParallelTasksNotAllowedFault))]
        void StartAuthenticationService();
    }
}
