/*
 * Turns a job's media list into a flat list of candidate sources and orders it by configured
 * rules. Each media item expands into one or more candidate rows that carry its position, storage
 * type, essence and resolution. The enabled rules in the configured sequence then drop rejected
 * rows and give the remaining rows a rank for each criterion. The rules chain sort keys onto one
 * shared query, so earlier rules decide first, later rules break ties, and the media position
 * breaks any tie that is left.
 */
using System.Collections.Generic;
using System.Linq;
using Advise.Core.XmlInterfaces;

namespace Advise.Jobs.SourceElection
{
    /// <summary>
    /// Keeps the list and the query as fields shared by the build and rule steps, so each call to
    /// CreateAndSortSourceMatrix rebuilds both from scratch.
    /// </summary>
    internal class SourceMatrixBuilder : ISourceMatrixBuilder
    {
        public class Source : ISource
        {
            /// <summary>
            /// Ranks start at int.MaxValue, so rows whose value no rule item names sort after every
            /// named value.
            /// </summary>
            public Source()
            {
                StorageTypeSort = int.MaxValue;
                EssenceSort = int.MaxValue;
                ResolutionSort = int.MaxValue;
            }

            #region Properties

            public int Index { get; set; }
            public EIXmlStorageTypeItem StorageType { get; set; }
            public int StorageTypeSort { get; set; }
            public EIXmlEssenceItem? Essence { get; set; }
            public int EssenceSort { get; set; }
            public EIXmlResolutionItem? Resolution { get; set; }
            public int ResolutionSort { get; set; }
            #endregion
        }

        #region Private Variables

        private IXmlMediaSources source;
        private List<Source> matrix;
        /// <summary>
        /// Ordered view over matrix that ManageRule extends; it has to be created before any rule
        /// runs.
        /// </summary>
        private IOrderedQueryable<Source> query;
        private IXmlSourceElection configuration;
        #endregion

        public SourceMatrixBuilder(IXmlMediaSources source, IXmlSourceElection configuration)
        {
            this.source = source;
            this.configuration = configuration;
        }

        #region Private Methods


        /// <summary>
        /// Applies the enabled rules in their configured order; each rule type has its own
        /// overload, and rules of any other type are passed over.
        /// </summary>
        private void ManageSequenceOfRules(IXmlSequenceOfRules rules)
        {
            foreach (var rule in rules.Rules)
            {
                if (!rule.Enabled) continue;

                if (rule is IXmlStorageTypeRule)
                {
                    ManageRule(rule as IXmlStorageTypeRule);
                }
                else if (rule is IXmlResolutionRule)
                {
                    ManageRule(rule as IXmlResolutionRule);
                }
                else if (rule is IXmlEssenceRule)
                {
                    ManageRule(rule as IXmlEssenceRule);
                }
            }
        }

        /// <summary>
        /// Gives each storage type its position in the rule's item list as its rank, or removes its
        /// rows when the item rejects it. Example: items [Lsms reject, Vols] remove the Lsms rows
        /// and give the Vols rows rank 1, because the counter also advances for rejected items.
        /// </summary>
        private void ManageRule(IXmlStorageTypeRule rule)
        {
            var i = 0;
            foreach (var item in rule.Items)
            {
                if (item.Usage == EIXmlUsage.Reject)
                {
                    // The deferred query reads this same list when it finally runs, so it sees
                    // this removal.
                    matrix.RemoveAll(s => s.StorageType == item.Value);
                }
                else
                {
                    matrix.Where(s => s.StorageType == item.Value).ToList().ForEach(s => s.StorageTypeSort = i);
                    // Appends this criterion as the next tie-breaker, so a later rule's keys only
                    // decide among rows that are equal on this one.
                    query = query.ThenBy(s => s.StorageTypeSort);
                }
                i++;
            }
        }

        /// <summary>
        /// Uses the same ranking and rejection scheme as the storage rule, applied to resolution;
        /// rows without a resolution never match an item and keep int.MaxValue.
        /// </summary>
        private void ManageRule(IXmlResolutionRule rule)
        {
            var i = 0;
            foreach (var item in rule.Items)
            {
                if (item.Usage == EIXmlUsage.Reject)
                {
                    matrix.RemoveAll(s => s.Resolution == item.Value);
                }
                else
                {
                    matrix.Where(s => s.Resolution == item.Value).ToList().ForEach(s => s.ResolutionSort = i);
                    query = query.ThenBy(s => s.ResolutionSort);
                }
                i++;
            }
        }

