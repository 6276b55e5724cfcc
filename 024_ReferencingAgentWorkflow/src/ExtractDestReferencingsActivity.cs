/*
 * Reads the transfer job's destinations and produces two results from them. A copy made by
 * Copier.Clone keeps only the referencings whose mode is Referenced and whose generation is unset
 * or Inactive, and their mode is then reset so they are no longer marked. That filtered array is
 * the activity's output. Afterwards, on the job's own destinations, every referencing whose mode
 * is Referenced gets its generation set to Active.
 */
using System;
using System.Activities;
using System.Linq;
using Advise.Jobs;
using Advise.Jobs.Jobs;
using ProjectBase.Utils;
using ServiceStack.Common.Extensions;

namespace ReferencingAgent.Workflow
{
    public sealed class ExtractDestReferencingsActivity : CodeActivity
    {
        /// <summary>
        /// Mode Referenced with no generation set passes; mode Referenced with generation Active
        /// fails; any mode other than Referenced fails.
        /// </summary>
        public static readonly Func<ReferencingAbstract, bool> AfterReferencingPredicate =
                r => r.referencingModeSpecified && r.referencingMode == ReferencingMode.Referenced
                && (!r.generationSpecified || (r.generationSpecified && r.generation == ActivationMode.Inactive));

        [RequiredArgument]
        public InArgument<TransferJob> Job { get; set; }

        [RequiredArgument]
        public OutArgument<Dest[]> Dests { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            var job = context.GetValue(Job);
            var workingDests = Copier.Clone(job.Dests.Dest);

            // get referencings with referencingmode "referenced" then reset their mode
            workingDests.OfType<DestFile>().ForEach(d =>
            {
                if (d.Referencings != null)
                {
                    // Filtering happens before the reset, because the predicate reads the
                    // referencing mode that the next step clears.
                    d.Referencings = d.Referencings.Where(AfterReferencingPredicate).ToArray();
                    d.Referencings.ForEach(r =>
                    {
                        r.referencingMode = ReferencingMode.Passive;
                        // Clearing the specified flag as well stops the mode from being written
                        // out when the destination is serialized.
                        r.referencingModeSpecified = false;
                    });
                }
            });
            context.SetValue(Dests, workingDests);

            // update generation and set it to activated
            job.Dests.Dest.OfType<DestFile>().ForEach(d =>
            {
                if (d.Referencings != null)
                {
                    d.Referencings.ForEach(r =>
                    {
                        if (r.referencingMode == ReferencingMode.Referenced)
                        {
                            r.generation = ActivationMode.Active;
                            r.generationSpecified = true;
                        }
                    });
                }
            });
        }        
    }
}
