using System;
using System.IO;
using Advise.Jobs.Jobs;

namespace ScanFolderAgent.Workflow
{
    /// <summary>
    /// Context used for sharing information between workflow activities
    /// </summary>
    [Serializable]
    public class Context : Advise.Workflow.Common.Context<TransferJob>
    {
        /// <summary>
        /// Internal current step
        /// </summary>
        private int _currentStep;

        /// <summary>
        /// Internal total step
        /// </summary>
        private int _totalStep;

        public Context()
        {
            _currentStep = 0;
            _totalStep = 0;
        }

        /// <summary>
        /// Gets or sets a CreateMetadataJob to add to the workflow.
        /// </summary>
        public CreateMetadataJob MetadataJob { get; set; }

        /// <summary>
        /// Gets or sets the source folder to scan
        /// </summary>
        public SourceInfo SourceInfo { get; set; }

        /// <summary>
        /// Gets or sets configuration settings
        /// </summary>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// Gets a value indicating if we should create a CreateMetadataJob
        /// to wrap the content with desired metadata.
        /// </summary>
        public bool ShouldCreateMetadata
        {
            get
            {
                // Graphical sequences, pictures and audio are never wrapped, even when
                // CreateMetadata is on; a null SourceInfo is not one of these, so it passes the
                // type checks. Throws if Configuration is null.
                return ((Configuration.CreateMetadata) &&
                        (!(SourceInfo is SourceGraphicalSequenceInfo)) &&
                        (!(SourceInfo is SourcePictureInfo)) &&
                        (!(SourceInfo is SourceAudioInfo)));
            }
        }

        /// <summary>
        /// Gets a value indicating if we should update a CreateMetadataJob
        /// to update metadata of the associated media file/directory with desired
        /// metadata.
        /// </summary>
        public bool ShouldUpdateMetadata
        {
            // True only once a metadata job exists and growing files are allowed, so it can only
            // hold where metadata was created.
            get { return ((MetadataJob != null) && (Configuration.AllowGrowing)); }
        }

        /// <summary>
        /// Gets Path of a file or directory
        /// </summary>
        public string FileOrDirectoryToBeMovedOrDeleted
        {
            get
            {
                // A graphical sequence is a set of files, so its containing directory is moved or
                // deleted rather than the one file; the trailing separator marks the result as a
                // directory, e.g. "C:\in\seq\f001.dpx" gives "C:\in\seq\".
                if (SourceInfo is SourceGraphicalSequenceInfo)
                {
                    return (Path.GetDirectoryName(SourceInfo.FullPath) + Path.DirectorySeparatorChar);
                }
                else
                {
                    return SourceInfo.FullPath;
                }
            }
        }

        public string DoneFolder
        {
            get
            {
                // An empty DoneFolder is reported as null, so callers need test only for null;
                // ErrorFolder gets no such mapping and may be empty.
                return
                    (String.IsNullOrEmpty(Configuration.DoneFolder)
                         ? null
                         : Configuration.DoneFolder);
            }
        }

        public string ErrorFolder
        {
            get { return Configuration.ErrorFolder; }
        }

        /// <summary>
        /// Updates and return the current job step
        /// </summary>
        public int UpdateCurrentStep()
        {
            // Not bounded by the total; callers are expected to call this once per step.
            _currentStep++;
            return _currentStep;
        }

        /// <summary>
        /// Returns the current job step
        /// </summary>
        public int GetCurrentStep()
        {
            return _currentStep;
        }

        /// <summary>
        /// Updates and returns the total step of a job in
        /// case of error
        /// </summary>
        public int UpdateTotalStepOnError()
        {
            // On error the total is cut to the steps actually reached, so progress reads as
            // complete.
            _totalStep = _currentStep;
            return _totalStep;
        }

        /// <summary>
        /// Returns the total step of a job
        /// </summary>
        public int GetTotalStep()
        {
            // Recomputed on every call and overwrites any value set by UpdateTotalStepOnError.
            // Base of 2 steps, plus one each for creating and updating metadata: at most 4.
            _totalStep = 2;

            if (ShouldCreateMetadata)
                _totalStep++;
            if (ShouldUpdateMetadata)
                _totalStep++;

            return _totalStep;
        }
    }
}
