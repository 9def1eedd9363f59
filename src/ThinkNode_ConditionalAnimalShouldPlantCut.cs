using RimWorld;
using Verse;
using Verse.AI;

namespace ArachnaeSwarm
{
    /// <summary>
    /// ThinkNode Condition based on the ARA_PlantCutting trainable.
    /// </summary>
    public class ThinkNode_ConditionalAnimalShouldPlantCut : ThinkNode_Conditional
    {
        /// <summary>
        /// True only when plant cutting is both learned and wanted; a creature with no training
        /// tracker never cuts plants.
        /// </summary>
        protected override bool Satisfied(Pawn pawn)
        {
            if (pawn.training == null) return false;

            return pawn.training.HasLearned(ARA_TrainableDefOf.ARA_PlantCutting) && pawn.training.GetWanted(ARA_TrainableDefOf.ARA_PlantCutting);
        }
    }
} // End namespace
