/*
 * Sets up a hero's stats, health, mana and status effects, either from fixed defaults or by
 * copying another hero. It also keeps per-class unlock and best-level records in two parallel
 * PrimaryData lists. HighLevelCheck either raises the stored level of a known class and shows rank
 * or achievement notices, or registers a new class and announces the recruit. The remaining
 * methods read those records, tick down recovery time and test class groups.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class HeroData {
	
	public void Refresh(){
		// Stats are recalculated before health and mana are refilled to their maxima.
		CalculateStats();
		
		currentHealth = new IdleNumber(MaxHealth());
		currentMana = new IdleNumber(MaxMana());
		
		statusEffects = new List<StatusEffect>();
		
	}
	
	public void init(){
		
		element = new ElementalTrait(1);
		
		Level = 1;
		
		baseStrength = new IdleNumber(5);
		baseAgility = new IdleNumber(5);
		baseCharm = new IdleNumber(5);
		baseLuck = new IdleNumber(5);
		baseIntelligence = new IdleNumber(5);
		baseVitality = new IdleNumber(5);
		baseSpirit = new IdleNumber(5);
		
		setSpriteSheet("Sheet1");
		
		currentHealth = new IdleNumber(MaxHealth());
		currentMana = new IdleNumber(MaxMana());
		
		currentXP = new IdleNumber(0);
		currentRunXP = new IdleNumber(0);
		
		statusEffects = new List<StatusEffect>();
		
	}
	
	public void init(HeroData source){
		
		// Base stats, XP, equipment and skill are assigned straight from the source, while
		// element, health and mana are built as new objects from the source's values.
		baseStrength = source.baseStrength;
		baseAgility = source.baseAgility;
		baseCharm = source.baseCharm;
		baseLuck = source.baseLuck;
		baseIntelligence = source.baseIntelligence;
		baseVitality = source.baseVitality;
		baseSpirit = source.baseSpirit;
		
		currentXP = source.currentXP;
		
		Level = source.Level;
		
		heroRarity = source.heroRarity;
		
		characterName = source.characterName;
		characterClass = source.characterClass;
		
		element = new ElementalTrait(source.element.trait);
		
		weapon = source.weapon;
		armor = source.armor;
		helmet = source.helmet;
		shield = source.shield;
		accessory = source.accessory;
		boots = source.boots;
		Skill = 	source.Skill;
		
		currentHealth = new IdleNumber(source.currentHealth);
		currentMana = new IdleNumber(source.currentMana);
		
		setSpriteSheet(source.spriteSheetName);
		
		statusEffects = new List<StatusEffect>();
		
	}
	
	public static void HighLevelCheck(HeroData h){
        AchievementsScript.googleAchievementCheck(h.classNum);

		// Index a in unlockedHeroClasses pairs with index a in unlockedHeroLevels, and both lists
		// are appended together below.
		for (int a = 0; a < PrimaryData.unlockedHeroClasses.Count; a++){
			if (PrimaryData.unlockedHeroClasses[a] == h.classNum){
				// The stored level only rises: a level-8 hero of a class recorded at 12 changes
				// nothing here.
				if (PrimaryData.unlockedHeroLevels[a] < h.Level){
					PrimaryData.unlockedHeroLevels[a] = (int)h.Level;
					
					// Reaching 10, 25 or 50 shows a rank notice, 100 shows an achievement notice,
					// and any other new high level is recorded without a label.
					if ((int)h.Level == 10 ||
                        (int)h.Level == 25 ||
                        (int)h.Level == 50){
						TextScript.ShowTempLabel("New Hero Rank Unlocked!!", 3);
						TownScript.showAchievementExclam = true;
					}
                    else if ((int)h.Level == 100){
						TextScript.ShowTempLabel("New Achievement Unlocked!!", 3);
						TownScript.showAchievementExclam = true;
					}
					
					AccoladesScript.AchievementCheck(40);
					
				}
				
				AchievementsScript.SetMultipliers();
				
				// Returning here keeps known classes out of the new-recruit path below.
				return;	
			}
		}
		
		TownScript.ShowAchievementExclam();
		
		TextScript.ShowTempLabel("New Recruit Unlocked!!", 3);
		
		TownScript.GlobalSetNotice(true);
		
		// The list is created on first use.
		if (TownScript.NewCollectionItems == null){
			TownScript.NewCollectionItems = new List<string>();	
		}
		
		TownScript.NewCollectionItems.Add(h.ClassName());
		
		PrimaryData.unlockedHeroClasses.Add(h.classNum);
		PrimaryData.unlockedHeroLevels.Add((int)h.Level);
		
		AchievementsScript.SetMultipliers();
		
		AchievementsScript.googleAchievementCheck(h.classNum);
		
		AccoladesScript.AchievementCheck(10);
		
		AccoladesScript.AchievementCheck(40);
		
	}
	
	/// <summary>
	/// Returns the best recorded level for this hero's class, or 0 if the class has no entry.
	/// </summary>
	public int HighLevel(){
		
		for (int a = 0; a < PrimaryData.unlockedHeroLevels.Count; a++){
			if (PrimaryData.unlockedHeroClasses[a] == classNum){
				return PrimaryData.unlockedHeroLevels[a];
			}
		}
		
		return 0;
		
	}
	
	public void UpdateRecovery(float seconds){
		// The countdown runs only while time remains and may end below zero, since 0.5 seconds
		// left minus a 1-second step gives -0.5.
		if (secondsToRecover > 0){
			secondsToRecover -= seconds;
		}
	}
	
	public bool isBeast(){
		// Any class whose ClassType is 5 also passes, in both this test and isDragon.
		return (classNum == CLASS_NATURE_WOLF ||
		classNum == CLASS_NATURE_BOAR ||
		classNum == CLASS_NATURE_ARCTIC_WOLF ||
		classNum == CLASS_GIANT_SPIDER ||
		classNum == CLASS_COCKATRICE||
		classNum == CLASS_UNICORN||
		classNum == CLASS_COBRA||
		classNum == CLASS_MUSHROOM||
		classNum == CLASS_BEAR||
		classNum == CLASS_LION||
		classNum == CLASS_TOAD||
		ClassType(classNum) == 5);
	}
	
	public bool isDragon(){
		return (
		   classNum == CLASS_DRAGOON ||
		   classNum == CLASS_GHOST_DRAGON ||
		   classNum == CLASS_GREEN_DRAGON ||
		   classNum == CLASS_LIGHT_DRAGON||
		   classNum == CLASS_RED_DRAGON||
           classNum == CLASS_HYDRA||
		   classNum == CLASS_DARK_DRAGON||
		   classNum == CLASS_METAL_DRAGON||
		   ClassType(classNum) == 5);
		
	}
	
}
