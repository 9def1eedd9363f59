// The start: does the game's part for the mod, through the stand-in in stubs/RimWorld, and shows each job.
using System;
using System.IO;
using System.Linq;
using ArachnaeSwarm;
using RimWorld;
using Verse;
using Verse.AI;

// Walks up from the build output folder until it reaches the folder that holds stubs, which is
// taken as the project root.
var root = new DirectoryInfo(AppContext.BaseDirectory);
while (!Directory.Exists(Path.Combine(root.FullName, "stubs"))) root = root.Parent;
// The game's core defs, the mod (Assemblies/, Defs/), then this example's creatures and plants.
PlayDataLoader.LoadAllPlayData(Path.Combine(root.FullName, "stubs", "RimWorld"), root.FullName, Path.Combine(root.FullName, "example"));
// Reading both DefOfs here shows the game's class and the mod's class were filled by name during
// loading.
Console.WriteLine($"DefOfs bound: {WorkGiverDefOf.PlantsCut.defName}, {ARA_TrainableDefOf.ARA_Sowing.defName}");

var map = new Map();
Pawn gardener = Make("Example_SwarmGardener"), drone = Make("Example_SwarmDrone");
// Passions are set before spawning so the print shows what the spawn changes.
gardener.skills.skills.ForEach(s => s.passion = Passion.Major); // as a generated creature may have
// The same pawn is spawned twice on one map, first fresh and then as after a reload, to compare
// what each spawn sets up.
foreach (bool reload in new[] { false, true })
{
    gardener.SpawnSetup(map, reload);
    Console.WriteLine($"{(reload ? "Spawned again after a reload" : "Spawned")}: {gardener.LabelShort}, learned {Learned(gardener)}");
    gardener.skills.skills.ForEach(s => Console.WriteLine($"  skill {s.def.label}: level {s.Level}, passion {s.passion}"));
    DefDatabase<WorkTypeDef>.AllDefs.ToList().ForEach(w => Console.WriteLine($"  work {w.label}: priority {gardener.workSettings.GetPriority(w)}"));
}

// The hook asks every ThinkTreeDef inserted at Animal_PreWander, much as the game's own animal
// tree would.
var hook = new ThinkNode_SubtreesByTag { insertTag = "Animal_PreWander" };
foreach (bool wanted in new[] { true, false })
{
    gardener.training.SetWanted(ARA_TrainableDefOf.ARA_PlantCutting, wanted);
    gardener.training.SetWanted(ARA_TrainableDefOf.ARA_Sowing, wanted);
    foreach (var (plant, giver) in new[] { ("Example_Tree", "PlantsCut"), ("Example_RipeCrop", "GrowerHarvest"), ("Example_GrowingCell", "GrowerSow") })
    {
        // Each round adds three new things, each marked for a different work giver.
        map.things.Add(new Thing(DefDatabase<ThingDef>.GetNamed(plant)) { markedFor = DefDatabase<WorkGiverDef>.GetNamed(giver) });
    }
    Console.WriteLine($"Plants marked, wanted {wanted}; the tree at Animal_PreWander gives:");
    // After each job the target's mark is cleared, so the next call moves on to another thing; the
    // loop ends at the first null.
    for (Job job; (job = hook.TryIssueJob(gardener)) != null; job.targetA.markedFor = null)
    {
        Console.WriteLine($"  {job.workGiverDef.defName} on {job.targetA.LabelShort}");
    }
    Console.WriteLine("  no job");
}

drone.SpawnSetup(map, false);
// Thirty rare ticks bring the drone's counter to DecayRareTicks once; the gardener's ticks go
// through the same patched method.
for (int i = 0; i < Pawn_TrainingTracker.DecayRareTicks; i++)
{
    gardener.training.TrainingTrackerTickRare();
    drone.training.TrainingTrackerTickRare();
}
Console.WriteLine($"After training decay, {gardener.LabelShort} (NoTrainingDecay) has learned {Learned(gardener)}, {drone.LabelShort} {Learned(drone)}");

static Pawn Make(string def) => new Pawn(DefDatabase<ThingDef>.GetNamed(def));

// Labels of every learned trainable, listed in def load order.
static string Learned(Pawn pawn) => $"[{string.Join(", ", DefDatabase<TrainableDef>.AllDefs.Where(pawn.training.HasLearned).Select(t => t.label))}]";
