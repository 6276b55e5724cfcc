/*
 * Holds the per-job state of the referencing workflow: the metadata URI, the destinations and
 * their metadata, the transfer results and a separate status for the referencing work. It also
 * keeps step counters for progress, which GetTotalStep sets from the destinations and
 * UpdateCurrentStep advances once per finished step.
 */
using System;
using System.Linq;
using Advise.Jobs;
using Advise.Jobs.Jobs;
using Advise.Workflow.Common;
using ProjectBase.Configuration;

namespace ReferencingAgent.Workflow
{
    [Serializable]
    public class Context : Context<TransferJob>
    {
        private int _currentStep;
        private int _totalStep;

        public Context()
        {
            ReferenceStatus = new CurrentJobInfo();
        }

        public Uri MetadataUri { get; set; }
        public Dest[] Dests { get; set; }
        public DestMetadata DestMetadata { get; set; }
        public Dictionary TransferResults { get; set; }
        /// <summary>
        /// Kept apart from the base job status so FinalStatus can report the referencing outcome on
        /// its own.
        /// </summary>
        public CurrentJobInfo ReferenceStatus { get; set; }

        public int UpdateCurrentStep()
        {
            _currentStep++;
            return _currentStep;
        }

        public string GetDestinationPath(int index)
        {
         string destinationPath;
         // Results are keyed by "Destination" plus the index, so index 2 reads "Destination2".
         TransferResults.TryGetValue("Destination" + index, out destinationPath);
         return destinationPath;
        }

        public int GetCurrentStep()
        {
            return _currentStep;
        }

        public int UpdateTotalStepOnError()
        {
            // Cuts the total down to the steps already done, so progress ends at 100% when the job
            // stops early.
            _totalStep = _currentStep;
            return _totalStep;
        }

        public int GetTotalStep()
        {
            // Dests must be set before this is called; it counts one step per referencing on each
            // file destination and skips any with null Referencings.
            _totalStep = Dests.OfType<DestFile>()
                .Where(d => d.Referencings != null).SelectMany(d => d.Referencings).Count();

            // Progress for Get metadata step
            _totalStep++;

            // For example, two file destinations with 2 and 3 referencings give 2 + 3 + 1 = 6.
            return _totalStep;
        }

        public int FinalStatus
        {
            get
            {
                // The referencing status is reported only when the base job succeeded; otherwise
                // the base status wins.
                if (CurrentJobInfo.Succeeded)
                {
                    return ReferenceStatus.Status;
                }

                return CurrentJobInfo.Status;
            }
        }

        public bool CanProcessDest(Dest dest)
        {
            // Only file destinations with at least one referencing are processed, and none once
            // the referencing status is cancelled.
            return dest is DestFile && ((DestFile)dest).Referencings != null
                && ((DestFile)dest).Referencings.Length > 0
                && !ReferenceStatus.Cancelled;
        }
    }
}
