// Stands in for RimWorld's Verse namespace: defs, things, creatures and the log.
using System;
using System.Collections.Generic;
using System.Linq;
using RimWorld;

namespace Verse
{
    public class Def
    {
        public string defName;
        public string label;
        public string description;
    }

    public class PawnCapacityDef : Def
    {
    }

    public class WorkTypeDef : Def
    {
    }

    public class ThinkTreeDef : Def
    {
        public AI.ThinkNode thinkRoot;
        public string insertTag;
    }

    public class ThingDef : Def
    {
        public List<CompProperties> comps = new List<CompProperties>();

        public T GetCompProperties<T>() where T : CompProperties => comps.OfType<T>().FirstOrDefault();
    }

    public static class DefDatabase<T> where T : Def
    {
        public static IEnumerable<T> AllDefs => PlayDataLoader.defs.OfType<T>();

        public static T GetNamed(string defName, bool errorOnFail = true) => (T)PlayDataLoader.Named(typeof(T), defName, errorOnFail);
    }

    public class CompProperties
    {
        public Type compClass = typeof(ThingComp);
    }

    public class ThingComp
    {
        public Thing parent;
        public CompProperties props;

        public virtual void PostSpawnSetup(bool respawningAfterLoad)
        {
        }
    }

    public class Thing
    {
        public ThingDef def;
        public bool forbidden;
        public WorkGiverDef markedFor; // stands in for designations and growing zones

        public Thing(ThingDef def)
        {
            this.def = def;
        }

        public Map Map { get; private set; }

        public string LabelShort => def.label;

        /// <summary>Puts the thing on the map and sets up one new comp for each CompProperties of its def.</summary>
        public void SpawnSetup(Map map, bool respawningAfterLoad)
        {
            Map = map;
            // This stub builds fresh comps on every spawn, a reload spawn included; the game
            // builds a ThingWithComps' comps when the thing is made or loaded, and at spawn only
            // calls PostSpawnSetup on them.
            foreach (CompProperties props in def.comps)
            {
                var comp = (ThingComp)Activator.CreateInstance(props.compClass);
                comp.parent = this;
                comp.props = props;
                comp.PostSpawnSetup(respawningAfterLoad);
            }
        }
    }

    /// <summary>A creature as the game makes one: training and skills, no work settings.</summary>
    public class Pawn : Thing
    {
        public Pawn_TrainingTracker training;
        public Pawn_SkillTracker skills = new Pawn_SkillTracker();
        public Pawn_WorkSettings workSettings;
        /// <summary>
        /// Every pawn here has every loaded capacity; the game works capacities out from the pawn's
        /// health.
        /// </summary>
        public List<PawnCapacityDef> capacities = DefDatabase<PawnCapacityDef>.AllDefs.ToList();

        public Pawn(ThingDef def) : base(def)
        {
            training = new Pawn_TrainingTracker(this);
        }
    }

    public class Map
    {
        public List<Thing> things = new List<Thing>();
    }

    public static class Log
    {
        private static readonly HashSet<int> usedKeys = new HashSet<int>();

        public static void Warning(string text) => Console.WriteLine("Warning: " + text);

        public static void Error(string text) => Console.WriteLine("Error: " + text);

        public static void ErrorOnce(string text, int key)
        {
            if (usedKeys.Add(key)) Error(text);
        }
    }

    public class StaticConstructorOnStartupAttribute : Attribute
    {
    }
}
