/*
 * On a pawn's first spawn, instantly completes training in each trainable listed in
 * CompProperties_InstantTrain that it has not yet learned; the properties class supplies that list
 * and binds this comp.
 */
using Verse;
using RimWorld;
using System.Collections.Generic;

namespace ArachnaeSwarm
{
    public class CompInstantTrain : ThingComp
    {
        public CompProperties_InstantTrain Props => (CompProperties_InstantTrain)props;

        public override void PostSpawnSetup(bool respawningAfterLoad)
        {
            base.PostSpawnSetup(respawningAfterLoad);

            // Returning on reload leaves training restored from the save untouched.
            if (respawningAfterLoad) return; // Don't modify if loading a save

            var pawn = parent as Pawn;
            if (pawn?.training == null) return;

            foreach (var trainable in Props.trainables)
            {
                // Null entries and already-learned trainables are skipped.
                if (trainable != null && !pawn.training.HasLearned(trainable))
                {
                    // Train the pawn immediately
                    pawn.training.Train(trainable, null, complete: true);
                }
            }
        }
    }

    public class CompProperties_InstantTrain : CompProperties
    {
        public List<TrainableDef> trainables = new List<TrainableDef>();

        public CompProperties_InstantTrain()
        {
            compClass = typeof(CompInstantTrain);
        }
    }
}
