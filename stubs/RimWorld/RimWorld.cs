// Stands in for RimWorld's RimWorld namespace: DefOfs, creatures' trackers and work givers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Verse;
using Verse.AI;

namespace RimWorld
{
    public class DefOfAttribute : Attribute
    {
    }

    public static class DefOfHelper
    {
        internal static bool binding;

        public static void EnsureInitializedInCtor(Type defOf)
        {
            if (!binding) Log.Warning($"{defOf.Name} was read before its defs were bound.");
        }
    }

    public class TrainableDef : Def
    {
    }

    public class SkillDef : Def
    {
    }

    public enum Passion { None, Minor, Major }

    public class SkillRecord
    {
        public SkillDef def;
        public Passion passion;

        public int Level { get; set; }
    }

    public class Pawn_SkillTracker
    {
        public List<SkillRecord> skills = DefDatabase<SkillDef>.AllDefs.Select(d => new SkillRecord { def = d }).ToList();

        public SkillRecord GetSkill(SkillDef def) => skills.Find(s => s.def == def);
    }

    public class Pawn_TrainingTracker
    {
        /// <summary>Rare ticks after which all that was learned is lost.</summary>
        public const int DecayRareTicks = 30;

        private readonly Pawn pawn;
        private readonly HashSet<TrainableDef> learned = new HashSet<TrainableDef>();
        private readonly HashSet<TrainableDef> wanted = new HashSet<TrainableDef>();
        private int rareTicks;

        public Pawn_TrainingTracker(Pawn pawn)
        {
            this.pawn = pawn;
        }

        public bool HasLearned(TrainableDef td) => learned.Contains(td);

        public bool GetWanted(TrainableDef td) => wanted.Contains(td);

        public void SetWanted(TrainableDef td, bool on)
        {
            if (on) wanted.Add(td);
            else wanted.Remove(td);
        }

        /// <summary>Only complete training is modelled here, not a handler's single steps.</summary>
        public void Train(TrainableDef td, Pawn trainer, bool complete = false)
        {
            if (complete) learned.Add(td);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TrainingTrackerTickRare()
        {
            // In this stub every 30th rare tick wipes all learned trainables at once; the game
            // instead loses training step by step over time.
            if (++rareTicks % DecayRareTicks == 0) learned.Clear();
        }
    }

    public class Pawn_WorkSettings
    {
        private Dictionary<WorkTypeDef, int> priorities;

        public Pawn_WorkSettings(Pawn pawn)
        {
        }

        public void EnableAndInitializeIfNotAlreadyInitialized()
        {
            if (priorities == null) priorities = new Dictionary<WorkTypeDef, int>();
        }

        /// <summary>Throws on work settings that are not initialized.</summary>
        public void SetPriority(WorkTypeDef w, int priority) => priorities[w] = priority;

        public int GetPriority(WorkTypeDef w) => priorities.TryGetValue(w, out int p) ? p : 0;
    }

    public class WorkGiverDef : Def
    {
        public Type giverClass = typeof(WorkGiver_Scanner);
        public List<PawnCapacityDef> requiredCapacities = new List<PawnCapacityDef>();
        private WorkGiver worker;

        public WorkGiver Worker
        {
            get
            {
                if (worker == null)
                {
                    worker = (WorkGiver)Activator.CreateInstance(giverClass);
                    worker.def = this;
                }
                return worker;
            }
        }
    }

    public class WorkGiver
    {
        public WorkGiverDef def;

        public PawnCapacityDef MissingRequiredCapacity(Pawn pawn) => def.requiredCapacities.FirstOrDefault(c => !pawn.capacities.Contains(c));
    }

    /// <summary>Its work is each thing on the pawn's map marked for its def.</summary>
    public class WorkGiver_Scanner : WorkGiver
    {
        /// <summary>
        /// The game's WorkGiver_Scanner returns null here and false from ShouldSkip by default;
        /// this stub instead finds things marked for the def and skips when there are none.
        /// </summary>
        public virtual IEnumerable<Thing> PotentialWorkThingsGlobal(Pawn pawn) => pawn.Map.things.Where(t => t.markedFor == def);

        public virtual bool ShouldSkip(Pawn pawn, bool forced = false) => !PotentialWorkThingsGlobal(pawn).Any();

        public virtual Job JobOnThing(Pawn pawn, Thing t, bool forced = false) => t.IsForbidden(pawn) ? null : new Job { workGiverDef = def, targetA = t };
    }

    public static class ForbidUtility
    {
        /// <summary>
        /// Only the thing's own flag counts in this stub, and the pawn is ignored; the game's check
        /// also depends on the pawn, such as its faction.
        /// </summary>
        public static bool IsForbidden(this Thing t, Pawn pawn) => t.forbidden;
    }
}
