/*
 * Holds the mod's two trainables, filled by defName when defs are bound; the static constructor
 * warns if read earlier.
 */
using RimWorld;
using Verse;

namespace ArachnaeSwarm
{
    [DefOf]
    public static class ARA_TrainableDefOf
    {
        public static TrainableDef ARA_PlantCutting;
        public static TrainableDef ARA_Sowing;

        static ARA_TrainableDefOf() { DefOfHelper.EnsureInitializedInCtor(typeof(ARA_TrainableDefOf)); }
    }
}
