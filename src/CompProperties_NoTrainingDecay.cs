using Verse;

namespace ArachnaeSwarm
{
    /// <summary>
    /// Properties component to prevent training decay for animals with this component.
    /// </summary>
    public class CompProperties_NoTrainingDecay : CompProperties
    {
        /// <summary>
        /// The comp class is the plain ThingComp, so this adds no behaviour of its own.
        /// </summary>
        public CompProperties_NoTrainingDecay()
        {
             compClass = typeof(ThingComp);
        }
    }
}
