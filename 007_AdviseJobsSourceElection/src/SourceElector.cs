/*
 * Elects one source from a media-source list. A SourceSelector over a SourceMatrixBuilder picks an
 * entry, using the job configuration or else the default, and every source except that entry's
 * index is then removed. If the remaining first media is a clip with no essence set, the essence
 * is taken from the elected entry: I-frame and Long GOP carry over, and a UHD entry with any other
 * essence becomes ProRes. Selection failures and a null selection both surface as
 * CannotElectSourceException.
 */
namespace Advise.Jobs.SourceElection {
    #region Namespaces

    using Advise.Core.XmlInterfaces;
    using Advise.Core.XmlInterfaces.Edl;

    using System;
    using System.Linq;

    #endregion

    internal class SourceElector {
        #region Fields

        private readonly IXmlSourceElection defaultConfig;

        private IClipInformationService clipInfoService;

        #endregion

        #region Constructors and Destructors

        public SourceElector(IXmlSourceElection defaultConfig, IClipInformationService clipInfoService) {
            this.defaultConfig = defaultConfig;
            this.clipInfoService = clipInfoService;
        }

        #endregion

        #region Public Methods and Operators

        public virtual void ElectSource(IXmlMediaSources sources, IXmlSourceElection configuration) {
            var selector = new SourceSelector(new SourceMatrixBuilder(sources, configuration ?? this.defaultConfig), this.clipInfoService);

            ISource selectedSource;
            try {
                selectedSource = selector.SelectSource();
            }
            catch (Exception ex) {
                throw new CannotElectSourceException(ex.Message, ex);
            }

            if (selectedSource == null) {
                var firstClip = sources.Medias.FirstOrDefault((m) => m is IXmlSourceClip) as IXmlSourceClip;
                string message = "SelectSource returned null. Clip id: ";
                if (firstClip != null) {
                    message = message + firstClip.Id;
                }

                throw new CannotElectSourceException(message);
            }

            // Index is the entry's position in sources.Medias, the same way SourceSelector reads
            // it, so after the removal the elected media comes first.
            sources.RemoveAllSourcesExceptIndex(selectedSource.Index);

            var electedClip = sources.Medias.FirstOrDefault() as IXmlSourceClip;
            if (electedClip == null || electedClip.Essence.HasValue) {
                return;
            }

            // An entry that SourceSelector put in degraded mode was rewritten to Iframe, so its
            // clip gets I-frame essence here.
            if (selectedSource.Essence == EIXmlEssenceItem.Iframe) {
                electedClip.Essence = EIXmlEssence.Iframe;
                return;
            }

            if (selectedSource.Essence == EIXmlEssenceItem.LongGop) {
                electedClip.Essence = EIXmlEssence.LongGop;
                return;
            }

            if (selectedSource.Resolution == EIXmlResolutionItem.Uhd) {
                electedClip.Essence = EIXmlEssence.ProRes;
            }
        }

        #endregion
    }
}