        /// <summary>
        /// Uses the same scheme for essence; proxy rows built with no essence never match, so an
        /// essence rule neither removes nor ranks them.
        /// </summary>
        private void ManageRule(IXmlEssenceRule rule)
        {
            var i = 0;
            foreach (var item in rule.Items)
            {
                if (item.Usage == EIXmlUsage.Reject)
                {
                    matrix.RemoveAll(s => s.Essence == item.Value);
                }
                else
                {
                    matrix.Where(s => s.Essence == item.Value).ToList().ForEach(s => s.EssenceSort = i);
                    query = query.ThenBy(s => s.EssenceSort);
                }
                i++;
            }
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Returns an empty list unless there is a configuration with a rule sequence and a media
        /// list; otherwise it builds the rows, applies the rules and stores the ordered result back
        /// into matrix.
        /// </summary>
        public IEnumerable<ISource> CreateAndSortSourceMatrix()
        {
            matrix = new List<Source>();

            if (configuration != null
                && configuration.Rules is IXmlSequenceOfRules
                && source.Medias != null)
            {
                var index = 0;
                IXmlSourceClip clip;
                IXmlSourceFile file;

                // index is the media item's position in the list, and every row built from that
                // item shares it.
                foreach (var media in source.Medias)
                {
                    if (media is IXmlSourceClip)
                    {
                        clip = media as IXmlSourceClip;
                        BuildClipMatrix(clip, index);
                    }
                    else if (media is IXmlSourceFile)
                    {
                        file = media as IXmlSourceFile;
                        BuildFileMatrix(file, index);
                    }
                    else
                    {
                        // Media of any other kind gives one row with the default storage type and
                        // no essence or resolution.
                        BuildUnknownMatrix(media, index);
                    }

                    index++;
                }

                // A constant key leaves the order unchanged but yields an IOrderedQueryable, so
                // every rule can chain ThenBy onto it.
                query = matrix.AsQueryable().OrderBy(s => true);

                ManageSequenceOfRules(configuration.Rules as IXmlSequenceOfRules);
                
                // Runs the query over the list after all removals; the final key keeps rows from
                // earlier media first when all rule ranks tie.
                matrix = query.ThenBy(s => s.Index).ToList();
            }

            return matrix;
        }

        /// <summary>
        /// Every clip row uses Lsms storage; the clip's stated essence picks which essence and
        /// resolution rows are offered.
        /// </summary>
        private void BuildClipMatrix(IXmlSourceClip clip, int index)
        {
            if (clip.Essence.HasValue)
            {
                // There is no default case, so an essence value other than these three adds no row
                // and the clip has no candidates.
                switch (clip.Essence.Value)
                {
                    case EIXmlEssence.Videoonly:

                        matrix.Add(new Source
                        {
                            Index = index,
                            StorageType = EIXmlStorageTypeItem.Lsms,
                            Essence = EIXmlEssenceItem.Videoonly,
                            Resolution = EIXmlResolutionItem.High,
                        });

                        matrix.Add(new Source
                        {
                            Index = index,
                            StorageType = EIXmlStorageTypeItem.Lsms,
                            Essence = EIXmlEssenceItem.Videoonly,
                            Resolution = EIXmlResolutionItem.Low,
                        });
                        break;
                    case EIXmlEssence.Audioonly:
                        matrix.Add(new Source
                        {
                            Index = index,
                            StorageType = EIXmlStorageTypeItem.Lsms,
                            Essence = EIXmlEssenceItem.Audioonly,
                            Resolution = EIXmlResolutionItem.High,
                        });

                        matrix.Add(new Source
                        {
                            Index = index,
                            StorageType = EIXmlStorageTypeItem.Lsms,
                            Essence = EIXmlEssenceItem.Audioonly,
                            Resolution = EIXmlResolutionItem.Low,
                        });
                        break;
                    // Both yields only a proxy row with no essence set.
                    case EIXmlEssence.Both:
                        matrix.Add(new Source
                        {
                            Index = index,
                            StorageType = EIXmlStorageTypeItem.Lsms,
                            Resolution = EIXmlResolutionItem.Proxy,
                        });
                        break;
                }
            }
            else
            {
                // Without a stated essence, every combination is offered: video and audio at high
                // and low resolution, plus one proxy row.
                matrix.Add(new Source
                {
                    Index = index,
                    StorageType = EIXmlStorageTypeItem.Lsms,
                    Essence = EIXmlEssenceItem.Videoonly,
                    Resolution = EIXmlResolutionItem.High,
                });

                matrix.Add(new Source
                {
                    Index = index,
                    StorageType = EIXmlStorageTypeItem.Lsms,
                    Essence = EIXmlEssenceItem.Audioonly,
                    Resolution = EIXmlResolutionItem.High,
                });

                matrix.Add(new Source
                {
                    Index = index,
                    StorageType = EIXmlStorageTypeItem.Lsms,
                    Essence = EIXmlEssenceItem.Videoonly,
                    Resolution = EIXmlResolutionItem.Low,
                });

                matrix.Add(new Source
                {
                    Index = index,
                    StorageType = EIXmlStorageTypeItem.Lsms,
                    Essence = EIXmlEssenceItem.Audioonly,
                    Resolution = EIXmlResolutionItem.Low,
                });

                matrix.Add(new Source
                {
                    Index = index,
                    StorageType = EIXmlStorageTypeItem.Lsms,
                    Resolution = EIXmlResolutionItem.Proxy,
                });
            }
        }

        /// <summary>
        /// A file gives one Vols row with no essence or resolution, so only storage type rules can
        /// rank or reject it.
        /// </summary>
        private void BuildFileMatrix(IXmlSourceFile file, int index)
        {
            matrix.Add(new Source
            {
                Index = index,
                StorageType = EIXmlStorageTypeItem.Vols,
            });

        }

        private void BuildUnknownMatrix(IXmlSourceMedia source, int index)
        {
            matrix.Add(new Source
            {
                Index = index,
            });
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the media sources given to the constructor, which building the matrix does not
        /// modify.
        /// </summary>
        public IXmlMediaSources JobSource
        {
            get { return source; }
        }

        #endregion

    }
}
