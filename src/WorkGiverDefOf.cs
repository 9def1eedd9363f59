/*
 * Exposes the harvest and plant-cutting work giver defs as typed static fields.
 */
using RimWorld;
using Verse;

namespace ArachnaeSwarm
{
    [DefOf]
    public static class WorkGiverDefOf
    {
        /// <summary>
        /// Field names must match the defNames exactly to be filled.
        /// </summary>
        public static WorkGiverDef GrowerHarvest;
        public static WorkGiverDef PlantsCut;

        static WorkGiverDefOf() { DefOfHelper.EnsureInitializedInCtor(typeof(WorkGiverDefOf)); }
    }
}
