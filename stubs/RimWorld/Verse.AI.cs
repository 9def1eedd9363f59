// Stands in for RimWorld's Verse.AI namespace: think nodes and jobs.
using System.Collections.Generic;
using System.Linq;
using RimWorld;

namespace Verse.AI
{
    public abstract class ThinkNode
    {
        public List<ThinkNode> subNodes = new List<ThinkNode>();

        public abstract Job TryIssueJob(Pawn pawn);
    }

    /// <summary>Gives the first job that one of its subnodes gives.</summary>
    public class ThinkNode_Priority : ThinkNode
    {
        public override Job TryIssueJob(Pawn pawn) => subNodes.Select(n => n.TryIssueJob(pawn)).FirstOrDefault(job => job != null);
    }

    public abstract class ThinkNode_Conditional : ThinkNode_Priority
    {
        protected abstract bool Satisfied(Pawn pawn);

        public override Job TryIssueJob(Pawn pawn) => Satisfied(pawn) ? base.TryIssueJob(pawn) : null;
    }

    public abstract class ThinkNode_JobGiver : ThinkNode
    {
        protected abstract Job TryGiveJob(Pawn pawn);

        public override Job TryIssueJob(Pawn pawn) => TryGiveJob(pawn);
    }

    /// <summary>A hook in the game's think trees: tries each ThinkTreeDef inserted at its tag.</summary>
    public class ThinkNode_SubtreesByTag : ThinkNode
    {
        public string insertTag;

        public override Job TryIssueJob(Pawn pawn) => DefDatabase<ThinkTreeDef>.AllDefs.Where(t => t.insertTag == insertTag)
            .Select(t => t.thinkRoot.TryIssueJob(pawn)).FirstOrDefault(job => job != null);
    }

    public class Job
    {
        public WorkGiverDef workGiverDef;
        public Thing targetA;
    }
}
