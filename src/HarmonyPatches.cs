using System.Reflection;
using HarmonyLib;
using Verse;

namespace ArachnaeSwarm
{
    /// <summary>
    /// Applies the mod's Harmony patches once the game has loaded.
    /// </summary>
    [StaticConstructorOnStartup]
    public static class HarmonyPatches
    {
        static HarmonyPatches()
        {
            new Harmony("ArachnaeSwarm").PatchAll(Assembly.GetExecutingAssembly());
        }
    }
}
