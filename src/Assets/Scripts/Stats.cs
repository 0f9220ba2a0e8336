/*
 * Keeps game-wide running statistics in static fields, so every caller reads and writes the same
 * values without needing a component instance. Battle code feeds it through CheckHighDamage,
 * CheckClassesUsed and BeatTimeline, and MostUsedClasses turns the class tallies into a ranked
 * text summary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stats : MonoBehaviour
{
    public static bool RatingClicked = false;
    private void Start()
    {
    }
    public static double AllTimeForestHighLevel = 0;
    public static double AllTimeForestHighStage = 0;
    public static double AllTimeGraveyardHighLevel = 0;
    public static double AllTimeGraveyardHighStage = 0;
    public static double AllTimeCavesHighLevel = 0;
    public static double AllTimeCavesHighStage = 0;

    public static double AllTimeMKHighLevel = 0;
    public static double AllTimeMKHighStage = 0;
    public static double AllTimeVolcanoHighLevel = 0;
    public static double AllTimeVolcanoHighStage = 0;
    
    public static double WizardTaps = 0;
    public static double TotalKills = 0;
    public static double totalTimeManaSpent = 0;

    public static double totalGPEarned = 0;
    public static double totalRuns = 0;
    public static double highDamageNumber = 0;
    /// <summary>
    /// Parallel to timesClassesused: the run count for classesUsed[i] is at timesClassesused[i].
    /// CheckClassesUsed is the only shown code that adds to either list, and it always adds one
    /// entry to each.
    /// </summary>
    public static List<string> classesUsed = new List<string>();
    public static List<double> timesClassesused = new List<double>();
    public static string highDamageclass = string.Empty;
    public static double TotalSecondsPlayed = 0;
    /// <summary>
    /// Each entry reads "index#count", so "3#2" means timeline 3 has been beaten twice;
    /// BeatTimeline writes these entries.
    /// </summary>
    public static List<string> TimelinesBeaten = new List<string>();

    
    /// <summary>
    /// Builds up to three numbered lines, one per distinct class, by rescanning the lists and
    /// skipping names already ranked. The strict greater-than keeps the earliest entry on ties, so
    /// with counts [4, 7, 7] the second class ranks first and the third ranks second. An empty list
    /// returns an empty string.
    /// </summary>
    public static string MostUsedClasses()
    {
        string result = string.Empty;
        string most = string.Empty;
        string second = string.Empty;
        string third = string.Empty;
        if (classesUsed.Count > 0)
        {
            double mostTimesUsed = 0;
            for (int c = 0; c < classesUsed.Count; c++)
            {
                if (timesClassesused[c] > mostTimesUsed)
                {
                    mostTimesUsed = timesClassesused[c];
                    most = classesUsed[c];
                }
            }
            result += "1. " + most + ", " + new IdleNumber(mostTimesUsed).StringVersionC() + " Runs";
        }
        if (classesUsed.Count > 1)
        {
            double secondMostTimesUsed = 0;
            for (int c = 0; c < classesUsed.Count; c++)
            {
                if (timesClassesused[c] > secondMostTimesUsed && classesUsed[c] != most)
                {
                    secondMostTimesUsed = timesClassesused[c];
                    second = classesUsed[c];
                }
            }
            result += "\n2. " + second + ", " + new IdleNumber(secondMostTimesUsed).StringVersionC() + " Runs";
        }
        if (classesUsed.Count > 2)
        {
            double thirdMostTimesUsed = 0;
            for (int c = 0; c < classesUsed.Count; c++)
            {
                if (timesClassesused[c] > thirdMostTimesUsed && classesUsed[c] != most && classesUsed[c] != second)
                {
                    thirdMostTimesUsed = timesClassesused[c];
                    third = classesUsed[c];
                }
            }
            result += "\n3. " + third + ", " + new IdleNumber(thirdMostTimesUsed).StringVersionC() + " Runs";
        }
        return result;
    }
    /// <summary>
    /// Keeps only a strictly larger damage, so an equal hit leaves the earlier heroinfo in place.
    /// </summary>
    public static void CheckHighDamage(double damage, string heroinfo)
    {
        if (damage > highDamageNumber)
        {
            highDamageNumber = damage;
            highDamageclass = heroinfo;
        }
    }



    /// <summary>
    /// Counts one run for each hero in Battle.heroes. The loop stops at the first null slot, so
    /// heroes after a gap are not counted. A class seen for the first time is appended with a count
    /// of 1.
    /// </summary>
    public static void CheckClassesUsed()
    {
        foreach (HeroScript hero in Battle.heroes)
        {
            if (hero == null)
                break;
            bool oldClassType = false;
            for (int c = 0; c < classesUsed.Count; c++)
            {
                if (classesUsed[c] == hero.heroData.characterClass && !oldClassType)
                {
                    timesClassesused[c]++;
                    oldClassType = true;
                    break;
                }
            }
            if (!oldClassType)
            {
                classesUsed.Add(hero.heroData.characterClass);
                timesClassesused.Add(1);
            }
        }
    }
    /// <summary>
    /// Raises the count of an existing entry or adds a new entry at 1, so beating timeline 3 again
    /// turns "3#1" into "3#2". Empty entries are skipped, and a part that is not a number makes
    /// int.Parse throw.
    /// </summary>
    public static void BeatTimeline(int TimelineIndex)
    {
        for (int c = 0; c < TimelinesBeaten.Count; c++)
        {
            string s = TimelinesBeaten[c];
            if (s.Length > 0)
            {
                int index = int.Parse(s.Split('#')[0]);
                if (index == TimelineIndex)
                {
                    int difficulty = int.Parse(s.Split('#')[1]);
                    s = TimelineIndex + "#" + (difficulty + 1);
                    TimelinesBeaten[c] = s;
                    return;
                }
            }
        }
        TimelinesBeaten.Add(TimelineIndex + "#1");
    }
    private void Update()
    {
    }
}
