/*
 * Runs one battle and holds most of the game's saved progress and run totals as static fields.
 * Start builds the run: it spawns the hero objects, either resets the run totals or restores a
 * saved battle, picks the background, computes the speed boost, then calls SetNewEnemy and
 * SetLevelText. Each frame, Update counts down boosts, wizard powers, recovery timers and the
 * battle itself. When BeatEnemy sets secondsToSetNew, Update spawns the next group once that delay
 * runs out. ProcessAwayTime turns offline time into kills, gold, XP, time mana and loot, and
 * SetBoost combines the ad, gem, mega and wheel boosts into the shared SpeedMultiplier and
 * ResourceMultiplier.
 */
using TMPro;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrimaryData : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the scene's component. Static methods here reach instance state only through
    /// GameObject.Find on the Canvas, as SetNewEnemy does to toggle auto-battle.
    /// </summary>
    public static PrimaryData instance;

    public static string BalanceVersion = "v1.3.4";
    public static bool CHEAT_INVUL = false;
    public static bool CHEAT_RESOURCES = false;
    public static bool ANALYSIS_MODE = false;
    public static bool BACKGROUND_MODE = false;
    /// <summary>
    /// BOOST_MODE makes BaseBoost return 1000 and makes SetBoost stop early, so the 20x speed cap
    /// and the ResourceMultiplier update are both skipped.
    /// </summary>
    public static bool BOOST_MODE = false;

    public static List<int> lakesBeaten = new List<int>();

    //mostly save data////////

    public static bool inBattle = false;
    /// <summary>
    /// True when the game is reloaded into a battle that was already running. Start then keeps the
    /// run totals, marks dead heroes and processes away time from TownScript.LoadTime, and clears
    /// the flag at its end.
    /// </summary>
    public static bool loadedInBattle = false;
    /// <summary>
    /// Cleared by Start and set by AllTimeLevelCheck, so the "New High Area Level" banner appears
    /// at most once per run.
    /// </summary>
    public static bool newHighLevelShown = false;
    public static bool dimensionBeaten = false;
    /// <summary>
    /// Until the last TapTutorial page sets this, Update neither counts down wizard power timers
    /// nor calls Battle.Update, and Start does not switch auto-battle on.
    /// </summary>
    public static bool battleTutorialShown = false;

    public static int lastSaveBackupIndex = 0;

    public static bool OptionAIPotionsOn = true;
    public static bool TermsAgreed = false;

    /// <summary>
    /// Toggled through SetDataMode. While it is on, the stats window refreshes once a second,
    /// BeatEnemy skips the transition animation and AutoButtonClick ignores taps.
    /// </summary>
    public static bool dataMode = false;

    public static double timesRebirthed = 0;
    /// <summary>
    /// Dimension() truncates this and adds one. ProcessAwayTime uses it as the base for idle time
    /// mana, so with zero warps no idle time mana is earned, and isTimeManaMiniBoss needs at least
    /// one warp.
    /// </summary>
    public static double timesDimensionWarped = 0;
    public static double highestDimension = 1;
    /// <summary>
    /// Best level per area, raised by BeatEnemy when a level is cleared. ProcessAwayTime checks
    /// which of these exceed 1 to choose the town idle target. The castle value starts at 0, unlike
    /// the others.
    /// </summary>
    public static int highestForestLevel = 1;
    public static int highestGraveyardLevel = 1;
    public static int highestFactoryLevel = 1;
    public static int highestMushroomLevel = 1;
    public static int highestVolcanoLevel = 1;
    public static int highestDragonLevel = 1;
    public static int dragonsBeaten = 0;
    public static int highestLakeLevel = 1;
    public static int highestSpaceLevel = 1;
    public static int highestCastleLevel = 0;

    public static bool forestSubBossBeaten = false;
    public static bool forestSubBossBeaten2 = false;
    public static bool graveyardSubBossBeaten = false;
    public static bool graveyardSubBossBeaten2 = false;
    public static bool factorySubBossBeaten = false;
    public static bool factorySubBossBeaten2 = false;
    public static bool mushroomSubBossBeaten = false;
    public static bool mushroomSubBossBeaten2 = false;
    public static bool volcanoSubBossBeaten = false;
    public static bool volcanoSubBossBeaten2 = false;
    public static bool lakeBossBeaten = false;
    public static bool spaceBossBeaten = false;
    public static bool lakeSubBossBeaten = false;
    public static bool lakeSubBossBeaten2 = false;
    public static bool spaceBussBeaten = false;
    public static bool castleBossBeaten = false;
    public static bool dwBossBeaten = false;

    public static int DimensionOrbs = 0;
    public static bool DimensionOrbsAwarded;

    /// <summary>
    /// Battle speed factor written by SetBoost: at most 20, and normally at least 1.25. BeatEnemy
    /// turns it into the delay before the next enemy group, 1 / SpeedMultiplier seconds, and
    /// SetSpeedMultiplier copies it onto every Animator.
    /// </summary>
    public static float SpeedMultiplier = 1;
    /// <summary>
    /// Above 1 only when boosts push speed past the 20 cap: each 10 points of excess adds 1, so a
    /// raw speed of 36 gives 1 + 16 / 10 = 2.6.
    /// </summary>
    public static float ResourceMultiplier = 1;

    /// <summary>
    /// Raised by wheel taps in TapIdleObject and lowered step by step in UpdateBoost. SetBoost
    /// applies it only once it reaches 0.1.
    /// </summary>
    public static float WheelBoost = 0;
    /// <summary>
    /// Time spent at the current wheel value. UpdateBoost sets it back to 0 after every 0.1 decay
    /// step, so at most one step happens per frame.
    /// </summary>
    public static float secondsAtCurrentWheelBoost = 0;
    public static int TimesRespeced = 0;
    /// <summary>
    /// Above 1, this doubles the wheel cap and makes the wheel decay 30 times slower; see
    /// maxWheelBoost and secondsPerWheelBoostIncrement.
    /// </summary>
    public static int WheelLevel = 1;

    /// <summary>
    /// The four party slots. Any of them may be null, and HeroList, InitHeros and Start skip empty
    /// slots.
    /// </summary>
    public static HeroData hero1;
    public static HeroData hero2;
    public static HeroData hero3;
    public static HeroData hero4;

    public static bool firstBattle = false;

    /// <summary>
    /// Wheel cap: 1.0 at wheel level 1 and 2.0 above it. Once WheelBoost reaches this value,
    /// UpdateBoostWheel shows MAX, TapIdleObject ignores taps and UpdateBoost waits ten times
    /// longer before the first decay step.
    /// </summary>
    public static float maxWheelBoost() {
        float maxBoost = 1f;

        if (WheelLevel > 1) {
            return 2 * maxBoost;
        }

        return 1 * maxBoost;
    }

    //how frequently your boosts decrease
    public static float secondsPerWheelBoostIncrement() {
        // Seconds per 0.1 wheel decay step: 1 at wheel level 1 and 30 above it. At level 1 a full
        // wheel waits just over 10 seconds, then loses 0.1 per second, so it empties in about 19
        // seconds.
        if (WheelLevel > 1) {
            return 30;
        }
        return 1;
    }

    public static int AreaLevel() {
        return Level.level;
    }

    //Addition to Level calculation after an Area is cycled
    public static double ButterflyEffectValue = 1;

    /// <summary>
    /// Cleared by SetNewEnemy each time a new enemy group is set up.
    /// </summary>
    public static bool terrainAdvantage = false;
    /// <summary>
    /// Copied onto every enemy of a new group when an equipped sap power (powerType 2) is still
    /// active.
    /// </summary>
    public static double SapPercent = 0;
    /// <summary>
    /// Battle action buttons. Start finds them under ButtonPanel and ItemFrame when ButtonPanel has
    /// not been assigned in the inspector.
    /// </summary>
    public GameObject ButtonPanel;
    public GameObject ItemButton;

    public GameObject SkillGemButton;
    public GameObject SkillButton;
    public GameObject AttackButton;

    public GameObject DefendButton;

    public GameObject ItemFrame;

    /// <summary>
    /// Shared across scenes. Start fills it with a single equipped power when it is null, and the
    /// tutorial gives that first power a 20-second cooldown.
    /// </summary>
    public static List<WizardPower> WizardPowers;
    /// <summary>
    /// ClickWizardPower sets this to the clicked slot before it calls that power's Click with this
    /// component.
    /// </summary>
    public int WizardPowerIndex;

    public Text WizardPowerText1;
    public Text WizardPowerText2;
    public Text WizardPowerText3;

    /// <summary>
    /// Fetched lazily by UpdateBoost the first time speed reaches 3.
    /// </summary>
    Button DataModeButton;

    /// <summary>
    /// Recomputes stats for every hero in all six recruitment pools. CalculateAllPartyStats covers
    /// only the filled party slots.
    /// </summary>
    public static void CalculateAllHeroStats() {
        foreach (HeroData hero in AllHeroesList()) {
            hero.CalculateStats();
        }
    }

    public static void CalculateAllPartyStats() {
        foreach (HeroData hero in HeroList()) {
            hero.CalculateStats();
        }
    }

    /// <summary>
    /// Enemy ambush roll. The chance starts at 15%, and each living hero lowers it by its
    /// SneakAmbushAddition, so two heroes at 0.05 leave 5%. Any living hero with Lookout cancels
    /// the ambush at once, and a chance at or below zero can never succeed.
    /// </summary>
    public static bool ambushed() {
        float chanceAmbush = .150f;
        foreach (var heroScript in Battle.livingHeroes()) {
            if (heroScript.heroData.HasPassive("Lookout")) {
                return false;
            }
            chanceAmbush -= heroScript.heroData.SneakAmbushAddition();
        }
        return Rand.NextDouble() < chanceAmbush;
    }

    /// <summary>
    /// Counterpart of ambushed: the chance is 8% plus each living hero's SneakAmbushAddition, so
    /// two heroes at 0.05 give 18%. It returns false when the party was already ambushed, so the
    /// two outcomes never happen together.
    /// </summary>
    public static bool surprisedEnemy(bool alreadyAmbushed) {
        if (alreadyAmbushed) {
            return false;
        }

        float chanceSurprised = .080f;
        foreach (var heroScript in Battle.livingHeroes()) {
            chanceSurprised += heroScript.heroData.SneakAmbushAddition();
        }

        return Rand.NextDouble() < chanceSurprised;
    }

    /// <summary>
    /// Requires at least one dimension warp. After that, the chance is 20% plus the summed
    /// TMBossBonus of the filled party slots; a total bonus of 0.05 gives 25%.
    /// </summary>
    public static bool isTimeManaMiniBoss() {
        if (timesDimensionWarped < 1) {
            return false;
        }

        double bonus = 0;
        foreach (var hero in HeroList()) {
            bonus += hero.TMBossBonus();
        }
        return Rand.NextDouble() < 0.20 + bonus;
    }

    /// <summary>
    /// Filled party slots in slot order. Empty slots are left out rather than kept as null, so if
    /// there is a gap the list index does not match the slot number.
    /// </summary>
    public static List<HeroData> HeroList() {
        List<HeroData> partyList = new List<HeroData>();
        if (PrimaryData.hero1 != null) {
            partyList.Add(hero1);
        }
        if (PrimaryData.hero2 != null) {
            partyList.Add(hero2);
        }
        if (PrimaryData.hero3 != null) {
            partyList.Add(hero3);
        }
        if (PrimaryData.hero4 != null) {
            partyList.Add(hero4);
        }
        return partyList;
    }

    /// <summary>
    /// Builds a new list from the six recruitment pools in the order Tavern, Forest, Graveyard,
    /// Factory, Nest, Magic. Changing the list does not change the pools, but the HeroData entries
    /// are the same objects.
    /// </summary>
    public static List<HeroData> AllHeroesList() {
        List<HeroData> allHeroesList = new List<HeroData>();
        foreach (var hero in RecruitmentBuildingScript.TavernHeroes) {
            allHeroesList.Add(hero);
        }
        foreach (var hero in RecruitmentBuildingScript.ForestHeroes) {
            allHeroesList.Add(hero);
        }
        foreach (var hero in RecruitmentBuildingScript.GraveyardHeroes) {
            allHeroesList.Add(hero);
        }
        foreach (var hero in RecruitmentBuildingScript.FactoryHeroes) {
            allHeroesList.Add(hero);
        }
        foreach (var hero in RecruitmentBuildingScript.NestHeroes) {
            allHeroesList.Add(hero);
        }
        foreach (var hero in RecruitmentBuildingScript.MagicHeroes) {
            allHeroesList.Add(hero);
        }
        return allHeroesList;
    }

    /// <summary>
    /// Stores the speed and sets it on every hero and enemy Animator so that animations play at
    /// battle speed. SetNewEnemy calls this after Battle.init so that the newly spawned enemies
    /// also receive it.
    /// </summary>
    static void SetSpeedMultiplier(float m) {
        SpeedMultiplier = m;
        foreach (var heroScript in Battle.heroes) {
            heroScript.gameObject.GetComponent<Animator>().speed = m;
        }
        foreach (var enemyScript in Battle.enemies) {
            enemyScript.gameObject.GetComponent<Animator>().speed = m;
        }
    }

    /// <summary>
    /// Truncates the warp count and adds one: 2 warps give dimension 3.
    /// </summary>
    public static int Dimension() {
        return (int)timesDimensionWarped + 1;
    }

    /// <summary>
    /// Estimated seconds to kill one idle enemy. It compares the party's average current attack
    /// with a 9:1 blend of the two sample enemies' max health. Attacks of 100 and 300 average 200;
    /// health of 1000 and 5000 blends to (9000 + 5000) / 10 = 1400; 1400 / 200 gives 7 seconds. The
    /// result is never below 1. The only caller checks first that the party is not empty.
    /// </summary>
    private static double secondsPerIdleKill(EnemyScript e1, EnemyScript e2) {

        double heroDamageTotal = 0;
        foreach (var heroData in TownScript.HeroesInParty()) {
            heroDamageTotal += heroData.TotalCurrentAttack().toDouble();
        }
        heroDamageTotal /= TownScript.HeroesInParty().Count;
        double enemyHealthTotal = (e1.maxHealth.toDouble() * 9 + e2.maxHealth.toDouble()) / 10;
        return Math.Max(1, (enemyHealthTotal / heroDamageTotal));
    }


    /// <summary>
    /// Four-hour cap on rewarded idle time. With idleRate at 0.25 this allows at most 3600 seconds
    /// of effective fighting.
    /// </summary>
    public static double maxIdleSeconds() {
        return 14400;
    }

    /// <summary>
    /// Share of the away time that ProcessAwayTime counts as fighting time.
    /// </summary>
    public static float idleRate() {
        return .25f;
    }

    /// <summary>
    /// Seconds since the scene started or the app last resumed. OnApplicationPause adds it to
    /// dateTimeAtSceneLoad to record when the pause began.
    /// </summary>
    private float secondsSinceStarted;

    public void ClickDataMode() {
        SetDataMode(!dataMode);
    }

    /// <summary>
    /// Turning data mode on first switches auto-battle on. dataMode is assigned only afterwards,
    /// because AutoButtonClick returns early while dataMode is true. The button tint and the
    /// BoostWindow visibility follow the new state.
    /// </summary>
    void SetDataMode(bool on) {

        if (on && !AUTO_ON) {
            AutoButtonClick();
        }

        dataMode = on;

        if (on) {
            transform.Find("RightPanel/DataModeButton").GetComponent<Image>().color = UnityEngine.Color.green;
            transform.Find("BoostWindow").gameObject.SetActive(true);
        } else {
            transform.Find("RightPanel/DataModeButton").GetComponent<Image>().color = UnityEngine.Color.white;
            transform.Find("BoostWindow").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the time between loadTime and the synced clock. Shop, recruitment, hero recovery and
    /// training timers all advance by the full gap, capped at one day. With a party and more than a
    /// minute away, it simulates idle kills against two sample enemies and grants gold, XP, time
    /// mana and loot. In town these go straight to the saved totals and storage; in battle they go
    /// to the current run. Without a synced clock it only records the scene load time.
    /// </summary>
    public static void ProcessAwayTime(bool inBattle, DateTime loadTime, GameObject parentobj) {
        float time = 0;

        if (IdleTime.TimeSet()) {
            dateTimeAtSceneLoad = IdleTime.GetTime();

            // Seconds from the last known time to now. A negative gap, where the clock went
            // backwards, returns at once and skips both the rewards and the closing clamps.
            float totalseconds = (float)(IdleTime.GetTime() - loadTime).TotalSeconds;
            if (totalseconds < 0) {
                return;
            }
            // Timers advance by at most 86400 seconds of away time.
            if (totalseconds > 86400)
                totalseconds = 86400;
            time = totalseconds;
            ShopScript.secondsToWeaponShopUpdate -= totalseconds;
            ShopScript.secondsToArmorShopUpdate -= totalseconds;
            ShopScript.secondsToPotionShopUpdate -= totalseconds;
            ShopScript.secondsToAccessoryShopUpdate -= totalseconds;
            RecruitmentBuildingScript.secondsToNewTavernHeroes -= totalseconds;
            RecruitmentBuildingScript.secondsToNewNestHeroes -= totalseconds;
            RecruitmentBuildingScript.secondsToNewGraveyardHeroes -= totalseconds;
            RecruitmentBuildingScript.secondsToNewForestHeroes -= totalseconds;
            RecruitmentBuildingScript.secondsToNewFactoryHeroes -= totalseconds;
            RecruitmentBuildingScript.secondsToNewMagicHeroes -= totalseconds;
            // Only heroes that are still recovering are counted down, by the full gap.
            foreach (HeroData hero in RecruitmentBuildingScript.TavernHeroes) {
                if (hero.secondsToRecover > 0) {
                    hero.secondsToRecover -= totalseconds;
                }
            }
            foreach (HeroData hero in RecruitmentBuildingScript.GraveyardHeroes) {
                if (hero.secondsToRecover > 0) {
                    hero.secondsToRecover -= totalseconds;
                }
            }
            foreach (HeroData hero in RecruitmentBuildingScript.ForestHeroes) {
                if (hero.secondsToRecover > 0) {
                    hero.secondsToRecover -= totalseconds;
                }
            }
            foreach (HeroData hero in RecruitmentBuildingScript.FactoryHeroes) {
                if (hero.secondsToRecover > 0) {
                    hero.secondsToRecover -= totalseconds;
                }
            }
            foreach (HeroData hero in RecruitmentBuildingScript.NestHeroes) {
                if (hero.secondsToRecover > 0) {
                    hero.secondsToRecover -= totalseconds;
                }
            }
            foreach (HeroData hero in RecruitmentBuildingScript.MagicHeroes) {
                if (hero.secondsToRecover > 0) {
                    hero.secondsToRecover -= totalseconds;
                }
            }
            TrainingScript.UpdateTime(totalseconds);

            // Idle rewards need more than 60 seconds away and at least one party hero. The party
            // check also keeps secondsPerIdleKill from dividing by zero.
            if (totalseconds > 60 && TownScript.HeroesInParty().Count > 0) {

                double IGKillGold = 1;
                double IGKillXP = 1;
                double IGKillTM = 1;

                int targetLevel = 1;
                int targetSublevel = 1;
                // In battle, the current area is kept and the sample enemies use the current level
                // minus 2 as their sublevel, with 1 as the minimum: level 10 gives 8. In town, the
                // target depends on which areas have passed level 1, with sublevel 1.
                if (inBattle) {
                    PrimaryData primaryDataScript = parentobj.transform.GetComponent<PrimaryData>();
                    targetLevel = Level.level;
                    targetSublevel = Math.Max(1, PrimaryData.currentLevel - 2);
                } else {
                    // If they are at a town they target the highest current Level.
                    targetLevel = 1;
                    // Later checks override earlier ones: highestFactoryLevel 3 with
                    // highestMushroomLevel 1 gives a target of 7.
                    if (highestGraveyardLevel > 1) {
                        targetLevel = 4;
                    }
                    if (highestFactoryLevel > 1) {
                        targetLevel = 7;
                    }
                    if (highestMushroomLevel > 1) {
                        targetLevel = 10;
                    }
                    if (highestVolcanoLevel > 1) {
                        targetLevel = 13;
                    }
                    if (highestSpaceLevel > 1) {
                        targetLevel = 19;
                    }
                    targetSublevel = 1;
                }

                // Sub-boss area numbers fold onto their parent area: 2 and 3 become 1, 5 and 6
                // become 4, and so on up to 14 and 15, which become 13. Other values pass through
                // unchanged.
                if (targetLevel == 2 || targetLevel == 3) {
                    targetLevel = 1;
                }

                if (targetLevel == 5 || targetLevel == 6) {
                    targetLevel = 4;
                }

                if (targetLevel == 8 || targetLevel == 9) {
                    targetLevel = 7;
                }
                if (targetLevel == 11 || targetLevel == 12) {
                    targetLevel = 10;
                }
                if (targetLevel == 14 || targetLevel == 15) {
                    targetLevel = 13;
                }

                // The time mana base is the warp count, scaled up for later areas: x1.2 at 4,
                // x1.33 at 7, x1.5 at 10, x1.66 at 13 and x1.9 at 19. Other areas leave it
                // unchanged.
                double timeManaBase = timesDimensionWarped;

                if (targetLevel == 4) {
                    timeManaBase = timesDimensionWarped * 1.2;
                } else if (targetLevel == 7) {
                    timeManaBase = timesDimensionWarped * 1.33;
                } else if (targetLevel == 10) {
                    timeManaBase = timesDimensionWarped * 1.5;
                } else if (targetLevel == 13) {
                    timeManaBase = timesDimensionWarped * 1.66;
                } else if (targetLevel == 19) {
                    timeManaBase = timesDimensionWarped * 1.9;
                }


                // Two temporary enemies are spawned only so their stats can be read; the second
                // gets true as the last SetIdleData argument. Both are destroyed before the save
                // at the end.
                enemyPrefabObject = (GameObject)Resources.Load("EnemySprites/EnemyPrefabBasic");
                GameObject enemy1Obj = Instantiate(enemyPrefabObject);
                GameObject enemy2Obj = Instantiate(enemyPrefabObject);
                EnemyScript e1 = enemy1Obj.GetComponent<EnemyScript>();
                EnemyScript e2 = enemy2Obj.GetComponent<EnemyScript>();
                EnemyData.SetIdleData(e1, targetLevel, targetSublevel, false);
                EnemyData.SetIdleData(e2, targetLevel, targetSublevel, true);

                // Per-kill gold and XP use the same 9:1 weighting as the health estimate. Time
                // mana per kill is base / 10 x 0.2: 5 warps at area 7 give 5 x 1.33 = 6.65, so
                // 0.133 per kill.
                IGKillGold = (e1.gold.toDouble() * 9 + e2.gold.toDouble()) / 10;
                IGKillXP = (e1.xpReward * 9 + e2.xpReward) / 10;
                IGKillTM = timeManaBase / 10 * .2;

                // Effective fighting time is a quarter of the away time, capped at a quarter of
                // four hours. Eight hours away gives min(3600, 7200) = 3600 seconds.
                double effectiveIdleSeconds = Math.Min(maxIdleSeconds() * idleRate(), totalseconds * idleRate());

                // Continuing the 7-second example, 3600 / 7 gives about 514 kills. The permanent
                // boost raises that to about 771, and at least one kill is always credited.
                double idleKills = effectiveIdleSeconds / secondsPerIdleKill(e1, e2);

                if (Settings.PermBoostOn) {
                    idleKills *= 1.5;
                }

                if (idleKills < 1) {
                    idleKills = 1;
                }

                //IG Gold
                double totalIGGold = IGKillGold * idleKills;

                // Each hero adds its flat gold bonus and then multiplies the running total, so
                // order matters. With two heroes the result is ((base + f1) x m1 + f2) x m2.
                foreach (HeroData hero in TownScript.HeroesInParty()) {
                    totalIGGold += hero.FlatGoldBonus().toDouble();
                    totalIGGold *= hero.GoldMultiplier();
                }

                // Next come the gold statue multiplier and, if purchased, a 2x gold boost.
                totalIGGold *= TempleTimeScript.StatueGoldMultiplier(StatueLevelGold);

                if (Settings.GoldBoostPurchased) {
                    totalIGGold *= 2;
                }


                //IG XP
                double totalIGXP = IGKillXP * idleKills;

                // Under the training timeline, no idle XP is granted at all.
                if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING)) {
                    totalIGXP = 0;
                }

                double totalIGTimeMana = IGKillTM * idleKills;

                double tMbonus = 1;
                // Time mana is scaled by the product of the party's TM multipliers, the timeline
                // modifiers and the temple multiplier for StatueLevelGPM.
                foreach (HeroData hero in TownScript.HeroesInParty()) {
                    tMbonus *= hero.TMMultiplier();
                }
                totalIGTimeMana *= AlternateTimeline.TMModifiers() * TempleTimeScript.TMMultiplier(StatueLevelGPM) * tMbonus;

                // Loot counts are truncated shares of the kills: 4% common, 1% rare and 0.25%
                // legendary. 771 kills give 30, 7 and 1.
                double ic = (int)(((0.04)) * idleKills);
                double rc = (int)(((0.01)) * idleKills);
                double lc = (int)(((0.0025)) * idleKills);

                string titleString = string.Empty;
                // Adds (MAX) to the title when the effective time, divided back by the idle rate,
                // reaches the four-hour cap, allowing one second of tolerance.
                if ((effectiveIdleSeconds / idleRate()) >= maxIdleSeconds() - 1) {
                    titleString = " (MAX)";
                }

                string bodyString = string.Empty;
                bodyString += ("Your Heroes defeated " + new IdleNumber(idleKills).StringVersionC() + " enemies!\n");
                bodyString += ("Gold Gained: +" + new IdleNumber(totalIGGold).StringVersionC() + "\n");
                // The summary shows a quarter of the raw XP. Each hero then receives that quarter
                // scaled by its own multipliers.
                bodyString += ("Total Experience Gained: +" + (new IdleNumber(totalIGXP / 4).StringVersionC()) + "\n");
                bodyString += ("Time Mana Gained: +" + new IdleNumber(totalIGTimeMana).StringVersionC() + "\n");

                // In town, XP goes straight into currentXP and levels are taken at once. The loop
                // keeps calling LevelUp while the XP covers the next threshold, so one long
                // absence can grant several levels.
                if (!inBattle && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING)) {
                    foreach (HeroData hero in TownScript.HeroesInParty()) {
                        double heroGainedLevels = 0;
                        // Each hero gets at least 1 XP, and the faster-stronger timeline doubles
                        // the amount.
                        IdleNumber xpAwarded = new IdleNumber(Math.Max(1, totalIGXP / 4 * hero.XPMultiplier() * TempleTimeScript.StatueXPMultiplier(StatueLevelXP)));
                        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER)) {
                            xpAwarded.MultiplyBy(2);
                        }
                        hero.currentXP.AddNumber(xpAwarded.toDouble());

                        double originalLevel = hero.Level;
                        while (hero.currentXP.IsGreaterThanOrEqualTo(hero.XPToLevel())) {
                            heroGainedLevels += 1;
                            hero.LevelUp(false, true, true);
                        }
                        if (heroGainedLevels > 0) {
                            bodyString += (hero.characterName + " gained " + new IdleNumber(heroGainedLevels).StringVersionC() + " Levels.\n");
                        }
                        hero.CalculateStats();
                    }
                }

                //Main Finds
                bodyString += ("Common Loot Found: +" + (new IdleNumber(ic).StringVersionC()) + "\n");
                bodyString += ("Rare Loot Found: +" + (new IdleNumber(rc).StringVersionC()) + "\n");
                bodyString += ("Legendary Loot Found: +" + (new IdleNumber(lc).StringVersionC()) + "\n");

                // Town branch: loot goes into storage or is auto-sold for half its value, gold and
                // time mana go to the saved totals, and the idle counters are set to zero.
                if (!inBattle) {
                    //apply idle time to the overworld
                    idleTM = 0;
                    idleGP = 0;
                    effectiveIdleSeconds = 0;
                    double autoSellGoldBonus = 0;
                    if (ic >= 1) {
                        // The scroll hint depends only on common loot, because any rare find
                        // implies at least 100 kills and so at least 4 common finds.
                        bodyString += " \nScroll below to view any legendary and rare loot found.\n\n";
                    }
                    if (lc >= 1) {
                        bodyString += "~Legendary~\n";
                    }

                    for (int x = 0; x < lc; x++) {
                        Item newLoot = Item.RandomLegendary(e1.enemyLevel);
                        if (Settings.AutoSellLegendary) {
                            // An item is auto-sold when its bonusLevel is below the threshold, or
                            // when the threshold is under 1, which sells every item of that tier.
                            // Auto-sold items are still added to the collection.
                            if (Settings.AutoSellLegendaryNumber > newLoot.bonusLevel || Settings.AutoSellLegendaryNumber < 1) {
                                autoSellGoldBonus += newLoot.Value().toDouble() / 2;
                                bodyString += (newLoot.Name() + " (Auto-Sold)\n");
                            } else {
                                StorageScript.AddItem(newLoot);
                                bodyString += (newLoot.Name() + "\n");
                            }
                        } else {
                            StorageScript.AddItem(newLoot);
                            bodyString += (newLoot.Name() + "\n");
                        }
                        CollectionData.AddCollectionObject(5, newLoot._name);
                    }
                    if (rc >= 1) {
                        bodyString += "~Rare~\n";
                    }
                    for (int x = 0; x < rc; x++) {
                        Item newLoot = Item.RandomItem(e1.enemyLevel, 1);
                        if (Settings.AutoSellRare) {
                            if (Settings.AutoSellRareNumber > newLoot.bonusLevel || Settings.AutoSellRareNumber < 1) {
                                autoSellGoldBonus += newLoot.Value().toDouble() / 2;
                                bodyString += (newLoot.Name() + " (Auto-Sold)\n");
                            } else {
                                StorageScript.AddItem(newLoot);
                                bodyString += (newLoot.Name() + "\n");
                            }
                        } else {
                            StorageScript.AddItem(newLoot);
                            bodyString += (newLoot.Name() + "\n");
                        }
                        CollectionData.AddCollectionObject(5, newLoot._name);
                    }

                    // Common finds follow the same auto-sell rule but are not listed by name in
                    // the summary.
                    for (int x = 0; x < ic; x++) {
                        Item newLoot = Item.RandomItem(e1.enemyLevel, 0);
                        if (Settings.AutoSell) {
                            if (Settings.AutoSellNumber > newLoot.bonusLevel || Settings.AutoSellNumber < 1) {
                                autoSellGoldBonus += newLoot.Value().toDouble() / 2;
                            } else {
                                StorageScript.AddItem(newLoot);
                            }
                        } else {
                            StorageScript.AddItem(newLoot);
                        }
                        CollectionData.AddCollectionObject(5, newLoot._name);
                    }


                    // Auto-sale gold is added on top of the idle gold. The gold figure shown in
                    // the summary and passed to ShowIdleText does not include it.
                    _gold.AddNumber(totalIGGold + autoSellGoldBonus);
                    // Town time mana goes into _timeManaWaiting rather than _timeMana.
                    _timeManaWaiting.AddNumber(totalIGTimeMana);
                    TownScript.SetResourceTextGlobal();
                } else {
                    //apply idle time to the worldmap
                    for (int x = 0; x < lc; x++) {
                        // Battle branch: loot is added to the run's chest lists without
                        // auto-selling. XP goes into currentRunXP instead of currentXP, so no
                        // levels are taken here.
                        Item newLoot = Item.RandomLegendary(e1.enemyLevel);
                        CurrentRunLegendary.Add(newLoot);
                    }
                    for (int x = 0; x < rc; x++) {
                        Item newLoot = Item.RandomItem(e1.enemyLevel, 1);
                        currentRunRare.Add(newLoot);
                    }
                    for (int x = 0; x < ic; x++) {
                        Item newLoot = Item.RandomItem(e1.enemyLevel, 0);
                        currentRunCommon.Add(newLoot);
                    }

                    if (!AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING)) {
                        foreach (HeroData hero in TownScript.HeroesInParty()) {
                            IdleNumber awardedXP = new IdleNumber(Math.Max(1, totalIGXP / 4 * hero.XPMultiplier() * TempleTimeScript.StatueXPMultiplier(StatueLevelXP)));
                            if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER)) {
                                awardedXP.MultiplyBy(2);
                            }
                            hero.currentRunXP.AddNumber(awardedXP.toDouble());
                        }
                    }
                    // The run's gold and time mana grow by the idle amounts. No auto-sale gold
                    // exists in this branch.
                    _currentRunGold.AddNumber(totalIGGold);
                    _currentRunTimeMana.AddNumber(totalIGTimeMana);
                }
                // The title shows the raw away time capped at four hours, not the effective
                // fighting time.
                TextScript.ShowIdleText("~Idle Time: " + IdleNumber.FormatTimeB(Math.Min(time, maxIdleSeconds())) + titleString + "~", bodyString, totalIGGold, totalIGTimeMana, inBattle);

                Destroy(enemy1Obj);
                Destroy(enemy2Obj);
                new SaveData().Save();
            }
        } else {
            // With no synced clock, device time becomes the scene load time and no rewards are
            // given.
            dateTimeAtSceneLoad = DateTime.Now;
        }

        // These clamps run whether or not the clock was synced: hero recovery is capped at 30
        // minutes, shop refreshes at one hour and recruitment refreshes at 30 minutes.
        foreach (var hero in AllHeroesList()) {
            if (hero.secondsToRecover > 30 * 60) {
                hero.secondsToRecover = 30 * 60;
            }
        }
        if (ShopScript.secondsToWeaponShopUpdate > 3600) {
            ShopScript.secondsToWeaponShopUpdate = 3600;
        }
        if (ShopScript.secondsToArmorShopUpdate > 3600) {
            ShopScript.secondsToArmorShopUpdate = 3600;
        }
        if (ShopScript.secondsToPotionShopUpdate > 3600) {
            ShopScript.secondsToPotionShopUpdate = 3600;
        }
        if (ShopScript.secondsToAccessoryShopUpdate > 3600) {
            ShopScript.secondsToAccessoryShopUpdate = 3600;
        }
        if (RecruitmentBuildingScript.secondsToNewTavernHeroes > 30 * 60) {
            RecruitmentBuildingScript.secondsToNewTavernHeroes = 30 * 60;
        }
        if (RecruitmentBuildingScript.secondsToNewForestHeroes > 30 * 60) {
            RecruitmentBuildingScript.secondsToNewForestHeroes = 30 * 60;
        }
        if (RecruitmentBuildingScript.secondsToNewGraveyardHeroes > 30 * 60) {
            RecruitmentBuildingScript.secondsToNewGraveyardHeroes = 30 * 60;
        }
        if (RecruitmentBuildingScript.secondsToNewFactoryHeroes > 30 * 60) {
            RecruitmentBuildingScript.secondsToNewFactoryHeroes = 30 * 60;
        }
        if (RecruitmentBuildingScript.secondsToNewNestHeroes > 30 * 60) {
            RecruitmentBuildingScript.secondsToNewNestHeroes = 30 * 60;
        }
        if (RecruitmentBuildingScript.secondsToNewMagicHeroes > 30 * 60) {
            RecruitmentBuildingScript.secondsToNewMagicHeroes = 30 * 60;
        }
    }

    public static IdleNumber TapDamage() {
        return _tapDamage;
    }

    public static IdleNumber DPS() {
        return _dps;
    }

    //Player Resources 
    public static IdleNumber _tapDamage = null;
    public static IdleNumber _dps = null;
    public static IdleNumber _gold = null;
    public static IdleNumber _gems = null;


    /// <summary>
    /// Run totals start as null. Start creates fresh ones when the battle is not restored from a
    /// save.
    /// </summary>
    public static IdleNumber _currentRunGold = null;
    public static IdleNumber _currentRunGems = null;

    public static IdleNumber _timeMana = null;
    public static IdleNumber _timeManaWaiting = null;
    public static IdleNumber _currentRunTimeMana = null;


    public static IdleNumber _currentRunAscensionTokens = null;

    public static IdleNumber _currentRunSeasonal = null;

    public static IdleNumber seasonalCurrency = null;
    public static double _ascensionTokens = 0;
    public static double _ascensionTokensPending = 0;

    public static double currentRunWizardPowerXP = 0;

    /// <summary>
    /// Chest lists for the current run. SetResourceText shows their counts, and ProcessAwayTime
    /// adds to them during battle.
    /// </summary>
    public static List<Item> currentRunCommon = null;
    public static List<Item> currentRunRare = null;
    public static List<Item> CurrentRunLegendary = null;
    public static List<Item> CurrentRunEpic = null;

    /// <summary>
    /// Position in the run: a level number and a stage within it. A stage that is a multiple of
    /// Level.sublevelsPerLevel spawns a boss instead of a random group.
    /// </summary>
    public static int currentLevel = 1;
    public static int currentSublevel = 1;

    private static GameObject LevelTransitionObject = null;
    /// <summary>
    /// Loaded on demand by ProcessAwayTime and SetNewEnemy.
    /// </summary>
    public static GameObject enemyPrefabObject = null;

    public static DateTime dateTimeAtSceneLoad;

    public static List<int> unlockedHeroClasses = new List<int>();
    public static List<int> unlockedHeroLevels = new List<int>();

    /// <summary>
    /// Shared random source for every roll in this class, and for any other code that reads
    /// PrimaryData.Rand.
    /// </summary>
    public static System.Random Rand = new System.Random();
    /// <summary>
    /// Set by SetNewEnemy and cleared by AddDWPrefab, so at most one DW prefab appears per enemy
    /// group.
    /// </summary>
    static bool newEnemy = false;

    /// <summary>
    /// The action button handlers forward to whichever hero Battle currently marks as active.
    /// </summary>
    public void ClickAttack() {
        Battle.CurrentHero.ClickAttack();
    }

    public void ClickDefend() {
        Battle.CurrentHero.ClickDefend();
    }

    public void ClickSkill() {
        Battle.CurrentHero.ClickSkill();
    }

    public void ClickItems() {
        Battle.CurrentHero.ClickItem();
    }

    public void ClickGemSkill() {
        Battle.CurrentHero.ClickGemSkill();
    }

    // more static variables///////////////////////////
    public static double idleGP = 0;
    /// <summary>
    /// Set to zero when idle time is applied in town.
    /// </summary>
    public static double idleTM = 0;
    public static double totalIdleSeconds = 0;

    /// <summary>
    /// Run statistics shown in the data-mode window. The per-second rates divide by totalRunTime.
    /// </summary>
    public static double RunEnemiesKilled = 0;
    public static double RunXPGained = 0;
    /// <summary>
    /// Each SetNewEnemy call adds one, so the group that Start sets up brings this from -1 to 0
    /// before any stage is won.
    /// </summary>
    public static double RunStagesCompleted = -1;
    /// <summary>
    /// Starts at 1 so that the first UpdateDataMode call refreshes the window at once.
    /// </summary>
    public static double secondsSinceUpdate = 1;
    public static double RunGPGained = 0;
    public static double RunTMGained = 0;
    public static double totalRunTime = 0;

    public static float secondsInRun = 0;

    /// <summary>
    /// Remaining seconds of the ad boost, gem boost and mega boost. UpdateBoost counts each one
    /// down, and BaseBoost checks whether each is still above zero.
    /// </summary>
    public static float boostSecondsLeft = 0;
    public static float gemBoostSecondsLeft = 0;
    public static float megaBoostSecondsLeft = 0;
    public static List<int> SpaceSerpentsBeaten;

    public static int StatueLevelXP = 0;
    public static int StatueLevelGold = 0;
    public static int StatueLevelDefense = 0;
    public static int StatueLevelStartingGold = 0;
    public static int StatueLevelStrength = 0;
    public static int StatueLevelAgility = 0;
    public static int StatueLevelVitality = 0;
    public static int StatueLevelIntelligence = 0;
    public static int StatueLevelSpirit = 0;
    public static int StatueLevelCharm = 0;
    public static int StatueLevelLuck = 0;
    public static int StatueLevelGPM = 0;
    public static int StatueLevelConstruction = 0;
    public static int StatueLevelSkip = 0;
    public static int StatueLevelTimelinePicker = 0;
    public static int StatueLevelTreasureFind = 0;
    public static int StatueLevelHeroKeeper = 0;

    /// <summary>
    /// On suspend, the pause moment is recorded as dateTimeAtSceneLoad plus the time played since
    /// then. On resume with a synced clock, the gap is processed as in-battle away time and the
    /// counter restarts. If the clock cannot be set, the time sync prompt is shown instead.
    /// </summary>
    private void OnApplicationPause(bool pause) {
        if (pause) {
            if (IdleTime.TimeSet()) {
                Debug.Log(dateTimeAtSceneLoad);
                TownScript.pauseTime = dateTimeAtSceneLoad.AddSeconds(secondsSinceStarted);
                Debug.Log("SUSPENDED");
            }

        } else {
            if (IdleTime.TimeSet()) {
                if (IdleTime.SetTime()) {
                    dateTimeAtSceneLoad = IdleTime.GetTime();
                    ProcessAwayTime(true, TownScript.pauseTime, this.gameObject);
                    secondsSinceStarted = 0;
                    Debug.Log("ACTIVATED");
                } else {
                    TextScript.ShowTimeSyncPrefab(TownScript.pauseTime, true, true, this.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Makes this component available to static callers through instance.
    /// </summary>
    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Gold factor: 1 plus the tier value of every Tablet of Luster in the inventory, doubled by
    /// the golden timeline and multiplied by zero under the diamond timeline, then multiplied by
    /// 1.5. Two tablets at 0.25 give 1.5 x 1.5 = 2.25, or 4.5 under golden.
    /// </summary>
    public static float GoldMultiplier() {
        float multiplier = 1f;
        for (int x = 0; x < InventoryScript.inventory.Count; x++) {
            if (InventoryScript.inventory[x]._name == "Tablet of Luster") {
                multiplier += (float)InventoryScript.inventory[x].tabletTierValue();
            }
        }
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_GOLDEN)) {
            multiplier *= 2;
        }
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_DIAMOND)) {
            multiplier *= 0;
        }
        return 1.5f * multiplier;
    }

    /// <summary>
    /// Replaces the tavern pool with one new class-0 hero. The local hero1 is separate from the
    /// static party slot, which is left as it was.
    /// </summary>
    public static void InitSampleHeroes() {
        HeroData hero1 = new HeroData();
        hero1.SetClass(0, false);
        hero1.Refresh();
        RecruitmentBuildingScript.TavernHeroes = new List<HeroData>() { hero1 }; 
    }

    /// <summary>
    /// Does nothing while another object click is in progress. Otherwise it claims the click flag
    /// and opens the settings prefab under the Canvas in its battle layout.
    /// </summary>
    public void ClickSettings() {
        if (TownScript.objectClicked) {
            return;
        }
        SoundEffectScript.PlayOpen();
        if (!TownScript.objectClicked) {
            TownScript.objectClicked = true;
        }
        GameObject temp = (GameObject)Instantiate(Resources.Load("SettingsPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
        temp.transform.GetComponent<Settings>().SetForBattle();
    }

    /// <summary>
    /// Spawns one Characters/Hero1 object for each filled slot and places it under the matching
    /// HeroPanel. Start later finds these clones by the name Hero1 when a saved battle is restored.
    /// </summary>
    public static void InitHeros() {
        if (hero1 != null) {
            GameObject hero1Obj = (GameObject)Instantiate(Resources.Load("Characters/Hero1"));
            hero1Obj.transform.GetComponent<HeroScript>().init(hero1);
            hero1Obj.transform.SetParent(GameObject.Find("Canvas").transform.Find("HeroPanel1").transform, false);
        }
        if (hero2 != null) {
            GameObject hero2Obj = (GameObject)Instantiate(Resources.Load("Characters/Hero1"));
            HeroScript hero = hero2Obj.transform.GetComponent<HeroScript>();
            hero.init(hero2);
            hero2Obj.transform.SetParent(GameObject.Find("Canvas").transform.Find("HeroPanel2").transform, false);
        }
        if (hero3 != null) {
            GameObject hero3Obj = (GameObject)Instantiate(Resources.Load("Characters/Hero1"));
            hero3Obj.transform.GetComponent<HeroScript>().init(hero3);
            hero3Obj.transform.SetParent(GameObject.Find("Canvas").transform.Find("HeroPanel3").transform, false);
        }
        if (hero4 != null) {
            GameObject hero4Obj = (GameObject)Instantiate(Resources.Load("Characters/Hero1"));
            hero4Obj.transform.GetComponent<HeroScript>().init(hero4);
            hero4Obj.transform.SetParent(GameObject.Find("Canvas").transform.Find("HeroPanel4").transform, false);
        }
    }

    /// <summary>
    /// Sets up the next fight: it ends living heroes' turns, counts the stage and spawns either a
    /// boss or a random group. It then carries active wizard powers over to the new enemies and
    /// starts Battle with the filled party slots.
    /// </summary>
    private static void SetNewEnemy() {
        if (Battle.heroes != null) {
            foreach (HeroScript hero in Battle.heroes) {
                if (hero != null && hero.heroData.IsAlive()) {
                    hero.transform.GetComponent<Animator>().SetTrigger("EndTurn");
                }
            }
        }

        terrainAdvantage = false;
        RunStagesCompleted += 1;
        newEnemy = true;
        // A boss appears on every stage that is a multiple of Level.sublevelsPerLevel, and
        // Battle.enemies is replaced with just that boss.
        if (currentSublevel % Level.sublevelsPerLevel == 0) {
            Battle.enemies = new List<EnemyScript>();
            if (enemyPrefabObject == null) {
                enemyPrefabObject = (GameObject)Resources.Load("EnemySprites/EnemyPrefabBasic");
            }

            GameObject enemyObj = Instantiate(enemyPrefabObject, new Vector2(), Quaternion.Euler(0, 0, 0));

            // Levels that are multiples of Level.totalLevels get the major boss, with a music
            // change; other levels get a mini boss. The boss level is (currentLevel +
            // LevelAddition) x ButterflyEffectValue, truncated, so 5 + 2 at 1.5 gives 10.
            if (currentLevel % Level.totalLevels != 0) {
                EnemyData.SetMiniBoss(enemyObj.transform.GetComponent<EnemyScript>(), Level.level, (int)((currentLevel + Level.LevelAddition()) * ButterflyEffectValue), currentSublevel);
            } else {
                SoundEffectScript.PlayMusic("Song2");
                EnemyData.SetMajorBoss(enemyObj.transform.GetComponent<EnemyScript>(), Level.level, (int)((currentLevel + Level.LevelAddition()) * ButterflyEffectValue), currentSublevel);
                // With BossPause on, auto-battle is switched off for major bosses by toggling it
                // through the Canvas' PrimaryData.
                if (AUTO_ON && Settings.BossPause) {
                    GameObject.Find("Canvas").transform.GetComponent<PrimaryData>().AutoButtonClick();
                }
            }

            Battle.enemies.Add(enemyObj.transform.GetComponent<EnemyScript>());
            enemyObj.transform.SetParent(GameObject.Find("EnemyPanel").transform, false);
        } else {
            // Regular stages spawn a random group, and both DW values are set to 30 times the
            // first enemy's gold.
            EnemyData.SetRandomEnemyGroup(Level.level, currentLevel + Level.LevelAddition(), currentSublevel);
            DWGold = Battle.enemies.First<EnemyScript>().gold.toDouble() * 30;
            DWTimeMana = Battle.enemies.First<EnemyScript>().gold.toDouble() * 30;
            // Saves automatically at the first stage of every level from level 3 on.
            if (currentLevel > 2 && currentSublevel == 1) {
                SaveData save = new SaveData();
                save.Save();
            }
        }

        List<HeroScript> partyScripts = new List<HeroScript>();

        foreach (HeroData heroData in HeroList()) {
            partyScripts.Add(heroData.heroScript);
        }
        // Powers that are still running carry over to the new group: powerType 4 calls
        // ProcessPoison, and powerType 2 marks every new enemy as sapped at SapPercent.
        foreach (WizardPower w in WizardPower.EquippedPowers()) {
            if (w.powerType == 4 && w.secondsActiveRemaining > 0) {
                w.ProcessPoison();
            } else if (w.powerType == 2 && w.secondsActiveRemaining > 0) { // Spell Sap
                foreach (var enemy in Battle.enemies) {
                    GraphicFunctions.ShowDamageAnimation4(enemy.transform, new UnityEngine.Color(0 / 256.0F, 128 / 256.0F, 256 / 256.0F), new Vector2(330, 330));
                    enemy.SapPercent = SapPercent;
                    TextScript.ShowExclamText("Sapped!", UnityEngine.Color.blue, enemy.gameObject.transform, null, enemy);
                }
            }
        }

        // With no party, state 7 is set instead of starting a fight. Otherwise Battle.init runs
        // and the current speed is reapplied to every animator.
        if (partyScripts.Count < 1) {
            Battle.CurrentState = 7;
        } else {
            Battle.init(Battle.enemies, partyScripts);
            SetSpeedMultiplier(SpeedMultiplier);
        }
    }

    /// <summary>
    /// Refreshes the level banner: the area name, neighbouring level tiles, the stage counter or
    /// BOSS, and arrow brightness. Tiles and arrows are dimmed to a third when there is no level
    /// further in that direction. It reads Battle.enemies, so it must run after SetNewEnemy.
    /// </summary>
    private static void SetLevelText() {
        GameObject.Find("ImageLevelPanel").transform.Find("TextLocationName").transform.GetComponent<TextMeshProUGUI>().text = (Level.LevelName());

        if (currentLevel > 1) {
            GameObject.Find("ImageLastLevel").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("ImageLastLevel").transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = (currentLevel - 1).ToString();
        } else {
            GameObject.Find("ImageLastLevel").transform.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            GameObject.Find("ImageLastLevel").transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = (string.Empty);
        }
        if (currentLevel < Level.currentHighest) {
            if (GameObject.Find("ImageNextLevel") != null)
                GameObject.Find("ImageNextLevel").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        } else {
            if (GameObject.Find("ImageNextLevel") != null)
                GameObject.Find("ImageNextLevel").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, .33f);
        }

        if (Battle.enemies.Count > 0 && Battle.enemies[0].isMajorBoss) {
            GameObject.Find("ImageLevelPanel").transform.Find("TextLocationNumber").transform.GetComponent<TextMeshProUGUI>().text = ("BOSS");
        } else if (Battle.enemies.Count > 0 && Battle.enemies[0].isMiniBoss) {
            GameObject.Find("ImageLevelPanel").transform.Find("TextLocationNumber").transform.GetComponent<TextMeshProUGUI>().text = ("BOSS");
        } else {
            GameObject.Find("ImageLevelPanel").transform.Find("TextLocationNumber").transform.GetComponent<TextMeshProUGUI>().text = (currentSublevel + "/" + Level.sublevelsPerLevel);
        }

        if (GameObject.Find("ImageNextLevel") != null) {
            GameObject.Find("ImageNextLevel").transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = (currentLevel + 1).ToString();
        }

        if (currentLevel >= Level.currentHighest) {
            GameObject.Find("ImageLevelPanel").transform.Find("ButtonRight").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, .33f);
        } else {
            GameObject.Find("ImageLevelPanel").transform.Find("ButtonRight").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }

        if (currentLevel <= 1) {
            GameObject.Find("ImageLevelPanel").transform.Find("ButtonLeft").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, .33f);
        } else {
            GameObject.Find("ImageLevelPanel").transform.Find("ButtonLeft").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }


        // The arrows stay hidden for 8 seconds after a level change; once that time has passed
        // they are shown again here.
        if (secondsSinceArrow >= 8) {
            GameObject.Find("ImageLevelPanel").transform.Find("ButtonLeft").gameObject.SetActive(true);
            GameObject.Find("ImageLevelPanel").transform.Find("ButtonRight").gameObject.SetActive(true);
        }

        // On the last level of an area, the next-level tile is hidden.
        if (currentLevel % Level.totalLevels == 0) {
            if (GameObject.Find("ImageNextLevel") != null)
                GameObject.Find("ImageNextLevel").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the end-of-run panel. When the area is completed rather than lost, every hero is
    /// marked dead and plays its death animation so the battle stops.
    /// </summary>
    public static void ShowRunEnd(bool allDead) {
        GameObject temp = (GameObject)Instantiate(Resources.Load("CompleteRunPrefab"));
        temp.transform.GetComponent<CompleteRunScript>().SetNextAreaButton(Level.level, allDead);
        if (!allDead) {
            temp.transform.Find("TextResult").transform.GetComponent<Text>().text = "Area completed!!";
            foreach (HeroScript hero in Battle.heroes) {
                hero.hasDied = true;
                hero.transform.gameObject.transform.GetComponent<Animator>().SetTrigger("Death");

            }
        } else {
            temp.transform.Find("TextResult").transform.GetComponent<Text>().text = "(All Heroes Defeated @ Lv. " + currentLevel + "." + currentSublevel + ")";
        }
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// Both helpers add to the run total and then refresh the left panel labels.
    /// </summary>
    public static void AddBattleGold(IdleNumber amount) {
        _currentRunGold.AddNumber(amount);
        SetResourceText();
    }

    public static void AddBattleGems(IdleNumber amount) {
        _currentRunGems.AddNumber(amount);
        SetResourceText();
    }

    /// <summary>
    /// Looks up each left panel label once and caches it. It writes the run totals, then blanks
    /// every label whose total is below 1.
    /// </summary>
    public static void SetResourceText() {
        if (GoldText == null) {
            GoldText = GameObject.Find("LeftPanel").transform.Find("GoldImage").transform.Find("Text").transform.GetComponent<Text>();
        }
        if (GemText == null) {
            GemText = GameObject.Find("LeftPanel").transform.Find("GemImage").transform.Find("Text").transform.GetComponent<Text>();
        }
        if (SeasonalText == null) {
            SeasonalText = GameObject.Find("LeftPanel").transform.Find("SeasonalImage").transform.Find("Text").transform.GetComponent<Text>();
        }
        if (CommonText == null) {
            CommonText = GameObject.Find("LeftPanel").transform.Find("CommonChestImage").transform.Find("Text").transform.GetComponent<Text>();
        }
        if (RareText == null) {
            RareText = GameObject.Find("LeftPanel").transform.Find("RareChestImage").transform.Find("Text").transform.GetComponent<Text>();
        }
        if (LegendaryText == null) {
            LegendaryText = GameObject.Find("LeftPanel").transform.Find("LegendaryChestImage").transform.Find("Text").transform.GetComponent<Text>();
        }
        if (EpicText == null) {
            EpicText = GameObject.Find("LeftPanel").transform.Find("EpicChestImage").transform.Find("Text").transform.GetComponent<Text>();
        }
        GoldText.text = (_currentRunGold.StringVersionC());
        // The gem label shows the run's time mana.
        GemText.text = (_currentRunTimeMana.StringVersionC());
        CommonText.text = (currentRunCommon.Count.ToString());
        RareText.text = (currentRunRare.Count.ToString());
        LegendaryText.text = (CurrentRunLegendary.Count.ToString());
        EpicText.text = (CurrentRunEpic.Count.ToString());
        if (_currentRunSeasonal != null) {
            SeasonalText.text = _currentRunSeasonal.StringVersionC();
        }

        // The first time a total reaches 1, its icon is made opaque, and some icons also start
        // their Animator. The set flag prevents repeats until Start clears it for the next run.
        if (!_currentRunGold.IsGreaterThanOrEqualTo(1)) {
            GoldText.text = string.Empty;
        } else if (!goldSet) {
            GameObject.Find("LeftPanel").transform.Find("GoldImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("LeftPanel").transform.Find("GoldImage").transform.GetComponent<Animator>().enabled = true;
            goldSet = true;
        }

        if (_currentRunSeasonal != null) {
            if (!_currentRunSeasonal.IsGreaterThanOrEqualTo(1)) {
                SeasonalText.text = string.Empty;
            } else if (!seasonalSet) {
                GameObject.Find("LeftPanel").transform.Find("SeasonalImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER)) {
                    GameObject.Find("LeftPanel").transform.Find("SeasonalImage").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Present");
                }
                seasonalSet = true;
            }
        }
        if (!_currentRunTimeMana.IsGreaterThanOrEqualTo(1)) {
            GemText.text = string.Empty;
        } else if (!tmSet) {
            GameObject.Find("LeftPanel").transform.Find("GemImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            tmSet = true;
        }
        if (currentRunCommon.Count <= 0) {
            CommonText.text = string.Empty;
        } else if (!commonSet) {
            GameObject.Find("LeftPanel").transform.Find("CommonChestImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            commonSet = true;
        }
        if (currentRunRare.Count <= 0) {
            RareText.text = string.Empty;
        } else if (!rareSet) {
            GameObject.Find("LeftPanel").transform.Find("RareChestImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            rareSet = true;
        }
        if (CurrentRunLegendary.Count <= 0) {
            LegendaryText.text = string.Empty;
        } else if (!legSet) {
            GameObject.Find("LeftPanel").transform.Find("LegendaryChestImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("LeftPanel").transform.Find("LegendaryChestImage").transform.GetComponent<Animator>().enabled = true;
            legSet = true;
        }
        if (CurrentRunEpic.Count <= 0) {
            EpicText.text = string.Empty;
        } else if (!epicSet) {
            GameObject.Find("LeftPanel").transform.Find("EpicChestImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("LeftPanel").transform.Find("EpicChestImage").transform.GetComponent<Animator>().enabled = true;
            epicSet = true;
        }
    }

    /// <summary>
    /// Per-run flags for SetResourceText, so each icon is lit only once; Start clears them.
    /// </summary>
    static bool goldSet = false;
    static bool tmSet = false;
    static bool commonSet = false;
    static bool rareSet = false;
    static bool legSet = false;
    static Text GoldText;
    static Text GemText;
    static Text TimeManaText;
    static Text CommonText;
    static Text LegendaryText;
    static Text RareText;
    static bool seasonalSet = false;
    static Text SeasonalText;
    static Text EpicText;
    static bool epicSet = false;

    /// <summary>
    /// Adds one DW prefab when a new enemy group has appeared since the last one. It then clears
    /// the flag, waits a random 60 to 120 seconds before the next one, and restarts the shared
    /// timer.
    /// </summary>
    public void AddDWPrefab() {
        if (!newEnemy) {
            return;
        }
        newEnemy = false;
        GameObject dwObj = (GameObject)Instantiate(Resources.Load("DWPrefab"));
        dwObj.transform.SetParent(transform, false);
        secondsToNextDW = 60 + (float)(Rand.NextDouble() * 60);
        DWPrefabScript.SecondsSinceDW = 0;
    }

    /// <summary>
    /// Only starts when no mega boost is running: 600 seconds, or 2700 if sustained. It recomputes
    /// speed, shows the countdown and returns true. If a mega boost is already running it returns
    /// false and changes nothing.
    /// </summary>
    public bool StartMegaBoost(bool sustained) {
        if (megaBoostSecondsLeft <= 0) {
            if (!sustained) {
                megaBoostSecondsLeft = 10 * 60;
            } else {
                megaBoostSecondsLeft = 45 * 60;
            }
            SetBoost();
            if (megaBoostText == null) {
                megaBoostText = transform.Find("TextMegaBoost").transform.GetComponent<Text>();
            }
            megaBoostText.gameObject.SetActive(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Speed before the ad boost and wheel are applied: 1, plus 1 at Christmas, plus 1 with the
    /// permanent boost, plus BoostBonus while the ad, permanent or gem boost is active, plus 1 for
    /// the gem boost and 5 for the mega boost. The stagnation timeline returns a flat 0.5.
    /// </summary>
    public float BaseBoost() {
        if (BOOST_MODE) {
            return 1000;
        }

        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION)) {
            return .5f;
        }

        float baseBoost = 1;
        if (IdleTime.IsChristmas()) {
            baseBoost += 1;
        }
        if (Settings.PermBoostOn) {
            baseBoost += 1;
        }
        if (boostSecondsLeft > 0 || Settings.PermBoostOn || gemBoostSecondsLeft > 0) {
            baseBoost += Settings.BoostBonus();
        }
        if (gemBoostSecondsLeft > 0) {
            baseBoost += 1;
        }

        if (megaBoostSecondsLeft > 0) {
            baseBoost += 5;
        }

        return baseBoost;
    }

    /// <summary>
    /// Adds 10 minutes of ad boost. Above 20 minutes the button is made invisible; otherwise the ad
    /// offer is withdrawn until UpdateBoost offers it again. For example, 15 minutes left becomes
    /// 25 and the button hides.
    /// </summary>
    public void StartBoost() {
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION)) {
            return;
        }
        
        boostSecondsLeft += 10 * 60;
        if (boostTimeText == null) {
            boostTimeText = transform.gameObject.transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text (1)").transform.GetComponent<Text>();
        }
        if (boostSecondsLeft > 20 * 60) {
            transform.Find("RightPanel").transform.Find("BoostButton").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        } else {
            boostAdReady = false;
        }
        transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text").transform.GetComponent<Text>().text = "Boost Active!";
        SetBoost();
    }

    /// <summary>
    /// Rebuilds speed from BaseBoost: x1.5 during the ad boost, then x(1 + WheelBoost x Time
    /// Spinner factor), a floor of 1.25, then the wizard power 12 bonus, then the 20 cap. Base 2
    /// with the ad boost gives 3; a wheel at 1.0 with one Time Spinner hero gives x2.2, so 6.6.
    /// </summary>
    public void SetBoost() {
        SpeedMultiplier = BaseBoost();

        if (BOOST_MODE) {
            return;
        }

        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION)) {
            return;
        }

        if (boostSecondsLeft > 0) {
            SpeedMultiplier *= 1.5f;
        }

        // The Time Spinner factor is 1 plus 0.2 for each living party hero with that passive.
        float TimeSpinnerModifier = 1f;
        foreach (HeroData hero in HeroList()) {
            if (hero.IsAlive() && hero.HasPassive("Time Spinner")) {
                TimeSpinnerModifier += 0.20f;
            }
        }

        if (WheelBoost >= .1) {
            SpeedMultiplier *= 1 + WheelBoost * TimeSpinnerModifier;
        }

        // The 1.25 floor is applied before the wizard power bonus, so that power always builds on
        // at least 1.25.
        if (SpeedMultiplier < 1.25) {
            SpeedMultiplier = 1.25f;
        }

        if (WizardPower.PowerIsActive(12)) {
            SpeedMultiplier *= (float)(1 + WizardPower.PowerPercent(12));
        }

        // Speed above 20 is converted into a resource bonus: a raw 36 becomes speed 20 with
        // resources x2.6.
        if (SpeedMultiplier > 20) {
            ResourceMultiplier = 1 + (SpeedMultiplier - 20) / 10;
            SpeedMultiplier = 20;
        } else {
            ResourceMultiplier = 1;
        }
    }

    /// <summary>
    /// Called each frame outside states 7 and 8 with the frame time. It decays the wheel, counts
    /// down the mega, gem and ad boosts while updating their texts, offers the ad again when one is
    /// ready, and refreshes the total and resource labels.
    /// </summary>
    public void UpdateBoost(float time) {
        if (WheelBoost > 0) {
            secondsAtCurrentWheelBoost += time;
            // A full wheel holds for ten decay intervals before its first step; below the cap it
            // loses 0.1 per interval.
            if (WheelBoost >= maxWheelBoost()) {
                if (secondsAtCurrentWheelBoost > secondsPerWheelBoostIncrement() * 10) {
                    WheelBoost -= .1f;
                    if (WheelBoost < 0) {
                        WheelBoost = 0;
                    }
                    secondsAtCurrentWheelBoost = 0;
                    SetBoost();
                    UpdateBoostWheel();
                }
            } else if (secondsAtCurrentWheelBoost > secondsPerWheelBoostIncrement()) {
                WheelBoost -= .1f;
                if (WheelBoost < 0) {
                    WheelBoost = 0;
                }
                secondsAtCurrentWheelBoost = 0;
                SetBoost();
                UpdateBoostWheel();
            }
        }
        // When the mega boost runs out, its label is hidden and SetBoost drops the +5.
        if (megaBoostSecondsLeft > 0) {
            megaBoostSecondsLeft -= time;
            if (megaBoostText == null) {
                megaBoostText = transform.Find("TextMegaBoost").transform.GetComponent<Text>();
            }
            if (megaBoostSecondsLeft > 0) {
                megaBoostText.text = "Mega-Boost: " + IdleNumber.FormatTime(megaBoostSecondsLeft);
            } else {
                megaBoostText.gameObject.SetActive(false);
                SetBoost();
            }
        }
        // Gem boost tiers: 1 up to 30 minutes, 2 above 30 and 3 above 60. The icon is reloaded
        // only when a tier boundary is crossed, while the time text updates every frame.
        if (gemBoostSecondsLeft > 0) {
            int tierBefore = 1;
            if (gemBoostSecondsLeft > 30 * 60) {
                tierBefore = 2;
            }
            if (gemBoostSecondsLeft > 60 * 60) {
                tierBefore = 3;
            }
            gemBoostSecondsLeft -= time;
            int tierAfter = 1;
            if (gemBoostSecondsLeft > 30 * 60) {
                tierAfter = 2;
            }
            if (gemBoostSecondsLeft > 60 * 60) {
                tierAfter = 3;
            }
            if (tierBefore != tierAfter) {
                SetBoostGems();
            }
            SetGemBoostTime();
        }

        if (boostSecondsLeft > 0) {
            if (boostTimeText == null) {
                boostTimeText = transform.gameObject.transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text (1)").transform.GetComponent<Text>();
            }
            // Dropping below 20 minutes of ad boost withdraws the ad offer so that the next check
            // can show the button again.
            if (boostSecondsLeft >= 20 * 60 && (boostSecondsLeft - time) < 20 * 60) {
                boostAdReady = false;
            }
            boostSecondsLeft -= time;
            boostTimeText.text = IdleNumber.FormatTimeB(boostSecondsLeft);
            // When the ad boost runs out, speed is set straight to BaseBoost and the button shows
            // Boost and Ready.
            if (boostSecondsLeft <= 0) {
                SpeedMultiplier = BaseBoost();
                transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text").transform.GetComponent<Text>().text = "Boost";
                transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text (1)").transform.GetComponent<Text>().text = "Ready";
            }
        }

        // The ad button becomes visible again once an ad is ready and less than 20 minutes of
        // boost remain.
        if (!boostAdReady && AdScript.AdReady() && boostSecondsLeft < (20 * 60)) {
            boostAdReady = true;
            transform.Find("RightPanel").transform.Find("BoostButton").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            if (boostSecondsLeft <= 0) {
                transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text").transform.GetComponent<Text>().text = "Boost";
                transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text (1)").transform.GetComponent<Text>().text = "Ready";
            }
        }

        // The total label shows speed minus 1, for example 6.6 shows as +5.60x, and MAX at the 20
        // cap. It stays empty at 1.25 or below.
        if (SpeedMultiplier > 1.25) {
            if (SpeedMultiplier >= 20) {
                totalBoostText.text = "(Total: MAX)";
            } else {
                totalBoostText.text = "(Total: +" + (SpeedMultiplier - 1).ToString("0.00") + "x)";
            }

            if (SpeedMultiplier >= 3 && DataModeButton == null) {
                DataModeButton = transform.Find("RightPanel/DataModeButton").transform.GetComponent<Button>();
            }
        } else {
            totalBoostText.text = string.Empty;
        }
        if (ResourceMultiplier > 1.001) {
            resourceBoostText.text = "(Resources: +" + (ResourceMultiplier - 1).ToString("0.00") + "x)";
        } else {
            resourceBoostText.text = string.Empty;
        }
    }

    private GameObject leftButton;
    private GameObject rightButton;
    private Text boostTimeText;
    private Text gemBoostTimeText;
    private Text totalBoostText;
    private Image gemBoostImage;
    /// <summary>
    /// Whether the ad boost button is currently offered. UpdateBoost and StartBoost clear it around
    /// the 20-minute mark, and UpdateBoost sets it again once an ad is ready.
    /// </summary>
    private bool boostAdReady;
    /// <summary>
    /// True between the first and second Escape taps; Update clears it after 3 seconds.
    /// </summary>
    private bool escaping;
    public static bool GoldPotion = false;
    public static bool XPPotion = false;
    /// <summary>
    /// Auto-battle switch. Start sets it to false and then may turn it on through AutoButtonClick.
    /// </summary>
    public static bool AUTO_ON = false;

    /// <summary>
    /// True when more than 1800 seconds of gem boost remain.
    /// </summary>
    public static bool Over1HourOfGemBoost() {
        return gemBoostSecondsLeft > 30 * 60;
    }

    /// <summary>
    /// Ignores slots that have no equipped power, so slot 2 does nothing with only two powers.
    /// </summary>
    public void ClickWizardPower(int slot) {
        if (WizardPower.EquippedPowers().Count < slot + 1) {
            return;
        }
        WizardPowerIndex = slot;
        WizardPower.EquippedPowers()[slot].Click(this);
    }

    /// <summary>
    /// Links each equipped power to its WizardPowerButton by position and gives the button the
    /// power's image, half transparent while the power is cooling down. Buttons 2 and 3 are cleared
    /// first so that unused slots stay invisible, and button 1 too when no power is equipped.
    /// </summary>
    public void SetWizardPower() {
        //Hide them all as active (for an invalid slot)
        transform.Find("WizardPowerButton2").GetComponent<Image>().color = UnityEngine.Color.clear;
        transform.Find("WizardPowerButton3").GetComponent<Image>().color = UnityEngine.Color.clear;

        if (WizardPower.EquippedPowers().Count < 1) {
            transform.Find("WizardPowerButton1").GetComponent<Image>().color = UnityEngine.Color.clear;
            return;
        }

        for (int x = 0; x < WizardPower.EquippedPowers().Count; x++) {
            // Assign the buttons to the appropriate GameObjects
            WizardPower.EquippedPowers()[x].GameButton = transform.Find("WizardPowerButton" + (x + 1)).GetComponent<Button>();
            WizardPower.EquippedPowers()[x].GameButtonText = transform.Find("WizardPowerButton" + (x + 1) + "/Text").GetComponent<Text>();

            //Set the transform's sprite
            transform.Find("WizardPowerButton" + (x + 1)).GetComponent<Image>().sprite = WizardPower.EquippedPowers()[x].image;
            if (WizardPower.EquippedPowers()[x].SecondsUntilReady > 0) {
                transform.Find("WizardPowerButton" + (x + 1)).GetComponent<Image>().color = new UnityEngine.Color(1, 1, 1, 0.5f);
            } else {
                transform.Find("WizardPowerButton" + (x + 1)).GetComponent<Image>().color = UnityEngine.Color.white;
            }
        }
    }

    /// <summary>
    /// Refreshes the data-mode window at most once per second. Subtracting 1 instead of setting the
    /// counter to zero keeps the leftover time, so the refreshes do not drift.
    /// </summary>
    void UpdateDataMode() {
        secondsSinceUpdate += Time.deltaTime;
        if (secondsSinceUpdate < 1) {
            return;
        }
        secondsSinceUpdate -= 1;

        if (BoostWindowText == null) {
            BoostWindowText = transform.Find("BoostWindow").transform.Find("Text").transform.GetComponent<Text>();
        }

        string textToShow = "Active Run Time: " +  IdleNumber.FormatTime(totalRunTime) +
            "\nStages Beaten: " + new IdleNumber(RunStagesCompleted).StringVersionC() +
            "\nEnemies Defeated: " + new IdleNumber(RunEnemiesKilled).StringVersionC() +
            "\n\nXP Earned: " + new IdleNumber(RunXPGained).StringVersionC() + " (" + new IdleNumber(RunXPGained / totalRunTime).StringVersionC() + "/s)" +
            "\nGP Earned: " + new IdleNumber(RunGPGained).StringVersionC() + " (" + new IdleNumber(RunGPGained / totalRunTime).StringVersionC() + "/s)" +
            "\nTM Earned: " + new IdleNumber(RunTMGained).StringVersionC() + " (" + new IdleNumber(RunTMGained / totalRunTime).StringVersionC() + "/s)";

        BoostWindowText.text = textToShow;

    }

    Text BoostWindowText;

    private float secondsSinceEscape;

    /// <summary>
    /// Sets up the battle scene. It resets the per-run flags and spawns the heroes, then either
    /// starts fresh run totals or restores a saved battle. It places the party at the map's target
    /// level, chooses the background, computes speed and builds the first enemy group. Finally it
    /// applies timeline effects and away time, and shows the tutorial on the first battle.
    /// </summary>
    void Start() {

        if (WizardPowers == null) {
            WizardPowers = new List<WizardPower>() { new WizardPower(1, 1) { Equipped = true } };
        }
        WizardPowerIndex = 0;

        // The butterfly value scales boss levels in SetNewEnemy; outside its timeline it goes back
        // to 1.
        if (!AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
            ButterflyEffectValue = 1;
        }

        // The first DW prefab comes after a random 30 to 90 seconds; later ones after 60 to 120
        // seconds.
        secondsToNextDW = 30 + (float)(Rand.NextDouble() * 60);
        dataMode = false;
        if (totalBoostText == null) {
            totalBoostText = transform.Find("TextTotalBoost").transform.GetComponent<Text>();
        }
        if (resourceBoostText == null) {
            resourceBoostText = transform.Find("TextResourceBoost").transform.GetComponent<Text>();
        }
        if (ButtonPanel == null) {
            ButtonPanel = transform.Find("ButtonPanel").gameObject;
            AttackButton = transform.Find("ButtonPanel/AttackButton").gameObject;
            DefendButton = transform.Find("ButtonPanel/DefendButton").gameObject;
            SkillButton = transform.Find("ButtonPanel/SkillButton").gameObject;
            SkillGemButton = transform.Find("ButtonPanel/SkillGemButton").gameObject;
            ItemButton = transform.Find("ButtonPanel/ItemButton").gameObject;
            ItemFrame = transform.Find("ItemFrame").gameObject;
        }

        WizardPowerText1 = transform.Find("WizardPowerButton1/Text").GetComponent<Text>();
        WizardPowerText2 = transform.Find("WizardPowerButton2/Text").GetComponent<Text>();
        WizardPowerText3 = transform.Find("WizardPowerButton3/Text").GetComponent<Text>();

        UpdateBoostWheel();

        // Clears the one-time icon flags so the left panel starts dim for this run.
        legSet = false;
        commonSet = false;
        rareSet = false;
        goldSet = false;
        tmSet = false;
        epicSet = false;
        seasonalSet = false;
        inBattle = true;
        Battle.escaped = false;
        TownScript.justUnlockedDragon = false;
        Battle.fightIsOver = false;
        secondsSinceArrow = 8;
        newHighLevelShown = false;
        Stats.totalRuns += 1;
        Settings.SetVolume();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        secondsInRun = 0;
        TownScript.BossNumBeaten = -1;
        _currentRunAscensionTokens = new IdleNumber(0);

        InitHeros();
        // A fresh run starts every run total, chest list and hero run XP at zero.
        if (!loadedInBattle) {
            _currentRunGems = new IdleNumber(0);
            _currentRunGold = new IdleNumber(0);
            _currentRunSeasonal = new IdleNumber(0);
            _currentRunTimeMana = new IdleNumber(0);
            currentRunWizardPowerXP = 0;
            currentRunCommon = new List<Item>();
            currentRunRare = new List<Item>();
            CurrentRunLegendary = new List<Item>();
            CurrentRunEpic = new List<Item>();
            if (hero1 != null) {
                hero1.currentRunXP = new IdleNumber(0);
            }
            if (hero2 != null) {
                hero2.currentRunXP = new IdleNumber(0);
            }
            if (hero3 != null) {
                hero3.currentRunXP = new IdleNumber(0);
            }
            if (hero4 != null) {
                hero4.currentRunXP = new IdleNumber(0);
            }
        } else {
            // A restored battle starts every wizard power on its full cooldown.
            if (WizardPowers != null) {
                foreach (var w in WizardPowers) {
                    w.SecondsUntilReady = w.MaxCooldown;
                }
            }
            List<HeroScript> partyScripts = new List<HeroScript>();

            // Restored battles find hero objects by name. Every party hero is spawned from
            // Characters/Hero1, so each clone's name contains Hero1.
            GameObject[] foundHeros = FindObjectsOfType<GameObject>();
            foreach (var hero in foundHeros) {
                if (hero.name.Contains("Hero1")) {
                    partyScripts.Add(hero.transform.GetComponent<HeroScript>());
                }
            }

            // Heroes saved with less than 1 health are shown as dead, with their buttons hidden.
            if (hero1 != null && hero1.currentHealth.toDouble() < 1) {
                HeroScript hs = partyScripts.Where(x => x.heroData == hero1).First();
                hs.hasDied = true;
                hs.transform.gameObject.transform.GetComponent<Animator>().SetTrigger("Death");
                hs.HideButtons();
            }
            if (hero2 != null && hero2.currentHealth.toDouble() < 1) {
                HeroScript hs = partyScripts.Where(x => x.heroData == hero2).First();
                hs.hasDied = true;
                hs.transform.gameObject.transform.GetComponent<Animator>().SetTrigger("Death");
                hs.HideButtons();
            }
            if (hero3 != null && hero3.currentHealth.toDouble() < 1) {
                HeroScript hs = partyScripts.Where(x => x.heroData == hero3).First();
                hs.hasDied = true;
                hs.transform.gameObject.transform.GetComponent<Animator>().SetTrigger("Death");
                hs.HideButtons();
            }
            if (hero4 != null && hero4.currentHealth.toDouble() < 1) {
                HeroScript hs = partyScripts.Where(x => x.heroData == hero4).First();
                hs.hasDied = true;
                hs.transform.gameObject.transform.GetComponent<Animator>().SetTrigger("Death");
                hs.HideButtons();
            }
        }
        // The run starts at the map's target level, at stage 1 plus the temple's stage skip,
        // except in the lake, where skip does not apply.
        currentLevel = MapScript.targetLevel;
        currentSublevel = 1 + TempleTimeScript.StageSkipNumber();
        if (Level.level == Level.LAKE) {
            currentSublevel = 1;
        } // Skip Doesn't Apply to Lake

        // Endless attempts are timed from scene load only for fresh runs.
        if (Level.level == Level.ENDLESSDUNGEON && !loadedInBattle) // Endless
            EndlessDungeonScript.TimeLastAttemptStarted = dateTimeAtSceneLoad;

        SetWizardPower();
        SetResourceText();
        if (Settings.PermBoostPurchased && Settings.PermBoostOn) {
            transform.Find("RightPanel").transform.Find("SettingsButton").transform.Find("TextPermBoost").transform.GetComponent<Text>().text = "BOOST ON!";
        } else {
            transform.Find("RightPanel").transform.Find("SettingsButton").transform.Find("TextPermBoost").transform.GetComponent<Text>().text = string.Empty;
        }

        // A restored run reuses Level.level. Otherwise the map target name chooses the background
        // level index; the lake sub-bosses use 21 and 22, space 19, castle 20 and DWBoss 23. An
        // unlisted name leaves the background unset.
        if (loadedInBattle) {
            GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(Level.level);
        } else {
            switch (MapScript.target) {
                case "Forest":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(1);
                    break;
                case "ForestSubboss":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(2);
                    break;
                case "ForestSubboss2":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(3);
                    break;
                case "Graveyard":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(4);
                    break;
                case "GraveyardSubboss":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(5);
                    break;
                case "GraveyardSubboss2":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(6);
                    break;
                case "Factory":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(7);
                    break;
                case "FactorySubboss":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(8);
                    break;
                case "FactorySubboss2":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(9);
                    break;
                case "Mushroom":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(10);
                    break;
                case "MushroomSubboss":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(11);
                    break;
                case "MushroomSubboss2":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(12);
                    break;
                case "Volcano":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(13);
                    break;
                case "VolcanoSubboss":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(14);
                    break;
                case "VolcanoSubboss2":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(15);
                    break;
                case "Dragon":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(16);
                    break;
                case "Endless":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(17);
                    break;
                case "Lake":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(18);
                    break;
                case "LakeSubboss":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(21);
                    break;
                case "LakeSubboss2":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(22);
                    break;
                case "Space":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(19);
                    break;
                case "Castle":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(20);
                    break;
                case "DWBoss":
                    GameObject.Find("ImageBackground").transform.GetComponent<Level>().SetLevel(23);
                    break;
            }
        }

        // Restores the gem boost icon and timer when a gem boost carried over from earlier.
        if (gemBoostSecondsLeft > 0) {
            SetGemBoostTime();
            SetBoostGems();
        }
        if (megaBoostSecondsLeft > 0) {
            if (megaBoostText == null) {
                megaBoostText = transform.Find("TextMegaBoost").transform.GetComponent<Text>();
            }
            megaBoostText.gameObject.SetActive(true);
        }
        if (boostSecondsLeft > 0) {
            if (boostTimeText == null) {
                boostTimeText = transform.gameObject.transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text (1)").transform.GetComponent<Text>();
            }
            if (boostSecondsLeft > 20 * 60) {
                transform.Find("RightPanel").transform.Find("BoostButton").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
            }
            transform.Find("RightPanel").transform.Find("BoostButton").transform.Find("Text").transform.GetComponent<Text>().text = "Boosted!";
            SpeedMultiplier = BaseBoost() * 1.5f;
        } else {
            SpeedMultiplier = BaseBoost();
        }
        // SetBoost rebuilds SpeedMultiplier from BaseBoost, so the final speed also includes the
        // wheel, the floor and the cap.
        SetBoost();

        // A hero whose weapon carries an active skill gem gets a weapon skill built from it; every
        // other hero's weapon skill is cleared.
        foreach (HeroData hero in HeroList()) {
            //assign equiped weapon skill
            if (hero.weapon != null && hero.weapon.AttachedSkillGem != string.Empty && SkillScript.isActiveSkill(hero.weapon.AttachedSkillGem)) {
                hero.WeaponSkill = new SkillScript(hero, hero.weapon.AttachedSkillGem);
                hero.WeaponSkill.WeaponSkill = true;
            } else {
                hero.WeaponSkill = null;
            }
        }

        // The enemy group must exist before SetLevelText, which reads the boss flags of
        // Battle.enemies.
        SetNewEnemy();
        SetLevelText();

        Stats.CheckClassesUsed();

        GraphicFunctions.FadeIn();
        // Auto-battle is always reset first; the click that follows turns it on, and it passes the
        // 2-second cooldown because secondsSicneAuto starts at 2.
        AUTO_ON = false;
        if (Settings.AutoBattle && battleTutorialShown && Level.level != Level.DW_BOSS) {
            AutoButtonClick();
        }


        //Timelines!

        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
            transform.Find("TimelineOverlay").transform.GetComponent<Image>().color = new Color(.2f, .2f, .45f, .40f);
        }
        // The zombie tint is set first, so a later Halloween, winter or poison tint replaces it.
        // Poison also adds a poison status to every living hero at the start.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN)) {
            transform.Find("TimelineOverlay").transform.GetComponent<Image>().color = new Color(.25f, .25f, .8f, .5f);
        } else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER)) {
            transform.Find("TimelineOverlay").transform.GetComponent<Image>().color = new Color(.8f, .8f, 1f, .5f);
        } else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_POISON)) {
            transform.Find("TimelineOverlay").transform.GetComponent<Image>().color = new Color(.25f, .75f, 25, .4f);
            foreach (var hero in Battle.livingHeroes()) {
                hero.AddStatusEffect(new StatusEffect(StatusEffect.POISON));
            }
        }

        if (Level.level == Level.FACTORY) {
            SoundEffectScript.PlayMusic("Factory");
        }

        CalculateAllPartyStats();

        // A restored battle tries to sync the clock. If synced, it credits the time since the
        // saved load; if not, it shows the sync prompt.
        if (loadedInBattle) {
            IdleTime.SetTime();
            if (IdleTime.TimeSet()) {
                if (TownScript.LoadTimeSynced) {
                    ProcessAwayTime(true, TownScript.LoadTime, this.gameObject);
                    
                }
            } else {
                TextScript.ShowTimeSyncPrefab(TownScript.LoadTime, true, false, this.gameObject);
            }
        }

        loadedInBattle = false;
        if (IdleTime.IsChristmas()) {
            TextScript.ShowTempLabel("Christmas Bonus Active!", 1.5f);
        }
        // On the first battle the tutorial overlay opens and the first wizard power gets a
        // 20-second cooldown.
        if (!battleTutorialShown) {
            transform.Find("TutorialObject").gameObject.SetActive(true);
            firstBattle = true;
            WizardPowers[0].SecondsUntilReady = 20;
        }
    }

    /// <summary>
    /// Each tap moves the tutorial forward one page: taps 1 to 5 show pages, and the sixth hides
    /// the overlay and marks the tutorial as shown, which lets Update start the battle.
    /// </summary>
    public void TapTutorial () {
        tutorialIndex++;
        if (tutorialIndex == 1) {
            transform.Find("TutorialObject").transform.Find("Text").transform.GetComponent<Text>().text = "TUTORIAL\n\nYour acquired loot will be displayed on the left.  At the end of the run, your Heroes will gain experience points, and you will have earned gold, treasure, and other resources.";
        } else if (tutorialIndex == 2) {
            transform.Find("TutorialObject").transform.Find("Text").transform.GetComponent<Text>().text = "TUTORIAL\n\nTap the AUTO button (right panel) to switch from Manual play to Auto-Battle.\n\nWhile on Auto, your Heroes will use their designated A.I. to perform actions on their own.  Tap the Boost Wheel (bottom right) to temporarily increase your Auto-Battle speed.";
        } else if (tutorialIndex == 3) {
            transform.Find("TutorialObject").transform.Find("Text").transform.GetComponent<Text>().text = "TUTORIAL\n\nYou can tap the extended tabs of any of the display panels in order to hide them, and better view the action!";
        } else if (tutorialIndex == 4) {
            transform.Find("TutorialObject").transform.Find("Text").transform.GetComponent<Text>().text = "TUTORIAL\n\nYour party WILL perish - but do not fret!  They will maintain their experience and gear, and will be stronger for each successive run.\n\nYou may tap the Escape button (top right) twice in order to end a run prematurely.";
        }  else if (tutorialIndex == 5) {
            transform.Find("TutorialObject").transform.Find("Text").transform.GetComponent<Text>().text = "TUTORIAL\n\nThat's all for now!\n\nGood luck, Wizard of Time!";
        } else {
            transform.Find("TutorialObject").gameObject.SetActive(false);
            battleTutorialShown = true;
        }
    }

    /// <summary>
    /// Number of tutorial taps so far.
    /// </summary>
    int tutorialIndex = 0;

    /// <summary>
    /// Battle logic waits for the first second of the scene.
    /// </summary>
    float secondsToFadeIn = 1f;
    /// <summary>
    /// Cooldown for the auto toggle. Update counts it up to 2 only after the fade-in, and
    /// AutoButtonClick needs 2 seconds to have passed.
    /// </summary>
    float secondsSicneAuto = 2f;

    /// <summary>
    /// Per-frame driver. It always ticks the ad timer, play time, escape prompt, wizard powers and
    /// hero recovery. Outside states 7 and 8 it also updates boosts, data mode and the wheel spin.
    /// After the first second it runs Battle.Update, the DW timer, the delayed next enemy and the
    /// arrow timer.
    /// </summary>
    void Update() {
        AdScript.UpdateAdTimer(Time.deltaTime);
        secondsSinceStarted += Time.deltaTime;
        // Endless levels that are multiples of 10 sparkle their background.
        if (Level.level == Level.ENDLESSDUNGEON && currentLevel % 10 == 0) {
            if (backgroundImage == null) {
                backgroundImage = transform.Find("ImageBackground").transform;
            }
            SparkleScript.UpdateSparkle(backgroundImage);
        }
        Stats.TotalSecondsPlayed += Time.deltaTime;
        if (escaping) {
            secondsSinceEscape += Time.deltaTime;
            if (secondsSinceEscape >= 3) {
                GameObject.Find("RightPanel").transform.Find("EscapeText").gameObject.SetActive(false);
                escaping = false;
            }
        }

        if (battleTutorialShown && WizardPowers.Count > 0) {
            foreach (var wizardPower in WizardPower.EquippedPowers()) {
                wizardPower.UpdateTimer(Time.deltaTime);
            }
        }

        foreach (var recruitableHero in AllHeroesList()) {
            recruitableHero.UpdateRecovery(Time.deltaTime);
        }

        if (Battle.CurrentState != 8 && Battle.CurrentState != 7) {
            UpdateBoost(Time.deltaTime);

            if (dataMode) {
                UpdateDataMode();
            }

            if (WheelBoost > 0) {
                if (wheelTransform == null) {
                    wheelTransform = transform.Find("BoostWheel").transform;
                }
                // The wheel turns at 150 degrees per second for each unit of WheelBoost, so 1.0
                // turns it 150 degrees a second.
                wheelTransform.Rotate(0f, 0f, (-150 * WheelBoost * Time.deltaTime));
            }
        }
        secondsInRun += Time.deltaTime;
        totalRunTime += Time.deltaTime;

        if (secondsToFadeIn > 0) {
            secondsToFadeIn -= Time.deltaTime;
        } else {
            if (secondsSicneAuto < 2) {
                secondsSicneAuto += Time.deltaTime;
            }
            if (battleTutorialShown) {
                Battle.Update(Time.deltaTime);
            }
            // The DW timer pauses in states 6 and 8.
            if (Battle.CurrentState != 8 && Battle.CurrentState != 6) {
                DWPrefabScript.SecondsSinceDW += Time.deltaTime;
                if (DWPrefabScript.SecondsSinceDW >= secondsToNextDW) {
                    AddDWPrefab();
                }
            }
            // BeatEnemy sets this delay, and the next group and banner are built when it runs out.
            // It sits on the 8-second arrow timer's path, which is not counted in the lake.
            if (secondsToSetNew > 0) {
                secondsToSetNew -= Time.deltaTime;
                if (secondsToSetNew <= 0) {
                    SetNewEnemy();
                    SetLevelText();
                }
            }
            if (secondsSinceArrow < 8 && Level.level != Level.LAKE) {
                secondsSinceArrow += Time.deltaTime;
                if (secondsSinceArrow >= 8) {
                    leftButton.SetActive(true);
                    rightButton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Delay before the next enemy group; BeatEnemy sets it to 1 / SpeedMultiplier seconds, so 4x
    /// speed gives 0.25 seconds.
    /// </summary>
    public static float secondsToSetNew = 0;
    /// <summary>
    /// Static, and starts at 8, which means the level arrows are usable. The arrow clicks set it to
    /// 0 to hide them for 8 seconds.
    /// </summary>
    static float secondsSinceArrow = 8;

    public static double DWGold = 0;
    public static double DWTimeMana = 0;

    /// <summary>
    /// Seconds until the next DW prefab, set in Start and AddDWPrefab.
    /// </summary>
    float secondsToNextDW;

    /// <summary>
    /// Shows MAX at the cap, nothing when the wheel is at 0, and otherwise 1 + WheelBoost to one
    /// decimal: 0.6 shows as x1.6.
    /// </summary>
    void UpdateBoostWheel () {
        if (wheelBoostText == null) {
            wheelBoostText = transform.Find("BoostWheelText").transform.GetComponent<Text>();
        }
        if (WheelBoost >= maxWheelBoost()) {
            wheelBoostText.text = "MAX";
        } else if (WheelBoost <= 0) {
            wheelBoostText.text = (string.Empty);
        } else {
            wheelBoostText.text = ("x" + (1 + WheelBoost).ToString("F1"));
        }
    }

    Text megaBoostText;
    Text wheelBoostText;
    Text resourceBoostText;
    Transform wheelTransform;
    private Transform backgroundImage;

    public void ClickRightPanel() {
        transform.Find("RightPanel").transform.GetComponent<Animator>().SetTrigger("Click");
    }

    public void ClickLeftPanel() {
        Debug.Log("ClickeD");
        transform.Find("LeftPanel").transform.GetComponent<Animator>().SetTrigger("Click");
    }

    public void ClickTopPanel() {
        transform.Find("ImageLevelPanel").transform.GetComponent<Animator>().SetTrigger("Click");
    }

    /// <summary>
    /// The first tap shows the escape prompt, which Update hides after 3 seconds. A second tap
    /// inside that window ends the run by setting state 7, unless the state is already 8, and by
    /// zeroing and hiding every hero. A boss fight with no living enemies ignores the tap.
    /// </summary>
    public void ClickEscape() {

        if (Level.isMiniBoss() || (Battle.enemies != null && Battle.enemies.Count > 0 && Battle.enemies[0].isMajorBoss)) {
            if (Battle.livingEnemies().Count() == 0) { // No escaping from a boss fight that is already won.
                return;
            }
        }

        if (escaping) {
            Battle.escaped = true;
            if (Battle.CurrentState != 8) {
                Battle.CurrentState = 7;
            }
            foreach (HeroScript hero in Battle.heroes) {
                hero.heroData.currentHealth = new IdleNumber(0);
                hero.EndTurn();
                hero.transform.Find("HeroImage").gameObject.SetActive(false);
                hero.transform.Find("HealthImage").gameObject.SetActive(false);
                hero.transform.Find("HealthText").gameObject.SetActive(false);
            }
        } else {
            secondsSinceEscape = 0f;
            escaping = true;
            GameObject.Find("RightPanel").transform.Find("EscapeText").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Moves back one level and starts again at stage 1 plus stage skip, or at stage 1 in the lake.
    /// The arrows hide for 8 seconds. Current enemy objects are found by clone name and destroyed,
    /// and the new group is built at once. secondsToSetNew is cleared so that a pending spawn from
    /// BeatEnemy does not also fire.
    /// </summary>
    public void ClickLevelLeft() {
        if (currentLevel > 1) {
            leftButton = GameObject.Find("ButtonLeft").gameObject;
            rightButton = GameObject.Find("ButtonRight").gameObject;
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            secondsSinceArrow = 0;
            foreach (var hero in Battle.heroes) {
                hero.EndTurn();
            }
            currentLevel -= 1;
            currentSublevel = 1 + TempleTimeScript.StageSkipNumber();
            if (Level.level == Level.LAKE) { // Lake Skip
                currentSublevel = 1;
            }
            secondsToSetNew = 0;

            GameObject[] foundEnemies = FindObjectsOfType<GameObject>();
            foreach (var enemy in foundEnemies) {
                if (enemy.name.Contains("EnemyPrefabBasic(Clone)")) {
                    Destroy(enemy);
                }
            }

            SetNewEnemy();
            SetLevelText();
        }
    }

    /// <summary>
    /// Same as ClickLevelLeft but one level forward. It is allowed only below Level.currentHighest,
    /// which BeatEnemy raises.
    /// </summary>
    public void ClickLevelRight() {
        if (currentLevel < Level.currentHighest) {
            leftButton = GameObject.Find("ButtonLeft").gameObject;
            rightButton = GameObject.Find("ButtonRight").gameObject;
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            secondsSinceArrow = 0;
            foreach (var hero in Battle.heroes) {
                hero.EndTurn();
            }
            currentLevel += 1;
            currentSublevel = 1 + TempleTimeScript.StageSkipNumber();
            if (Level.level == Level.LAKE) { // Lake Skip
                currentSublevel = 1;
            }
            secondsToSetNew = 0;

            GameObject[] foundEnemies = FindObjectsOfType<GameObject>();
            foreach (var enemy in foundEnemies) {
                if (enemy.name.Contains("EnemyPrefabBasic(Clone)")) {
                    Destroy(enemy);
                }
            }

            SetNewEnemy();
            SetLevelText();
        }
    }

    /// <summary>
    /// Plays an ad for the boost only while the ad offer is active and no more than 20 minutes of
    /// boost remain.
    /// </summary>
    public void BoostButtonClick() {
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION)) {
            TextScript.ShowTempLabel("Boosting does not function.", 1);
            return;
        }
        if (boostAdReady && boostSecondsLeft <= 20 * 60) {
            GameObject.Find("Canvas").transform.GetComponent<AdScript>().ShowAd("BattleBoost", this.gameObject);
        }
    }

    /// <summary>
    /// Chooses the gem boost icon for the remaining time: tier 3 above 60 minutes, 2 above 30, 1
    /// above zero, otherwise 0.
    /// </summary>
    void SetBoostGems() {
        if (gemBoostTimeText == null) {
            gemBoostTimeText = transform.Find("RightPanel").transform.Find("GemBoostButton").transform.Find("Text").transform.GetComponent<Text>();
            gemBoostImage = transform.Find("RightPanel").transform.Find("GemBoostButton").transform.GetComponent<Image>();
        }
        if (gemBoostSecondsLeft > 60 * 60) {
            gemBoostImage.sprite = Resources.Load<Sprite>("UI/Gem Boost 3");
        } else if (gemBoostSecondsLeft > 30 * 60) {
            gemBoostImage.sprite = Resources.Load<Sprite>("UI/Gem Boost 2");
        } else if (gemBoostSecondsLeft > 0) {
            gemBoostImage.sprite = Resources.Load<Sprite>("UI/Gem Boost 1");
        } else {
            gemBoostImage.sprite = Resources.Load<Sprite>("UI/Gem Boost 0");
        }
        SetGemBoostTime();
    }

    /// <summary>
    /// Takes 5 gems, then adds 30 minutes when less than 30 remain, or otherwise an hour. 20
    /// minutes become 50, and 50 become 110.
    /// </summary>
    public void StartGemBoost() {
        _gems.SubtractNumber(new IdleNumber(5));

        if (gemBoostSecondsLeft < 30 * 60) {
            gemBoostSecondsLeft += 30 * 60;
            TextScript.ShowTempLabel("30 Minutes of Gem Boost added!", 2);
        } else {
            gemBoostSecondsLeft += 60 * 60;
            TextScript.ShowTempLabel("1 Hour of Gem Boost added!", 2);
        }
        SetBoost();
        SetBoostGems();
    }

    /// <summary>
    /// Refuses when an hour or more is already stacked or fewer than 5 gems are held. Otherwise it
    /// opens the gem confirmation once, using GemClicked to prevent a second dialog.
    /// </summary>
    public void GemBoostClick() {
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION)) {
            TextScript.ShowTempLabel("Your Boosting Gems do not work, here.", 2);
            return;
        }
        if (gemBoostSecondsLeft >= 60 * 60) {
            TextScript.ShowTempLabel("All Boost Gems Active!", 1);
        } else if (!_gems.IsGreaterThanOrEqualTo(5)) {
            TextScript.ShowTempLabel("Not enough gems!", 1);
        } else if (!GemConfirmScript.GemClicked) {
            GemConfirmScript.ShowConfirm("GemBoost", this.gameObject);
            GemConfirmScript.GemClicked = true;
        }
    }

    private void SetGemBoostTime() {
        if (gemBoostTimeText == null) {
            gemBoostTimeText = transform.Find("RightPanel").transform.Find("GemBoostButton").transform.Find("Text").transform.GetComponent<Text>();
            gemBoostImage = transform.Find("RightPanel").transform.Find("GemBoostButton").transform.GetComponent<Image>();
        }
        gemBoostTimeText.text = IdleNumber.FormatTime(gemBoostSecondsLeft);
    }

    /// <summary>
    /// Each tap adds 0.1 to the wheel plus 0.02 for each living Time Spinner hero, then recomputes
    /// speed. Taps are ignored once the wheel reaches its cap, although the last tap may go past
    /// it. The first tap also hides the wheel tutorial.
    /// </summary>
    public void TapIdleObject() {
        WheelTutorialTapped = true;
        transform.Find("BoostWheel").transform.Find("Tutorial").gameObject.SetActive(false);
        if (WheelBoost >= maxWheelBoost()) {
            return;
        }

        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION)) {
            TextScript.ShowTempLabel("Your Wheel does not function!", 2);
            return;
        }

        float TimeSpinnerModifier = 0;
        foreach (HeroData hero in HeroList()) {
            if (hero.IsAlive() && hero.HasPassive("Time Spinner")) {
                TimeSpinnerModifier += 0.02f;
            }
        }

        WheelBoost += .1f + TimeSpinnerModifier;
        SetBoost();
        UpdateBoostWheel();
    }

    /// <summary>
    /// Toggles auto-battle, at most once every 2 seconds and never while data mode is on. Enabling
    /// it during a manual turn (states 0, 1, 2, 10 or 11) hands the current hero to its AI at once
    /// through state 5. The wheel is greyed while auto is off.
    /// </summary>
    public void AutoButtonClick () {
        if (!WheelTutorialTapped) {
            transform.Find("BoostWheel").transform.Find("Tutorial").gameObject.SetActive(true);
        }
        if (dataMode) {
            return;
        }
        if (secondsSicneAuto >= 2) {
            secondsSicneAuto = 0;

            AUTO_ON = !AUTO_ON;
            if (AUTO_ON) {
                GameObject.Find("RightPanel/AutoButton").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Auto Button Checked");
            } else {
                GameObject.Find("RightPanel/AutoButton").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Auto Button");
            }
            if (AUTO_ON) {
                transform.Find("BoostWheel").transform.GetComponent<Image>().color = new Color(1, 1, 1);
                
                if (Battle.CurrentState == 2 || Battle.CurrentState == 10 || Battle.CurrentState == 11 || Battle.CurrentState == 1 || Battle.CurrentState == 0) {
                    Battle.CurrentState = 5;
                    Battle.CurrentHero.HideButtons();
                    Battle.CurrentHero.AITurn();
                }

                TextScript.ShowTempLabel("Auto-Battle enabled!", 1);

            } else {
                transform.Find("BoostWheel").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
                TextScript.ShowTempLabel("Auto-Battle disabled!", 1);
            }
        }
        if (!AUTO_ON && dataMode) {
            SetDataMode(false);
        }
    }

    /// <summary>
    /// Once true, AutoButtonClick no longer shows the wheel tutorial.
    /// </summary>
    public static bool WheelTutorialTapped = false;

    /// <summary>
    /// Handles a won stage. It clears per-battle items, applies Camping on the last stage and plays
    /// the transition. It advances the stage, with rolls for extra steps, and wraps to the next
    /// level when the stage passes sublevelsPerLevel. Then it schedules the next group after 1 /
    /// SpeedMultiplier seconds and removes the enemy objects.
    /// </summary>
    public static void BeatEnemy() {
        foreach (HeroScript hero in Battle.heroes) {

            hero.SetPerBattleItemsFalse();

            // On the level's last stage, each living Camping hero cools down and refreshes every
            // living hero, so two campers apply the effect twice.
            if (currentSublevel == Level.sublevelsPerLevel && hero.heroData.IsAlive() && hero.heroData.HasPassive("Camping")) {
                foreach (HeroScript otherHero in Battle.heroes) {
                    if (otherHero.heroData.IsAlive()) {
                        otherHero.CooldownSkills(1f, 100);
                        otherHero.heroData.Refresh();
                    }
                }
            }
        }

        // The transition animation plays only outside data mode and at speeds up to 4, at 0.8
        // times the battle speed.
        if (!dataMode && SpeedMultiplier <= 4) {
            if (LevelTransitionObject == null) {
                LevelTransitionObject = GameObject.Find("levelTransition").gameObject;
            }
            LevelTransitionObject.GetComponent<Animator>().SetTrigger("Transition");
            LevelTransitionObject.GetComponent<Animator>().speed = SpeedMultiplier * .8f;
        }
        currentSublevel += 1;

        foreach (var hero in Battle.livingHeroes()) {
            // Each living hero rolls separately: Galloping skips a stage 10% of the time, or
            // Galloping II 15% if the first check failed. Both need the stage below 10 and do not
            // apply in the lake.
            if (hero.heroData.HasPassive("Galloping") && Rand.NextDouble() < 0.1 && currentSublevel < 10 && Level.level != Level.LAKE) {
                currentSublevel += 1;
                TextScript.ShowTempLabel("Galloping!", 1.25f);
            } else if (hero.heroData.HasPassive("Galloping II") && Rand.NextDouble() < 0.15 && currentSublevel < 10 && Level.level != Level.LAKE) {
                currentSublevel += 1;
                TextScript.ShowTempLabel("Galloping!", 1.25f);
            }

            // Goblin Boots give a 5% chance to jump straight to the level's last stage.
            if (currentSublevel < Level.sublevelsPerLevel && hero.heroData.boots != null && hero.heroData.boots._name == "Goblin Boots" && PrimaryData.Rand.NextDouble() < 0.05) {
                PrimaryData.currentSublevel = Level.sublevelsPerLevel;
                TextScript.ShowTempLabel("Goblin Rush!", 1);
            }
        }

        // Passing the last stage starts the next level at stage 1 plus skip and raises the area's
        // best level. With 10 stages per level, winning stage 10 makes it 11, which moves level 4
        // to level 5.
        if (currentSublevel > Level.sublevelsPerLevel) {
            currentSublevel = 1 + TempleTimeScript.StageSkipNumber();
            currentLevel += 1;
            if (Level.level == Level.FOREST2 && currentLevel > highestForestLevel) { //Forest
                highestForestLevel = currentLevel;
            } else if (Level.level == Level.GRAVEYARD && currentLevel > highestGraveyardLevel) {
                highestGraveyardLevel = currentLevel;
            } else if (Level.level == Level.FACTORY && currentLevel > highestFactoryLevel) {
                highestFactoryLevel = currentLevel;
            } else if (Level.level == Level.MUSHROOM && currentLevel > highestMushroomLevel) {
                highestMushroomLevel = currentLevel;
            } else if (Level.level == Level.VOLCANO && currentLevel > highestVolcanoLevel) {
                highestVolcanoLevel = currentLevel;
            } else if (Level.level == Level.DRAGON && currentLevel > highestDragonLevel) {
                highestDragonLevel = currentLevel;
            } else if (Level.level == Level.LAKE && currentLevel > highestLakeLevel) {
                highestLakeLevel = currentLevel;
            } else if (Level.level == Level.SPACE && currentLevel > highestSpaceLevel) {
                highestSpaceLevel = currentLevel;
            } else if (Level.level == Level.CASTLE && currentLevel > highestCastleLevel) {
                highestCastleLevel = currentLevel;
            }
            if (currentLevel > Level.currentHighest) {
                Level.currentHighest = currentLevel;
            }
        }
        secondsToSetNew = 1f / SpeedMultiplier;

        foreach (Transform child in GameObject.Find("EnemyPanel").transform) {
            if (child.gameObject.name.Contains("EnemyPrefab")) {
                Destroy(child.gameObject);
            }
        }

        // Every time you complete an area, we should store highest area value.
        AllTimeLevelCheck(Level.level, currentLevel, currentSublevel);
    }

    /// <summary>
    /// Records all-time bests for area numbers 1, 4, 7, 10 and 13, comparing the level first and
    /// the stage only on a tied level; area 7 is stored in the Caves fields. Endless, 17, tracks
    /// only the floor and checks achievement 70. Other area numbers and level 1 stage 1 are not
    /// recorded.
    /// </summary>
    private static void AllTimeLevelCheck(int levelType, double levelNumber, double stageNumber) {

        bool newAreaHit = false;

        if (levelNumber == 1 && stageNumber == 1) {
            return;
        }

        switch (levelType) {
            case 1: //Forest
                //Check level First, and then check stage if levels are equal.
                if (levelNumber > Stats.AllTimeForestHighLevel) {
                    newAreaHit = true;
                    Stats.AllTimeForestHighLevel = levelNumber;
                    Stats.AllTimeForestHighStage = stageNumber;
                } else if (levelNumber == Stats.AllTimeForestHighLevel) {
                    if (stageNumber > Stats.AllTimeForestHighStage) {
                        newAreaHit = true;
                        Stats.AllTimeForestHighStage = stageNumber;
                    }
                }
                break;
            case 4: //Graveyard
                if (levelNumber > Stats.AllTimeGraveyardHighLevel) {
                    newAreaHit = true;
                    Stats.AllTimeGraveyardHighLevel = levelNumber;
                    Stats.AllTimeGraveyardHighStage = stageNumber;
                } else if (levelNumber == Stats.AllTimeGraveyardHighLevel) {
                    if (stageNumber > Stats.AllTimeGraveyardHighStage) {
                        newAreaHit = true;
                        Stats.AllTimeGraveyardHighStage = stageNumber;
                    }
                }
                break;
            case 7: //Factory
                if (levelNumber > Stats.AllTimeCavesHighLevel) {
                    newAreaHit = true;
                    Stats.AllTimeCavesHighLevel = levelNumber;
                    Stats.AllTimeCavesHighStage = stageNumber;
                } else if (levelNumber == Stats.AllTimeCavesHighLevel) {
                    if (stageNumber > Stats.AllTimeCavesHighStage) {
                        newAreaHit = true;
                        Stats.AllTimeCavesHighStage = stageNumber;
                    }
                }
                break;
            case 10: //Mushroom
                if (levelNumber > Stats.AllTimeMKHighLevel) {
                    newAreaHit = true;
                    Stats.AllTimeMKHighLevel = levelNumber;
                    Stats.AllTimeMKHighStage = stageNumber;
                } else if (levelNumber == Stats.AllTimeMKHighLevel) {
                    if (stageNumber > Stats.AllTimeMKHighStage) {
                        newAreaHit = true;
                        Stats.AllTimeMKHighStage = stageNumber;
                    }
                }
                break;
            case 13: //Volcano
                if (levelNumber > Stats.AllTimeVolcanoHighLevel) {
                    newAreaHit = true;
                    Stats.AllTimeVolcanoHighLevel = levelNumber;
                    Stats.AllTimeVolcanoHighStage = stageNumber;
                } else if (levelNumber == Stats.AllTimeVolcanoHighLevel) {
                    if (stageNumber > Stats.AllTimeVolcanoHighStage) {
                        newAreaHit = true;
                        Stats.AllTimeVolcanoHighStage = stageNumber;
                    }
                }
                break;
            case 17: //Endless
                //All time endless dungeon floor reached.
                if (levelNumber > EndlessDungeonScript.AllTimeHighLevel) {
                    newAreaHit = true;
                    EndlessDungeonScript.AllTimeHighLevel = (int)levelNumber;
                    AccoladesScript.AchievementCheck(70);
                }
                break;
            default:
                break;
        }

        // Shows the sound and banner only for the first new record of the run.
        if (newAreaHit && !newHighLevelShown) {
            SoundEffectScript.PlayAchievement();
            newHighLevelShown = true;
            TextScript.ShowTempLabel("New High Area Level!!!", 3.5f);
        }
    }

}
