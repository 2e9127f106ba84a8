/*
 * Static fields that outlive scene loads: the current world and level numbers, a fail count, a
 * first-load flag and the progress Summary. Nothing here resets them, so each keeps its value
 * until other code writes it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BesidesScene
{
    public static bool firstLoading = true;
    public static int worldNumber;
    public static int levelNumber;
    public static Summary summary;
    public static int failNumber;

    /// <summary>
    /// Builds a fresh Summary of three worlds numbered 1 to 3, each with forty LevelJson entries
    /// numbered 1 to 40, replacing any Summary already stored.
    /// </summary>
    public static void initializeSummaryObject()
    {
        List<WorldJson> worlds = new List<WorldJson>();
        for(int i = 0; i < 3; i++)
        {
            WorldJson world = new WorldJson();
            world.number = i + 1;
            List<LevelJson> levels = new List<LevelJson>();
            for(int j = 0; j < 40; j++)
            {
                LevelJson level = new LevelJson();
                level.number = j + 1;
                levels.Add(level);
            }
            world.levels = levels;
            worlds.Add(world);
        }
        summary = new Summary();
        summary.worlds = worlds;
    }
}
