using System.Collections.Generic;
using System.Linq;
using Verse;
using Verse.AI;
using RimWorld;

namespace ArachnaeSwarm
{
    /// <summary>
    /// Plant harvesting job giver based on the vanilla GrowerHarvest work giver.
    /// </summary>
    public class JobGiver_PlantHarvest : ThinkNode_JobGiver
    {
        private WorkGiverDef harvestWorkGiverDef = null;
        private bool triedToLoad = false;

        /// <summary>
        /// Same flow as cutting, using the vanilla GrowerHarvest worker.
        /// </summary>
        protected override Job TryGiveJob(Pawn pawn)
        {
            // Lazy load: Find the WorkGiverDef if we haven't already
            if (!triedToLoad || harvestWorkGiverDef == null)
            {
                triedToLoad = true;
                harvestWorkGiverDef = DefDatabase<WorkGiverDef>.GetNamed("GrowerHarvest", false); // Don't error if not found yet
                if (harvestWorkGiverDef == null)
                {
                    // Log failure once if not found later
                    Log.ErrorOnce("[ArachnaeSwarm] Could not find WorkGiverDef named 'GrowerHarvest'. Harvesting will not work.", 847593);
                    return null;
                }
            }

            var workGiver = harvestWorkGiverDef?.Worker as WorkGiver_Scanner;
            if (workGiver != null)
            {
                // The first of these that passes HarvestValidator gives the job.
                IEnumerable<Thing> potentialThings = workGiver.PotentialWorkThingsGlobal(pawn);
                // Both checks must pass, or no harvest job is given.
                if (!workGiver.ShouldSkip(pawn, false) && workGiver.MissingRequiredCapacity(pawn) == null)
                {
                    return potentialThings.Where(t => HarvestValidator(pawn, workGiver, t)).Select(t => workGiver.JobOnThing(pawn, t, false)).FirstOrDefault();
                }
            }
             else
            {
                 Log.Warning($"[ArachnaeSwarm] WorkGiverDef 'GrowerHarvest' Worker is not a WorkGiver_Scanner for pawn {pawn?.LabelShort ?? "NULL"}.");
            }

            return null; // No valid job found
        }

        /// <summary>
        /// A thing counts only if it is not forbidden to the pawn and JobOnThing returns a job.
        /// </summary>
        private static bool HarvestValidator(Pawn pawn, WorkGiver_Scanner workGiver, Thing t)
        {
             if (t.IsForbidden(pawn)) return false;
             return workGiver.JobOnThing(pawn, t, false) != null;
        }
    }
} // End namespace
