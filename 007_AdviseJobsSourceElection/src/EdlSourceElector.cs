/*
 * Runs source election over every group element of an EDL. Group elements from all tracks of all
 * edits are gathered, plus each edit's auxiliary-track group when it has one. Each element is
 * trimmed to its first media item and, when its Medias list is non-null, elected by one shared
 * SourceElector. Elements with a selected camera and more than one media item with an id are
 * skipped untouched. The elapsed time is logged at info level.
 */
namespace Advise.Jobs.SourceElection {
    #region Namespaces

    using Advise.Core.XmlInterfaces;
    using Advise.Core.XmlInterfaces.Edl;

    using Common.Tools.Logging;

    using ProjectBase.Tools.Logging;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    #endregion

    internal class EdlSourceElector {
        #region Fields

        private readonly SourceElector elector;

        #endregion

        #region Constructors and Destructors

        public EdlSourceElector(IXmlSourceElection defaultConfig, IClipInformationService clipInfoService) {
            this.elector = new SourceElector(defaultConfig, clipInfoService);
        }

        #endregion

        #region Public Methods and Operators

        public void ElectSource(IXmlSourceEdl edl, IXmlSourceElection configuration) {
            var watch = new Stopwatch();
            watch.Start();

            var groupElements =
                edl.Edits.SelectMany((e) => e.Tracks.SelectMany((t) => t.GroupElements)).ToList();
            groupElements.AddRange(edl.Edits.Select((e) => e.AuxiliaryTrack?.Group).Where((s) => s != null).ToList());

            foreach (IXmlEdlGroupElement e in groupElements) {
                // All three conditions must hold for a skip; e.g. a selected camera with only one
                // id-bearing item is still trimmed and elected.
                if (!string.IsNullOrEmpty(e.SelectedCamera) && e.Media.Medias != null
                    && e.Media.MediaItems.Count(
                        (m) => !string.IsNullOrEmpty(m.Id)) > 1) {
                    continue;
                }

                this.KeepOnlyFirstMediaItem(e.Media);

                if (e.Media.Medias != null) {
                    // A CannotElectSourceException here ends the loop, and elements handled
                    // earlier stay trimmed and elected.
                    this.elector.ElectSource(e.Media, configuration);
                }
            }

            watch.Stop();

            LoggerHelper.Logger.LogInfo("SOURCE ELECTION " + watch.Elapsed);
        }

        private void KeepOnlyFirstMediaItem(IXmlEdlMedia media) {
            media.RemoveAllSourcesExceptIndex(0);
        }

        #endregion
    }
}
