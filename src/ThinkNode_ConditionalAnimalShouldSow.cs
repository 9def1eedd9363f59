using RimWorld;
using Verse;
using Verse.AI;

namespace ArachnaeSwarm
{
    /// <summary>
    /// ThinkNode Condition based on the ARA_Sowing trainable.
    /// </summary>
    public class ThinkNode_ConditionalAnimalShouldSow : ThinkNode_Conditional
    {
        /// <summary>
        /// True only when the creature has learned sowing and the player has it switched on;
        /// creatures without a training tracker never sow.
        /// </summary>
        protected override bool Satisfied(Pawn pawn)
        {
            if (pawn.training == null) return false;

            return pawn.training.HasLearned(ARA_TrainableDefOf.ARA_Sowing) && pawn.training.GetWanted(ARA_TrainableDefOf.ARA_Sowing);
        }
    }
} // End namespace
