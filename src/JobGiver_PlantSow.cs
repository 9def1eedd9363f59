using System.Linq;
using Verse;
using Verse.AI;
using RimWorld;

namespace ArachnaeSwarm
{
    /// <summary>
    /// Plant sowing job giver based on the vanilla GrowerSow work giver.
    /// </summary>
    public class JobGiver_PlantSow : ThinkNode_JobGiver
    {
        private WorkGiverDef sowWorkGiverDef = null;
        private bool triedToLoad = false;

        /// <summary>
        /// Same flow as cutting and harvesting, using the vanilla GrowerSow worker.
        /// </summary>
        protected override Job TryGiveJob(Pawn pawn)
        {
            // Lazy load: Find the WorkGiverDef if we haven't already
            if (!triedToLoad || sowWorkGiverDef == null)
            {
                triedToLoad = true;
                sowWorkGiverDef = DefDatabase<WorkGiverDef>.GetNamed("GrowerSow", false); // Don't error if not found yet
                if (sowWorkGiverDef == null)
                {
                    // Log failure once if not found later
                    Log.ErrorOnce("[ArachnaeSwarm] Could not find WorkGiverDef named 'GrowerSow'. Sowing will not work.", 847594);
                    return null;
                }
            }

            var workGiver = sowWorkGiverDef?.Worker as WorkGiver_Scanner;
            if (workGiver != null)
            {
                 // A pawn the worker would skip, or one lacking a required capacity, gets no
                 // sowing job.
                 if (!workGiver.ShouldSkip(pawn, false) && workGiver.MissingRequiredCapacity(pawn) == null)
                {
                    return workGiver.PotentialWorkThingsGlobal(pawn).Select(t => workGiver.JobOnThing(pawn, t, false)).FirstOrDefault(j => j != null);
                }
            }
             else
            {
                 Log.Warning($"[ArachnaeSwarm] WorkGiverDef 'GrowerSow' Worker is not a WorkGiver_Scanner for pawn {pawn?.LabelShort ?? "NULL"}.");
            }

            return null; // No valid job found
        }
    }
} // End namespace
