using HarmonyLib;
using RimWorld;
using Verse;

namespace ArachnaeSwarm
{
    /// <summary>
    /// Keeps the training of creatures whose def carries CompProperties_NoTrainingDecay.
    /// </summary>
    [HarmonyPatch(typeof(Pawn_TrainingTracker), nameof(Pawn_TrainingTracker.TrainingTrackerTickRare))]
    public static class Patch_TrainingTrackerTickRare
    {
        /// <summary>
        /// Skips the decay for a pawn with the marker and lets it run for every other pawn.
        /// </summary>
        public static bool Prefix(Pawn ___pawn)
        {
            return ___pawn.def.GetCompProperties<CompProperties_NoTrainingDecay>() == null;
        }
    }
}
