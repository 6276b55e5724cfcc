/*
 * Walks the sorted source matrix and returns the first acceptable entry, or null when none
 * qualifies. Active and Automatic storage entries are accepted at once, and entries of other
 * non-Archive storage types are skipped. Archive entries are checked against the clip's actual
 * essence and resolution, fetched through IClipInformationService. A missing server, a server
 * below major version 12 or one that is disconnecting or disconnected, any lookup exception, or a
 * Long GOP match on a slow-motion clip returns the entry in degraded mode with I-frame essence. A
 * single-clip job whose entries are all I-frame or all Long GOP skips every check.
 */
namespace Advise.Jobs.SourceElection {
    #region Namespaces

    using System.Collections.Generic;
    using System.Linq;

    using Advise.Core.Logic.Services;
    using Advise.Core.XmlInterfaces;
    using Common.Tools.Logging;

    using ProjectBase.Tools.Logging.CustomLoggerKeys;

    using System;
    using LoggerKeys = Common.Tools.Logging.LoggerHelper;

    #endregion

    internal class SourceSelector {
        #region Constructors and Destructors

        public SourceSelector(ISourceMatrixBuilder matrixBuilder, IClipInformationService clipInfoService) {
            _matrixBuilder = matrixBuilder;
            _clipInfoService = clipInfoService;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// A null entry essence matches any clip. Otherwise the clip essence is tested with
        /// HasFlag, so any clip value containing the IFrame bits matches an Iframe entry, and any
        /// containing Lgop matches a LongGop entry.
        /// </summary>
        private bool IsSameEssence(EEssence jobSourceEssence, EIXmlEssenceItem? sourceEssence) {
            if (sourceEssence == null) {
                return true;
            }

            if (jobSourceEssence.HasFlag(EEssence.IFrame) && sourceEssence == EIXmlEssenceItem.Iframe) {
                return true;
            }

            if (jobSourceEssence.HasFlag(EEssence.Lgop) && sourceEssence == EIXmlEssenceItem.LongGop) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null entry resolution matches any clip. An Hd entry matches Hd1080P and Hd1080I clips
        /// and Sd matches Sd; every other pairing fails, including any Uhd entry, which only the
        /// ProRes rule in SourceMatch accepts.
        /// </summary>
        private bool IsSameResolution(EResolution jobSourceResolution, EIXmlResolutionItem? sourceResolution) {
            if (sourceResolution == null) {
                return true;
            }

            if ((jobSourceResolution == EResolution.Hd1080P || jobSourceResolution == EResolution.Hd1080I) && sourceResolution == EIXmlResolutionItem.Hd) {
                return true;
            }

            if (jobSourceResolution == EResolution.Sd && sourceResolution == EIXmlResolutionItem.Sd) {
                return true;
            }

            return false;
        }

        public ISource SelectSource() {
            IEnumerable<ISource> sourceMatrix = _matrixBuilder.CreateAndSortSourceMatrix();
            IClip clipInfo = null;
            Id previousId = null;

            var sourceList = sourceMatrix as ISource[] ?? sourceMatrix.ToArray();
            // A single clip whose sources are all I-frame or all Long GOP leaves nothing to choose:
            // the first entry is returned.
            if (_matrixBuilder.JobSource.Medias.Count() == 1
                && _matrixBuilder.JobSource.Medias.FirstOrDefault() is IXmlSourceClip
                && (sourceList.All((m) => m.Essence is not null && m.Essence == EIXmlEssenceItem.Iframe)
                || sourceList.All((m) => m.Essence is not null && m.Essence == EIXmlEssenceItem.LongGop))) {
                // A single null essence fails both All tests and sends the list through the full
                // walk, while an empty matrix passes both tests and yields null.
                return sourceList.FirstOrDefault();
            }

            foreach (var source in sourceList) {
                // Every matrix entry must be a SourceMatrixBuilder.Source; any other ISource
                // throws InvalidCastException, which SourceElector wraps as
                // CannotElectSourceException.
                var entry = (SourceMatrixBuilder.Source)source;

                if (entry.StorageType == EIXmlStorageTypeItem.Active || entry.StorageType == EIXmlStorageTypeItem.Automatic) {
                    return entry;
                }

                if (entry.StorageType == EIXmlStorageTypeItem.Archive) {
                    // entry.Index points into JobSource.Medias, and the media at that index must
                    // be a clip or the cast throws.
                    var clipSource = (IXmlSourceClip)_matrixBuilder.JobSource.Medias.ElementAt(entry.Index);
                    // With neither essence nor resolution to verify, the archive entry is accepted
                    // without contacting the server.
                    if (entry.Essence is null && entry.Resolution is null) {
                        return entry;
                    }

                    // A lookup repeats only when the clip id differs from the one just looked up;
                    // e.g. archive entries for ids A, A, B, A trigger lookups for A, B, A, and the
                    // second A reuses clipInfo.
                    if (previousId == null || !previousId.Equals(clipSource.Id)) {
                        previousId = clipSource.Id;
                        try {
                            IServer ms = _clipInfoService.GetServer(clipSource.Server.MTPCAddress,
                                                                        clipSource.Server.GigaAddress1,
                                                                        clipSource.Server.GigaAddress2);

                            // A null server is turned into CannotFindServerException, so it
                            // reaches the catch and ends in degraded mode.
                            if (ms == null) {
                                throw new CannotFindServerException();
                            }

                            // E.g. a server at major version 11 is degraded whatever its state,
                            // while a version 12 server in any state other than these two goes on
                            // to the clip lookup.
                            if (ms.MulticamVersion.Major < 12 || ms.State == EServerState.Disconnected || ms.State == EServerState.Disconnecting) {
                                LoggerKeys.Logger.LogDebug(
                                    string.Format("UpdateSourceMatrixForDegradedMode because server is disconnected or version lower than 12. " +
                                                  "Version: {0}, State: '{1}'", ms.MulticamVersion.Major, ms.State));
                                return UpdateSourceMatrixForDegradedMode(entry);
                            }

                            // The id type is converted by enum name; a name missing from EIdType
                            // makes Enum.Parse throw ArgumentException, and the catch turns that
                            // into degraded mode.
                            clipInfo = _clipInfoService.GetClipInfo(clipSource.Id.Value,
                                                                    clipSource.Server.MTPCAddress,
                                                                    clipSource.Server.GigaAddress1,
                                                                    clipSource.Server.GigaAddress2,
                                                                    (EIdType)Enum.Parse(typeof(EIdType), clipSource.Id.IdType.ToString()));

                            if (clipInfo == null) {
                                previousId = null;
                                // Clearing previousId forces a fresh lookup for the next entry
                                // even when it has the same clip id, and continue skips matching
                                // against a null clipInfo.
                                continue;
                            }
                        }
                        catch (Exception e) {
                            // The catch takes every exception type; SelectSourceFromException logs
                            // it according to its type and returns this entry in degraded mode.
                            var selectedSource = this.SelectSourceFromException(entry, clipSource, e);
                            if (selectedSource != null) {
                                return selectedSource;
                            }
                        }
                    }

                    if (SourceMatch(clipInfo, entry)) {
                        if (IsLonGopAndSlowMo(clipInfo, entry)) {
                            LoggerKeys.Logger.LogDebug("UpdateSourceMatrixForDegradedMode because clip is slowmo");
                            return UpdateSourceMatrixForDegradedMode(entry);
                        }

                        return entry;
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// The is lon gop and slow mo.
        /// </summary>
        /// <param name="clipInfo">
        /// The clip info.
        /// </param>
        /// <param name="sourceMatrix">
        /// The source matrix.
        /// </param>
        /// <returns>
        /// The <see cref="bool" />.
        /// </returns>
        private static bool IsLonGopAndSlowMo(IClip clipInfo, SourceMatrixBuilder.Source sourceMatrix) {
            return sourceMatrix.Essence == EIXmlEssenceItem.LongGop && clipInfo.IsSlowMotion ==  true;
        }

        private SourceMatrixBuilder.Source SelectSourceFromException(SourceMatrixBuilder.Source sourceMatrix, IXmlSourceClip clip, Exception e) {
            if (e is CannotFindServerException) {
                LoggerKeys.Logger.LogError(
                    "Failed to get clip" + " id: " + clip.Id + ". Server " + clip.Server + " has not been discovered");
            }
            else if (e is UnknownMtpcXServerException) {
                LoggerKeys.Logger.LogError(
                    "Failed to get clip" + " id: " + clip.Id + ". Unknown MTPC address for server " + clip.Server);
            }
            else if (e is ClipServiceException) {
                ClipServiceException clipEx = e as ClipServiceException;
                // LinxIdInvalid is reported as a clip missing on the server; any other error code
                // logs the service's error text.
                if (clipEx.LinxErrorCode == EErrorCode.LinxIdInvalid) {
                    LoggerKeys.Logger.LogError("Clip id: " + clip.Id + " does not exist on server " + clip.Server);
                }
                else {
                    LoggerKeys.Logger.LogError("Source election cannot GetClipInfo for server " + clip.Server + " LinxException: " + clipEx.Error);
                }
            }
            else {
                LoggerKeys.Logger.LogError(
                    "Source election cannot GetClipInfo for server " + clip.Server + " Message: " + e.Message);
            }

            return this.UpdateSourceMatrixForDegradedMode(sourceMatrix);
        }

        /// <summary>
        /// The matrix entry itself is changed: only its essence is set, its resolution and index
        /// stay, and SourceElector later copies Iframe onto the elected clip.
        /// </summary>
        private SourceMatrixBuilder.Source UpdateSourceMatrixForDegradedMode(SourceMatrixBuilder.Source sourceMatrix) {
            sourceMatrix.Essence = EIXmlEssenceItem.Iframe;
            return sourceMatrix;
        }

        /// <summary>
        /// The source match.
        /// </summary>
        /// <param name="clipInfo">
        /// The clip info.
        /// </param>
        /// <param name="sourceMatrix">
        /// The source matrix.
        /// </param>
        /// <returns>
        /// The <see cref="bool" />.
        /// </returns>
        private bool SourceMatch(IClip clipInfo, SourceMatrixBuilder.Source sourceMatrix) {
            // Matches when both essence and resolution agree, or when a ProRes clip meets a Uhd
            // entry; e.g. an IFrame Hd1080I clip against an Iframe Hd entry matches, as does a
            // ProRes clip against any Uhd entry.
            if (this.IsSameEssence(clipInfo.Essence, sourceMatrix.Essence) && this.IsSameResolution(clipInfo.Resolution, sourceMatrix.Resolution)) {
                return true;
            }

            if (clipInfo.Essence == EEssence.ProRes && sourceMatrix.Resolution == EIXmlResolutionItem.Uhd) {
                return true;
            }

            return false;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Supplies both the sorted matrix and JobSource, whose Medias the entry indexes refer to.
        /// </summary>
        private readonly ISourceMatrixBuilder _matrixBuilder;

        private readonly IClipInformationService _clipInfoService;

        #endregion
    }
}
