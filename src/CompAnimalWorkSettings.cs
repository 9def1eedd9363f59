using System.Collections.Generic;
using RimWorld;
using Verse;

namespace ArachnaeSwarm
{
    /// <summary>
    /// Component Properties to define work mapping and skill levels.
    /// </summary>
    public class CompProperties_AnimalWorkSettings : CompProperties
    {
        // Defines which trainable grants which work type capability
        public List<WorkTypeMapEntry> workTypeMap = new List<WorkTypeMapEntry>();
        // Defines base skill levels
        public List<SkillLevelEntry> skillLevels = new List<SkillLevelEntry>();

        public CompProperties_AnimalWorkSettings()
        {
            compClass = typeof(CompAnimalWorkSettings);
        }
    }

    // Helper class for XML definition
    public class WorkTypeMapEntry
    {
        public TrainableDef trainable;
        public WorkTypeDef workType;   // grants this work type capability
    }

    // Helper class for XML definition
    public class SkillLevelEntry
    {
        public SkillDef skill;
        public int level;
        public bool disableDecay;   // clears the skill's passion
    }

    /// <summary>
    /// Component to configure pawn work settings and skills on spawn.
    /// </summary>
    public class CompAnimalWorkSettings : ThingComp
    {
        public CompProperties_AnimalWorkSettings Props => (CompProperties_AnimalWorkSettings)props;

        /// <summary>
        /// Runs on every spawn, including reloads, so skill levels and work priorities are applied
        /// again each time.
        /// </summary>
        public override void PostSpawnSetup(bool respawningAfterLoad)
        {
            base.PostSpawnSetup(respawningAfterLoad);

            var pawn = parent as Pawn;
            if (pawn == null) return;

            // Initialize work settings if null
            if (pawn.workSettings == null)
            {
                // Creatures usually have no work settings, and SetPriority below needs an
                // initialized instance.
                pawn.workSettings = new Pawn_WorkSettings(pawn);
                pawn.workSettings.EnableAndInitializeIfNotAlreadyInitialized(); // Ensure defaults are applied
            }

            // Configure Skills
            if (pawn.skills != null && Props.skillLevels != null)
            {
                foreach(var entry in Props.skillLevels)
                {
                    if (entry.skill != null)
                    {
                        SkillRecord skillRecord = pawn.skills.GetSkill(entry.skill);
                        if (skillRecord != null)
                        {
                            // Overwrites any existing level, whether it was higher or lower.
                            skillRecord.Level = entry.level;
                            // Clearing passion is the only thing the disableDecay flag does here.
                            if (entry.disableDecay)
                            {
                                 skillRecord.passion = Passion.None;
                            }
                        }
                    }
                }
            }

            // Configure Work Settings Priorities
            if (pawn.workSettings != null && Props.workTypeMap != null)
            {
                 foreach (var entry in Props.workTypeMap)
                 {
                     // The trainable is only checked for null, not for whether it was learned;
                     // learning is checked by the think node conditions instead.
                     if (entry.trainable != null && entry.workType != null)
                     {
                         // Priority 3 turns the work type on; any priority the player set is reset
                         // on each spawn.
                         pawn.workSettings.SetPriority(entry.workType, 3); // Enable with default priority (3)
                     }
                 }
            }
        }
    }
}
