/*
 * Elects the source of a job according to the runtime type of its XmlSource. IXmlMediaSources go
 * to SourceElector and IXmlSourceEdl to EdlSourceElector, while a source of any other type is left
 * as it is. The job's own configuration is the first IXmlSourceElection in Configurations. The
 * default comes from the configuration service, with the grab default used for IXmlGrab jobs, and
 * the electors fall back on it only when the job configuration is null. The local
 * CannotElectSourceException is rewrapped as the Advise.Core.Services exception, with a message
 * naming the path taken.
 */
namespace Advise.Jobs.SourceElection {
    #region Namespaces

    using System.Linq;

    using Advise.Core.Logic.Services;
    using Advise.Core.Services;
    using Advise.Core.XmlInterfaces;
    using Advise.Core.XmlInterfaces.Edl;
    using Advise.Core.XmlInterfaces.Grab;

    using LoggerKeys = Advise.Common.Tools.Logging.LoggerHelper;

    #endregion

    public class SourceElectionService : ISourceElectionService {
        #region Fields

        private readonly ILogicClipService linxService;

        private readonly ISourceElectionConfigurationService configurationService;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceElectionService" /> class.
        /// </summary>
        /// <param name="linxService">
        /// The linx service.
        /// </param>
        /// <param name="configurationService">
        /// The configuration service.
        /// </param>
        public SourceElectionService(ILogicClipService linxService, ISourceElectionConfigurationService configurationService) {
            this.linxService = linxService;
            this.configurationService = configurationService;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The elect source.
        /// </summary>
        /// <param name="job">
        /// The job.
        /// </param>
        public void ElectSource(IXmlJobWithSourceAndTargets job) {
            // One ClipInformationService per call wraps the injected clip service and is shared by
            // whichever elector runs.
            var cs = new ClipInformationService(this.linxService);

            IXmlSourceElection configuration = null;
            if (job.Configurations != null) {
                // Stays null when Configurations is null or holds no IXmlSourceElection.
                configuration = job.Configurations.FirstOrDefault((s) => s is IXmlSourceElection) as IXmlSourceElection;
            }

            IXmlSourceElection defaultConfig = this.configurationService?.DefaultConfiguration as IXmlSourceElection;
            // Grab jobs use the grab default instead of the general default.
            if (job is IXmlGrab) {
                // This replaces the general default outright: if the grab default is missing or is
                // not an IXmlSourceElection, defaultConfig becomes null rather than keeping the
                // general one.
                defaultConfig = this.configurationService?.DefaultGrabConfiguration as IXmlSourceElection;
            }

            if (job.XmlSource is IXmlMediaSources) {
                var elector = new SourceElector(defaultConfig, cs);
                var sources = job.XmlSource as IXmlMediaSources;

                try {
                    elector.ElectSource(sources, configuration);
                }
                catch (CannotElectSourceException ex) {
                    // Only the local CannotElectSourceException is rewrapped; any other exception
                    // propagates unchanged.
                    throw new Advise.Core.Services.CannotElectSourceException("ElectSource failed (MediaSources)", ex);
                }
            }
            else if (job.XmlSource is IXmlSourceEdl) {
                var edl = job.XmlSource as IXmlSourceEdl;
                var elector = new EdlSourceElector(defaultConfig, cs);

                try {
                    elector.ElectSource(edl, configuration);
                }
                catch (CannotElectSourceException ex) {
                    throw new Advise.Core.Services.CannotElectSourceException("ElectSource failed (SourceEdl)", ex);
                }
            }
        }

        #endregion
    }
}
