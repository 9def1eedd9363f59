/*
 * Checks the mod's behaviour against the stub game. The static constructor loads the core defs,
 * the mod and the example once for the class, and each test spawns a fresh creature on a new map
 * through Spawn. Spawn runs an optional setup before SpawnSetup, so changes such as passions,
 * wanted training, cleared capacities or a removed tracker are in place when the spawn's comps
 * run. Think marks things on the pawn's map and asks every think tree at Animal_PreWander for one
 * job. It reports that job as its work giver and the target's index in the map's list.
 */
using System;
using System.IO;
using System.Linq;
using RimWorld;
using Verse;
using Verse.AI;
using Xunit;
using static ArachnaeSwarm.ARA_TrainableDefOf;

namespace ArachnaeSwarm.Tests
{
    /// <summary>Loads the defs as the example does and spawns its creatures.</summary>
    public class ModTests
    {
        static ModTests()
        {
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs"))) root = root.Parent;
            PlayDataLoader.LoadAllPlayData(Path.Combine(root.FullName, "stubs", "RimWorld"), root.FullName, Path.Combine(root.FullName, "example"));
        }

        private static Pawn Spawn(bool reload = false, string def = "Example_SwarmGardener", Action<Pawn> before = null)
        {
            var pawn = new Pawn(DefDatabase<ThingDef>.GetNamed(def));
            before?.Invoke(pawn);
            pawn.SpawnSetup(new Map(), reload);
            return pawn;
        }

        private static void WantAll(Pawn pawn)
        {
            pawn.training.SetWanted(ARA_PlantCutting, true);
            pawn.training.SetWanted(ARA_Sowing, true);
        }

        /// <summary>Marks one thing for each work giver, then names the job given and the thing's index.</summary>
        private static string Think(Pawn pawn, params string[] marks)
        {
            pawn.Map.things.AddRange(marks.Select(m => new Thing(DefDatabase<ThingDef>.GetNamed("Example_Tree")) { markedFor = DefDatabase<WorkGiverDef>.GetNamed(m) }));
            Job job = new ThinkNode_SubtreesByTag { insertTag = "Animal_PreWander" }.TryIssueJob(pawn);
            return job == null ? null : job.workGiverDef.defName + " on " + pawn.Map.things.IndexOf(job.targetA);
        }

        [Fact]
        public void AnimalWorkSettings_SetSkillsAndPrioritiesOnEverySpawn()
        {
            // Every passion is set to Major and the pawn is spawned as a reload. The expected
            // Plants 12 None, Melee 4 Major means the spawn sets levels and passions even on
            // reload, in skill def load order.
            Pawn pawn = Spawn(reload: true, before: p => p.skills.skills.ForEach(s => s.passion = Passion.Major));

            Assert.Equal("Plants 12 None, Melee 4 Major", string.Join(", ", pawn.skills.skills.Select(s => $"{s.def.defName} {s.Level} {s.passion}")));
            // A new Pawn has null workSettings, so GetPriority would throw here unless the spawn
            // created and initialized them.
            Assert.All(DefDatabase<WorkTypeDef>.AllDefs, w => Assert.Equal(3, pawn.workSettings.GetPriority(w)));
        }

        [Fact]
        public void InstantTrain_TeachesOnFirstSpawnButNotOnReload()
        {
            Pawn pawn = Spawn();
            Assert.True(pawn.training.HasLearned(ARA_PlantCutting) && pawn.training.HasLearned(ARA_Sowing));
            // A separate pawn spawned as a reload is expected to have learned nothing.
            Assert.False(Spawn(reload: true).training.HasLearned(ARA_Sowing));
        }

        [Fact]
        public void DefOfs_AreBoundWhenTheGameLoads()
        {
            Def[] bound = { WorkGiverDefOf.PlantsCut, WorkGiverDefOf.GrowerHarvest, ARA_PlantCutting, ARA_Sowing };
            // The null-conditional turns an unbound field into null, so the assertion reports it
            // rather than throwing.
            Assert.Equal(new[] { "PlantsCut", "GrowerHarvest", "ARA_PlantCutting", "ARA_Sowing" }, bound.Select(d => d?.defName));
        }

        [Theory]
        [InlineData("GrowerHarvest")]
        [InlineData("PlantsCut")]
        [InlineData("GrowerSow")]
        public void JobGivers_GiveAJobOnTheThingMarkedForTheirWorkGiver(string workGiver)
        {
            Assert.Equal(workGiver + " on 0", Think(Spawn(before: WantAll), workGiver));
        }

        [Fact]
        public void Conditions_NeedTheirTrainableLearnedAndWanted()
        {
            Pawn pawn = Spawn();
            // The first spawn has taught both trainables, but neither is wanted, so no job is
            // given; the two marked things stay at indexes 0 and 1.
            Assert.Null(Think(pawn, "PlantsCut", "GrowerSow"));
            pawn.training.SetWanted(ARA_Sowing, true);
            // Think with no marks reuses those things: with only Sowing wanted, the GrowerSow
            // thing at index 1 gets the job.
            Assert.Equal("GrowerSow on 1", Think(pawn));

            Assert.Null(Think(Spawn(reload: true, before: WantAll), "PlantsCut", "GrowerSow"));
            // Expects no job, and no exception, when the pawn has no training tracker.
            Assert.Null(Think(Spawn(before: p => p.training = null), "PlantsCut", "GrowerSow"));
        }

        [Fact]
        public void JobGivers_GiveNoJobWithoutManipulationOrMarkedThings()
        {
            Assert.Null(Think(Spawn(before: p => { WantAll(p); p.capacities.Clear(); }), "GrowerHarvest", "PlantsCut", "GrowerSow"));
            Assert.Null(Think(Spawn(before: WantAll)));
        }

        [Fact]
        public void NoTrainingDecay_KeepsTrainingWhileOthersLoseIt()
        {
            Pawn keeper = Spawn(), drone = Spawn(def: "Example_SwarmDrone");
            // After 30 rare ticks the drone's counter reaches DecayRareTicks and its learned set
            // is cleared; the keeper's ticks are skipped by the Harmony prefix.
            for (int i = 0; i < Pawn_TrainingTracker.DecayRareTicks; i++)
            {
                keeper.training.TrainingTrackerTickRare();
                drone.training.TrainingTrackerTickRare();
            }

            Assert.Equal((true, false), (keeper.training.HasLearned(ARA_PlantCutting), drone.training.HasLearned(ARA_PlantCutting)));
        }
    }
}
