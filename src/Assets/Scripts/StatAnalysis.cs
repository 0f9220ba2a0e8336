/*
 * Writes tables of stats to the Unity log for tuning. One instance wraps either a hero (for
 * GetStats) or an enemy name and boss flag (for GetEnemyStats), chosen by which constructor built
 * it. Both methods change shared PrimaryData values before they measure: GetStats replaces the
 * unlocked-class lists and the statue levels, and GetEnemyStats sets the dimension count. The
 * results then reflect those settings rather than the saved ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatAnalysis : MonoBehaviour
{

    /// <summary>
    /// Only the constructor in use fills its fields. GetStats needs hero, so on an enemy-built
    /// instance hero is null and GetStats throws.
    /// </summary>
    HeroData hero;
    string enemyname;
    bool isboss;
    public StatAnalysis(HeroData h)
    {
        hero = h;
    }

    public StatAnalysis(string _enemyname, bool boss)
    {
        enemyname = _enemyname;
        isboss = boss;
    }

    /// <summary>
    /// Logs the hero's setup, then rebuilds the unlock lists from AchievementLevels. It sets both
    /// statue levels to statueLevel and levels the hero in steps of 5, logging strength, vitality,
    /// base attack and max health at each step.
    /// </summary>
    public void GetStats(int MaxLevel, int statueLevel, int AchievementLevels)
    {
        if (hero.weapon != null)
            Debug.Log("Class: " + hero.characterClass + ", Weapon: " + hero.weapon.Name() + ", Str Statue Level " + statueLevel + ", Str Achievement Levels: " + AchievementLevels);
        else Debug.Log("Class: " + hero.characterClass + ", Weapon: none, Str Statue Level " + statueLevel + ", Str Achievement Levels: " + AchievementLevels);

        // Fresh lists drop whatever unlocks were there before. Each class added below is paired,
        // at the same position, with a level entry.
        PrimaryData.unlockedHeroLevels = new System.Collections.Generic.List<int>();
        PrimaryData.unlockedHeroClasses = new System.Collections.Generic.List<int>();

        // The thresholds add to each other. Example: AchievementLevels 30 runs the 10, 20 and 30
        // blocks, and every class from them gets level 30.
        if (AchievementLevels >= 10)
        {
            foreach (int hClass in HeroData.classesAtOrBelowTier(1))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }
        }

        if (AchievementLevels >= 20)
        {
            foreach (int hClass in HeroData.classesAtOrBelowTier(2))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }

            foreach (int hClass in HeroData.beastsAtOrBelowTier(1))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }
        }

        if (AchievementLevels >= 30)
        {
            foreach (int hClass in HeroData.classesAtOrBelowTier(3))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }

            foreach (int hClass in HeroData.beastsAtOrBelowTier(2))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }

            foreach (int hClass in HeroData.undeadAtOrBelowTier(1))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }
        }

        if (AchievementLevels >= 50)
        {
            foreach (int hClass in HeroData.classesAtOrBelowTier(4))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }

            foreach (int hClass in HeroData.beastsAtOrBelowTier(3))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }

            foreach (int hClass in HeroData.undeadAtOrBelowTier(2))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }

            foreach (int hClass in HeroData.machinesAtOrBelowTier(1))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }
        }

        if (AchievementLevels >= 100)
        {
            foreach (int hClass in HeroData.beastsAtOrBelowTier(4))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }

            foreach (int hClass in HeroData.machinesAtOrBelowTier(2))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }
        }

        // Only at 500 or more are the classes from dragonsAtOrBelow(7) added.
        if (AchievementLevels >= 500)
        {
            foreach (int hClass in HeroData.dragonsAtOrBelow(7))
            {
                PrimaryData.unlockedHeroClasses.Add(hClass);
                PrimaryData.unlockedHeroLevels.Add(AchievementLevels);
            }
        }

        // The same statue level is applied to both strength and vitality.
        PrimaryData.StatueLevelStrength = statueLevel;
        PrimaryData.StatueLevelVitality = statueLevel;

        string result = string.Empty;

        // Levels start at 0 and stop before MaxLevel. Example: MaxLevel 20 logs levels 0, 5, 10
        // and 15.
        for (int i = 0; i < MaxLevel; i += 5)
        {
            hero.LevelToLevel(i);

            result += "\nLevel " + i + ", STR: " + hero.Strength().StringVersionC() + ", VIT: " + hero.Vitality().StringVersionC() + ", Base Attack: " + hero.CurrentBaseAttack().StringVersionC() + ", Max Health: " + hero.MaxHealth().StringVersionC();
        }

        Debug.Log(result);
    }

    /// <summary>
    /// Builds one enemy per level step from MinLevel, in steps of 5 and below MaxLevel, and logs
    /// the level, maximum attack and health of each.
    /// </summary>
    public void GetEnemyStats(int MinLevel, int MaxLevel, int dimension)
    {
        Debug.Log(enemyname + ", Dimension " + dimension);

        // Dimension 1 means zero warps. This global value stays set after the call.
        PrimaryData.timesDimensionWarped = dimension - 1;

        string result = string.Empty;

        for (int i = MinLevel; i < MaxLevel; i += 5)
        {
            // A new prefab instance is made for each step, and EnemyData.SetData fills its
            // EnemyScript before the values are read.
            GameObject enemyFirst = (GameObject)MonoBehaviour.Instantiate(Resources.Load("EnemySprites/EnemyPrefabBasic"));
            EnemyData.SetData(enemyFirst.transform.GetComponent<EnemyScript>(), enemyname, i, 1, false, isboss);
            EnemyScript script = enemyFirst.transform.GetComponent<EnemyScript>();

            result += "\nLevel " + script.enemyLevel + ", Max Attack: " + script.maxAttack.StringVersionC() + ", Health: " + script.maxHealth.StringVersionC();
        }

        Debug.Log(result);
    }
}
