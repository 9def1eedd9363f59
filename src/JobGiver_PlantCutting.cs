using System.Collections.Generic;
using System.Linq;
using Verse;
using Verse.AI;
using RimWorld;

namespace ArachnaeSwarm
{
    /// <summary>
    /// Plant cutting job giver based on the vanilla PlantsCut work giver.
    /// </summary>
    public class JobGiver_PlantCutting : ThinkNode_JobGiver
    {
        private WorkGiverDef cutWorkGiverDef = null;
        private bool triedToLoad = false;

        /// <summary>
        /// Returns a cutting job from the vanilla PlantsCut worker, or null when none applies.
        /// </summary>
        protected override Job TryGiveJob(Pawn pawn)
        {
            // Lazy load: Find the WorkGiverDef if we haven't already
            if (!triedToLoad || cutWorkGiverDef == null)
            {
                triedToLoad = true;
                cutWorkGiverDef = DefDatabase<WorkGiverDef>.GetNamed("PlantsCut", false);
                if (cutWorkGiverDef == null)
                {
                    // Log failure once if not found later
                    Log.ErrorOnce("[ArachnaeSwarm] Could not find WorkGiverDef named 'PlantsCut'. Plant Cutting will not work.", 847595);
                    return null;
                }
            }

            var workGiver = cutWorkGiverDef?.Worker as WorkGiver_Scanner;
            if (workGiver != null)
            {
                // The first of these that passes the Validator gives the job.
                IEnumerable<Thing> potentialThings = workGiver.PotentialWorkThingsGlobal(pawn);
                // ShouldSkip and missing capacities rule the pawn out before any job is asked for.
                if (!workGiver.ShouldSkip(pawn, false) && workGiver.MissingRequiredCapacity(pawn) == null)
                {
                    return potentialThings.Where(t => Validator(pawn, workGiver, t)).Select(t => workGiver.JobOnThing(pawn, t, false)).FirstOrDefault();
                }
            }
            else
            {
                 Log.Warning($"[ArachnaeSwarm] WorkGiverDef 'PlantsCut' Worker is not a WorkGiver_Scanner for pawn {pawn?.LabelShort ?? "NULL"}.");
            }

            return null; // No valid job found
        }

        /// <summary>
        /// Rejects forbidden things and things the worker would give no job for.
        /// </summary>
        private static bool Validator(Pawn pawn, WorkGiver_Scanner workGiver, Thing t)
        {
             if (t.IsForbidden(pawn)) return false;
             return workGiver.JobOnThing(pawn, t, false) != null;
        }
    }
} // End namespace
