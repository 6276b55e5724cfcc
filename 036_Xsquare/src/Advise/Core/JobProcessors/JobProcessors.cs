namespace Advise.Core.JobProcessors
{
    /// <summary>
    /// Configures and releases remote job processors.
    /// </summary>
    public interface IJobProcessorConfigurationClient
    {
    }

    public interface IFtaConfigurationClient : IJobProcessorConfigurationClient
    {
    }
}
