using System;
using System.Collections.Generic;
using Advise.Core.DataInterfaces;
using Advise.Core.EntityInterfaces;
using Advise.Core.XmlInterfaces;
using Advise.Core.XServerInterfaces;

namespace Advise.Core.Services
{
    /// <summary>
    /// Picks one of the alternative sources of a job and trims the job to it.
    /// </summary>
    public interface ISourceElectionService
    {
        void ElectSource(IXmlJobWithSourceAndTargets job);
    }

    /// <summary>
    /// The source-election configurations used when a job gives none.
    /// </summary>
    public interface ISourceElectionConfigurationService
    {
        IXmlConfiguration DefaultConfiguration { get; }

        IXmlConfiguration DefaultGrabConfiguration { get; }
    }

    public class CannotElectSourceException : Exception
    {
        public CannotElectSourceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Stores properties (name and value) of an entity, keyed by the entity's type and key.
    /// </summary>
    public interface IPropertyService
    {
        IEnumerable<IProperty> GetProperties(EPropertyEntityType entityType, object fk);

        /// <summary>
        /// Creates a property that is not stored until it is saved.
        /// </summary>
        IProperty CreateProperty(EPropertyEntityType entityType, string name, object fk);

        IPropertyList CreatePropertyList(EPropertyEntityType entityType, IEnumerable<IProperty> properties);

        void SaveProperties(IPropertyList properties);

        void DeleteProperties(IPropertyList properties);
    }

    /// <summary>
    /// Stores the video servers (XServers) and the encoders they can be configured with.
    /// </summary>
    public interface IXServerService
    {
        IEnumerable<IXServer> GetXServers();

        /// <summary>
        /// Stores a new server or the changes of a stored one.
        /// </summary>
        void SaveXServer(IXServer server);

        /// <summary>
        /// A new server, not stored until it is saved.
        /// </summary>
        IXServer CreateServer();

        void DeleteXServer(IXServer server);

        IEnumerable<IXServer> GetXServerByMtpc(string mtpcAddress);

        IEnumerable<IXServer> GetXServerByGiga1(string gigaAddress1);

        IEnumerable<IXServer> GetXServerByGiga2(string gigaAddress2);

        IXServerSnmpWrapper CreateXServerSnmpWrapper(IXServer server);

        IEnumerable<IXServerEncoder> GetXServerEncoders();
    }

    public interface IUriProvider
    {
        Uri ExternalNotificationCenterUri { get; }
    }

    public interface IStatusService
    {
    }
}
