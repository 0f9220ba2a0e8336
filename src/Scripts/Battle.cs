/*
 * Runs a turn-based fight through static state shared with the rest of the game. init copies the
 * hero and enemy lists, rolls initiative, applies start-of-battle effects and builds a fixed
 * turnOrder; Update is then called each frame to move CurrentState along. While the state is
 * WAITING_FOR_NEXT_TURN, Update steps currentTurnIndex around turnOrder and hands control to an
 * enemy's TakeTurn or a hero's StartTurn; other code sets the state back, directly, through
 * turnCheck or through the NextTurnAfterTime coroutine. When every enemy is done the state becomes
 * BATTLE_OVER and Update records boss wins or reports the victory, and HEROES_DEAD ends the run.
 * init must run before Update, since both use enemies, heroes and turnOrder.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Battle{
   /// <summary>
   /// These states are only compared for equality, so their numeric values and gaps have no
   /// ordering meaning.
   /// </summary>
   public const int WAITING_FOR_ATTACK_TARGET = 0;
   public const int WAITING_FOR_SKILL_TARGET = 1;
   public const int WAITING_FOR_CONSUMABLE_TARGET = 10;
   public const int WAITING_FOR_CONSUMABLE_CHOICE = 11;
   public const int WAITING_FOR_CHOICE = 2;
   public const int ENEMY_ACTING = 3;
   public const int WAITING_FOR_NEXT_TURN = 4;
   public const int HERO_ACTING = 5;
   public const int BATTLE_OVER = 6;
   public const int HEROES_DEAD = 7;
   public const int RUN_COMPLETE = 8;
   /// <summary>
   /// Alternate names sharing the values above, so a check against either name matches the same
   /// state.
   /// </summary>
   public const int WAITINGFORNEXTTURN = WAITING_FOR_NEXT_TURN;
   public const int ANIMATING_ATTACK = HERO_ACTING;
   public const int SELECTING_ITEM_HERO_TARGET = WAITING_FOR_CONSUMABLE_TARGET;
   public const int WAITING_FOR_ITEM_USE = WAITING_FOR_CONSUMABLE_CHOICE;

   /// <summary>
   /// Starts true; Update turns HEROES_DEAD into RUN_COMPLETE only while this is false, and sets it
   /// back to true so the run end is shown once.
   /// </summary>
   public static bool fightIsOver = true;
   public static bool usingSkill = false;
   public static bool usingItem = false;
   public static Item consumableItem;
   public static SkillScript skillBeingUsed;
   public static HeroScript CurrentHero;
   public static List<EnemyScript> enemies;
   public static List<HeroScript> heroes;
   /// <summary>
   /// Pause before Update moves to the next slot; it counts down by frame time times
   /// SpeedMultiplier, so at speed 4 a value of 2 runs out after 0.5 real seconds.
   /// </summary>
   public static float delayToNextAction;
   /// <summary>
   /// Counted only until it reaches 2, so the enemy name labels are hidden exactly once per battle.
   /// </summary>
   private static float secondsSinceStart = 0;
   public static int CurrentState = WAITING_FOR_CHOICE;
   /// <summary>
   /// One slot of turnOrder: init sets e for an enemy slot or h for a hero slot and leaves the
   /// other null.
   /// </summary>
   public struct turnTarget{
      public EnemyScript e;
      public HeroScript h;
   }
   public static UnityEngine.GameObject BattleInstance;
   public static bool escaped = false;
   /// <summary>
   /// turnOrder is built once per battle and keeps dead combatants; Update skips their slots
   /// instead of removing them.
   /// </summary>
   public static List<turnTarget> turnOrder;
   public static int currentTurnIndex;

   public static List<HeroScript> livingHeroes(){
      // Health is compared against 1, so a hero whose health is between 0 and 1 is not counted as
      // living.
      return heroes.Where(x => x.heroData.currentHealth.IsGreaterThanOrEqualTo(1)).ToList();
   }
   public static List<EnemyScript> livingEnemies(){
      return enemies.Where(x => x.currentHealth.IsGreaterThanOrEqualTo(1)).ToList();
   }
   /// <summary>
   /// Coroutine that reopens turn advancement after a pause; it leaves HEROES_DEAD, BATTLE_OVER and
   /// RUN_COMPLETE untouched so a delayed call cannot restart a finished fight.
   /// </summary>
   public static System.Collections.IEnumerator NextTurnAfterTime(float time){
      yield return new WaitForSeconds(time);
      if(CurrentState != HEROES_DEAD && CurrentState != BATTLE_OVER && CurrentState != RUN_COMPLETE){
         CurrentState = WAITING_FOR_NEXT_TURN;
      }
   }
   /// <summary>
   /// Ends the current slot early when it belongs to an enemy that is done or below 0.5 health, or
   /// when the index has run past the end of turnOrder; a hero slot or a living enemy leaves the
   /// state as it is.
   /// </summary>
   public static void turnCheck(){
      if(turnOrder.Count > currentTurnIndex){
         if(turnOrder[currentTurnIndex].e != null && (turnOrder[currentTurnIndex].e.done || turnOrder[currentTurnIndex].e.currentHealth.toDouble() < .5)){
            CurrentState = Battle.WAITING_FOR_NEXT_TURN;
         }
      }else{
         CurrentState = Battle.WAITING_FOR_NEXT_TURN;
      }
   }
   public static void init(List<EnemyScript> e, List<HeroScript> h){
      enemies = e;
      heroes = h;

      secondsSinceStart = 0;
      // Separate copies are needed because the ordering loop below removes each picked combatant
      // from e and h, leaving the caller's lists empty when init returns.
      enemies = new List<EnemyScript>();
      foreach(EnemyScript enemy in e){
         enemies.Add(enemy);
      }
      heroes = new List<HeroScript>();
      foreach(HeroScript hero in h){
         heroes.Add(hero);
      }


      // Starts at -1 so the first advance in Update lands on slot 0.
      currentTurnIndex = -1;
      turnOrder = new List<turnTarget>();

      //initiative initialization
      bool ambushed = PrimaryData.ambushed();
      // The ambush result is passed into the surprise roll; both rolls happen even in dataMode,
      // where only the labels are skipped, and the labels are also skipped at SpeedMultiplier 8
      // and above.
      bool surprised = PrimaryData.surprisedEnemy(ambushed);
      if(!PrimaryData.dataMode){
         if(ambushed){
            if(PrimaryData.SpeedMultiplier < 8){
               TextScript.ShowTempLabel("TAKEN BY SURPRISE!", 2);
            }
         }else if(surprised){
            if(PrimaryData.SpeedMultiplier < 8){
               TextScript.ShowTempLabel("SNEAK ATTACK!", 2);
            }
         }
      }

      // Iterates h, which is still full here; an ambushed party all gets initiative 1, so every
      // enemy that rolls higher acts first.
      foreach(HeroScript hero in h){
         if(ambushed){
            hero.heroData.initiative = 1;
         }else{
            hero.heroData.SetRandomInitiative();
         }

         //Add some temporary status effect on each battle based on equipment effects
         if(hero.heroData.IsAlive() && hero.heroData.classNum == HeroData.CLASS_JESTER){
            foreach(Item it in hero.heroData.AllEquipment()){
               if(it._prefix == "Jester's"){
                  switch (PrimaryData.Rand.Next(4)){
                     case 0:
                           hero.AddStatusEffect(new StatusEffect(StatusEffect.STR_UP));
                           break;
                     case 1:
                              hero.AddStatusEffect(new StatusEffect(StatusEffect.AGI_UP));
                              break;
                     case 2:
                              hero.AddStatusEffect(new StatusEffect(StatusEffect.STR_DOWN));
                              break;
                     default:
                           hero.AddStatusEffect(new StatusEffect(StatusEffect.RAGE));
                        break;
                  }
                  break;
               }
            }
         }
      }
      for(int i = 0; i < enemies.Count(); i++){
         // A surprised enemy side all gets initiative 1, the mirror of the ambush case for heroes.
         if(surprised){
            enemies[i].initiative = 1;
         }else{
            enemies[i].SetRandomInitiative();
         }
      }

      // Counted before the loop below empties e and h, so it is the number of slots to fill.
      int totalTurns = e.Count + h.Count;
      // Each pass takes the highest initiative left and removes that combatant. Heroes are scanned
      // first and an enemy must strictly beat the best hero, so ties go to the hero. Example:
      // heroes at 5 and 3 and an enemy at 4 give hero 5, enemy 4, hero 3.
      while(turnOrder.Count < totalTurns){
         // If nobody left is above -1, both picks stay null and the pass adds a slot with both
         // fields null, which Update skips.
         double highestInitiative = -1.0f;
         HeroScript highestHero = null;
         EnemyScript highestEnemy = null;
         if(h.Count > 0){
            foreach(HeroScript hero in h){
               if(hero.heroData.initiative > highestInitiative){
                  highestHero = hero;
                  highestInitiative = hero.heroData.initiative;
               }
            }
         }
         if(e.Count > 0){
            foreach(EnemyScript enemy in e){
               if(enemy.initiative > highestInitiative){
                  highestEnemy = enemy;
                  highestInitiative = enemy.initiative;
               }
            }
         }

         if(highestEnemy == null || (highestHero != null && highestHero.heroData.initiative >= highestEnemy.initiative)){
            turnOrder.Add(new turnTarget{
               e = null,
               h = highestHero
            });
            h.Remove(highestHero);
         }else{
            turnOrder.Add(new turnTarget{
               e = highestEnemy,
               h = null
            });
            e.Remove(highestEnemy);
         }
      }

      // Each living hero with the Intimidating passive gives every enemy a resist roll against
      // status effect 1: 5% base, halved for a mini boss, quartered for a major boss, plus Charm
      // to the power 0.333 divided by 100. Example: a normal enemy against Charm 1000 resists with
      // about 0.05 + 10/100 = 0.15.
      foreach(HeroScript hero in livingHeroes()){
         if (hero.heroData.HasPassive("Intimidating")) {
            foreach (EnemyScript enemy in enemies) {
               float resistChance = 0.05f;
               if (enemy.isMiniBoss) {
                  resistChance *= 0.5f;
               }
               if (enemy.isMajorBoss) {
                  resistChance *= 0.25f;
               }
               resistChance += (float) (Math.Pow(hero.heroData.Charm().toDouble(), 0.333) / 100);
               if (!enemy.StatusEffectResisted(1, resistChance)) {
                  enemy.AddStatusEffect(1);
                  TextScript.ShowTempLabel("Intimidation!", 1.5f);
               }
            }
         }
      }

      // Set last, so the first Update after init starts the cycle at slot 0.
      CurrentState = WAITING_FOR_NEXT_TURN;
      SetHeroHealthText();

      // In the giants timeline each enemy's health image is moved within its sibling order,
      // darkened, and placed at 70% of the enemy's height.
      if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_GIANTS)){
         foreach(EnemyScript enemy in enemies){
            Transform t = enemy.transform.Find("ImageEnemyHealth").transform;
            t.SetSiblingIndex(6);
            t.GetComponent<Image>().color = new Color(.15f, .15f, .15f, .5f);
            RectTransform r = t.transform.GetComponent<RectTransform>();
            r.anchoredPosition = new Vector2(0f, enemy.transform.GetComponent<RectTransform>().sizeDelta.y * .7f);
         }
      }
   }
   public static void SetCurrentHero(HeroScript h){
      CurrentHero = h;
   }
   public static void SetHeroHealthText(){
      foreach(HeroScript hero in heroes){
         hero.SetHealthText();
      }
   }
   public static bool WaitingForPlayerAction(){
      // True only in the five states where the game is waiting for the player to choose an action
      // or a target.
      if(CurrentState == WAITING_FOR_ATTACK_TARGET || CurrentState == WAITING_FOR_CHOICE || CurrentState == WAITING_FOR_CONSUMABLE_CHOICE || CurrentState == WAITING_FOR_CONSUMABLE_TARGET || CurrentState == WAITING_FOR_SKILL_TARGET){
         return true;
      }else{
         return false;
      }
   }
   public static void Update(float deltaTime){
      // Once the counter crosses 2 seconds, every enemy's name label is hidden; later frames skip
      // this block.
      if(secondsSinceStart < 2){
         secondsSinceStart += deltaTime;
         if(secondsSinceStart >= 2){
            foreach(EnemyScript enemy in enemies){
               if (enemy != null && enemy.gameObject != null) {
                  enemy.transform.Find("TextName").gameObject.SetActive(false);
               }
            }
         }
      }

      // Turns HEROES_DEAD into the losing run end once; RUN_COMPLETE then stops all later frames
      // at the check below.
      if(CurrentState == HEROES_DEAD && !fightIsOver){
         PrimaryData.ShowRunEnd(true);
         CurrentState = RUN_COMPLETE;
         fightIsOver = true;
         return;
      }

      // Nothing advances after the run ends or while secondsToSetNew is above 0.
      if(CurrentState == RUN_COMPLETE || PrimaryData.secondsToSetNew > 0){
         return;
      }

      if(enemies != null){
         // A dead boss waits 5 seconds at speed 1 (2.5 at speed 2) before its win is handled; the
         // return means only one boss is handled per frame and the countdown loop below does not
         // run that frame.
         if(CurrentState == BATTLE_OVER){
            foreach(EnemyScript e in enemies){
               if((e.isMajorBoss || e.isMiniBoss) && e.ticksSinceDead >= 5f / PrimaryData.SpeedMultiplier){
                  // A major boss ends the run as a win and records progress for the current
                  // Level.level: sub-boss flags, unlocked recruits, TownScript.BossNumBeaten and
                  // the highest level reached per area.
                  if(e.isMajorBoss){
                     PrimaryData.ShowRunEnd(false);
                     CurrentState = RUN_COMPLETE;
                     if (Level.level == Level.FOREST_SUBBOSS){
                        PrimaryData.forestSubBossBeaten = true;
                     }
                     if (Level.level == Level.FOREST_SUBBOSS_2){
                        PrimaryData.forestSubBossBeaten2 = true;
                     }
                     if (Level.level == Level.FOREST2){
                        if (!RecruitmentBuildingScript.ForestUnlocked) {
                           TextScript.ShowTempLabel("Forest Recruits Now Unlocked!!", 3);
                           RecruitmentBuildingScript.ForestUnlocked = true;
                           TownScript.BossNumBeaten = 1;
                        }
                        // Raises the highest forest level to 11 plus 3 per dimension warp, never
                        // lowering it; with 2 warps that is 17. The graveyard, factory (16) and
                        // mushroom (21) checks below follow the same rule.
                        if (PrimaryData.highestForestLevel < 11 + 3 * PrimaryData.timesDimensionWarped) {
                           PrimaryData.highestForestLevel = 11 + (int) (3 * PrimaryData.timesDimensionWarped);
                        }
                     }
                     if(Level.level == Level.GRAVEYARD_SUBBOSS){
                        PrimaryData.graveyardSubBossBeaten = true;
                     }
                     if(Level.level == Level.GRAVEYARD_SUBBOSS_2){
                        PrimaryData.graveyardSubBossBeaten2 = true;
                     }
                     if(Level.level == Level.GRAVEYARD){
                        TextScript.ShowTempLabel("Graveyard Recruits Now Unlocked!!", 3);
                        RecruitmentBuildingScript.GraveyardUnlocked = true;
                        TownScript.BossNumBeaten = 2;
                        if (PrimaryData.highestGraveyardLevel < 11 + 3 * PrimaryData.timesDimensionWarped) {
                           PrimaryData.highestGraveyardLevel = 11 + (int)(3 * PrimaryData.timesDimensionWarped);
                        }
                     }
                     if (Level.level == Level.FACTORY_SUBBOSS){
                        PrimaryData.factorySubBossBeaten = true;
                     }
                     if (Level.level == Level.FACTORY_SUBBOSS_2){
                        PrimaryData.factorySubBossBeaten2 = true;
                     }
                     if(Level.level == Level.FACTORY){
                        TextScript.ShowTempLabel("Factory Recruits Now Unlocked!!", 3);
                        RecruitmentBuildingScript.FactoryUnlocked = true;
                        TownScript.BossNumBeaten = 3;
                        if (PrimaryData.highestFactoryLevel < 16 + 3 * (PrimaryData.timesDimensionWarped)) {
                           PrimaryData.highestFactoryLevel = 16 + (int) (3 * PrimaryData.timesDimensionWarped);
                        }
                     }
                     if (Level.level == Level.MUSHROOM_SUBBOSS){
                        PrimaryData.mushroomSubBossBeaten = true;
                     }else if (Level.level == Level.MUSHROOM_SUBBOSS_2){
                        PrimaryData.mushroomSubBossBeaten2 = true;
                     }else if (Level.level == Level.MUSHROOM){
                        RecruitmentBuildingScript.MagicUnlocked = true;
                        TownScript.BossNumBeaten = 4;
                        if (PrimaryData.highestMushroomLevel < 21 + 3 * (PrimaryData.timesDimensionWarped)) {
                           PrimaryData.highestMushroomLevel = 21 + (int) (3 * PrimaryData.timesDimensionWarped);
                        }
                     }
                     if (Level.level == Level.VOLCANO_SUBBOSS) {
                        PrimaryData.volcanoSubBossBeaten = true;
                     } else if (Level.level == Level.VOLCANO_SUBBOSS_2) {
                        PrimaryData.volcanoSubBossBeaten2 = true;
                     } else if (Level.level == Level.VOLCANO) {
                        TownScript.BossNumBeaten = 5;
                        // From the volcano on, the highest level is set to Level.totalLevels + 1
                        // instead of a warp-based value.
                        if (PrimaryData.highestVolcanoLevel < Level.totalLevels + 1) {
                           PrimaryData.highestVolcanoLevel = Level.totalLevels + 1;
                        }
                     }
                     if (Level.level == Level.LAKE_SUBBOSS) {
                        PrimaryData.lakeSubBossBeaten = true;
                     } else if (Level.level == Level.LAKE_SUBBOSS_2) {
                        PrimaryData.lakeSubBossBeaten2 = true;
                     } else if (Level.level == Level.LAKE) {
                        TownScript.BossNumBeaten = 6;
                        if (PrimaryData.highestLakeLevel < Level.totalLevels + 1) {
                           PrimaryData.highestLakeLevel = Level.totalLevels + 1;
                        }
                     } else if (Level.level == Level.DW_BOSS) {
                        PrimaryData.dwBossBeaten = true;
                     }
                     if(Level.level == Level.SPACE) {
                        PrimaryData.spaceBossBeaten = true;
                        if (PrimaryData.highestSpaceLevel < Level.totalLevels + 1) {
                           PrimaryData.highestSpaceLevel = Level.totalLevels + 1;
                        }
                     }
                     if (Level.level == Level.CASTLE) {
                        PrimaryData.castleBossBeaten = true;
                        TownScript.BossNumBeaten = 7;
                        if (PrimaryData.highestCastleLevel < Level.totalLevels + 1) {
                           PrimaryData.highestCastleLevel = Level.totalLevels + 1;
                        }
                     }
                     if (Level.level == Level.DRAGON){
                        PrimaryData.dragonsBeaten += 1;
                        // The check and the assigned value agree, since 3 * (w + 17) equals 51 +
                        // 3w; with 1 warp the level becomes 54.
                        if (PrimaryData.highestDragonLevel < 3 * (PrimaryData.timesDimensionWarped + 17)) {
                           PrimaryData.highestDragonLevel = 51 + (int) (3 * PrimaryData.timesDimensionWarped);
                        }
                        RecruitmentBuildingScript.NestUnlocked = true;
                        // The unlock message and the town flag only fire for the first eight
                        // dragons beaten.
                        if(PrimaryData.dragonsBeaten <= 8){
                           TextScript.ShowTempLabel("A new dragon has been unlocked!", 4);
                           TownScript.justUnlockedDragon = true;
                        }
                     }
                  }else{
                     // A mini boss does not end the run; it reports a normal win after its wait.
                     PrimaryData.BeatEnemy();
                  }
                  return;
               }
            }
            // Because of the break, only the first done enemy in the list gains time each frame. A
            // normal enemy reports the win after 0.7 seconds at speed 1; a boss is left to the
            // loop above once it reaches its own wait.
            foreach(EnemyScript e in enemies){
               if(e.done){
                  e.ticksSinceDead += deltaTime;
                  if (!e.isMajorBoss && !e.isMiniBoss && e.ticksSinceDead >= 0.7f / PrimaryData.SpeedMultiplier){
                     PrimaryData.BeatEnemy();
                  }
                  break;
               }
            }
         }else{
            // An empty enemy list counts as all dead. Every hero ends its turn before the state
            // becomes BATTLE_OVER.
            bool allEnemiesDead = true;
            foreach(EnemyScript e in enemies){
               if(!e.done){
                  allEnemiesDead = false;
               }
            }
            if(allEnemiesDead){
               foreach(HeroScript hero in heroes){
                  hero.EndTurn();
               }
               CurrentState = BATTLE_OVER;
            }

            if(CurrentState == WAITING_FOR_NEXT_TURN){
               if(delayToNextAction > 0){
                  // Counts down with Unity's frame time scaled by SpeedMultiplier rather than the
                  // deltaTime argument.
                  delayToNextAction -= UnityEngine.Time.deltaTime * PrimaryData.SpeedMultiplier;
               }else{
                  // Wraps to slot 0 after the last slot, so the same order repeats each round.
                  currentTurnIndex++;
                  if(currentTurnIndex >= turnOrder.Count){
                     currentTurnIndex = 0;
                  }
                  if(turnOrder[currentTurnIndex].e != null && !turnOrder[currentTurnIndex].e.done){
                     // TakeTurn runs before ENEMY_ACTING is assigned, so any state it sets during
                     // the call is replaced here.
                     turnOrder[currentTurnIndex].e.TakeTurn();
                     CurrentState = ENEMY_ACTING;
                  }else{
                     if(turnOrder[currentTurnIndex].h != null && turnOrder[currentTurnIndex].h.heroData.IsAlive()){
                        CurrentState = HERO_ACTING;
                        turnOrder[currentTurnIndex].h.StartTurn(0);
                     }else{
                        // A dead or empty slot keeps WAITING_FOR_NEXT_TURN, and because the delay
                        // is already used up, the next frame moves straight on.
                        CurrentState = WAITING_FOR_NEXT_TURN;
                     }
                  }
               }
            }
         }
      }
   }
}
