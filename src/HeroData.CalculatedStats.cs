/*
 * Computes a hero's five primary stats: charm, vitality, luck, spirit and intelligence. Each stat
 * method follows the same pipeline. It first sums flat stat points and gemstone percentages from
 * AllEquipment. It then folds a chain of conditional factors into a single float multiplier:
 * status effects, TP bonus, rank bonuses, area passives, party passives, inventory tablets,
 * timelines and a wizard power. Finally it multiplies base-plus-equipment by that multiplier, the
 * gem multiplier, an achievement multiplier and a statue multiplier to build an IdleNumber. The
 * methods only read state from the hero, its party list, the inventory and other global scripts,
 * so they can be called in any order and recomputed at any time.
 */
using System.Collections.Generic;
using System.Linq;
public partial class HeroData
{//------------------------------------------------------------------------------------

    //These are the primary stats for re.legion characters
    public IdleNumber calculatedCharm()
    {//------------------------------------------------------------------------------------

        //Equipment
        double extraValueByEquipment = 0;
        // Gem bonuses are whole percentages added onto 1, so gems giving 10 and 5 make this 1.15;
        // the result is applied once at the end rather than per item.
        double multByEquipment = 1;
        // Every non-null slot from AllEquipment is visited, including the skill gem, so that gem's
        // own stat points and gemstone count here too.
        foreach(Item item in AllEquipment())
        {
            extraValueByEquipment += item.netCharm();
            if(item.gemstone != null)
            {
                multByEquipment+=item.gemstone.CharmBonus() / 100d;
            }
        }
        // Equipment points are counted twice: once as a percent on the multiplier and once as flat
        // points added to the base at the end. For example, 20 points with base 100 give
        // (100+20)*1.2 = 144 before any other factor.
        float multiplier = 1 + (float)(extraValueByEquipment/100);

        // Each HOLIDAY_CHEER entry in statusEffects raises the factor by one. With two entries the
        // multiplier is tripled; with none the block is skipped and nothing changes.
        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+1;
        }
        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.SONG_OF_HEROES).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=1+(float)(statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+0.5);
        }

        // From here on every step multiplies, so the order of these blocks only affects float
        // rounding, not the result.
        multiplier*=TPBonusMultiplier();

        // Each rank bonus needs both the level threshold (10, 25, 50) and an exact "Charm" string
        // match. If two rank slots name the same stat, both factors apply, e.g. 0.2 and 0.3 give
        // 1.2*1.3 = 1.56.
        if(HighLevel() >= 10 && Rank1Stat == "Charm")
        {multiplier *= 1+Rank1Bonus;}
        if(HighLevel() >= 25 && Rank2Stat == "Charm")
        {multiplier *= 1+Rank2Bonus;}
        if(HighLevel() >= 50 && Rank3Stat == "Charm")
        {multiplier *= 1+Rank3Bonus;}

        // Area passives check the current area level. Night Mastery applies only in areas 7 to 9,
        // and Friend of the Forest only in areas 1 to 3. Both apply to this hero's own passives,
        // not to allies'.
        if(HasPassive("Night Mastery"))
        {if(PrimaryData.AreaLevel()==7 || PrimaryData.AreaLevel()==8 || PrimaryData.AreaLevel()==9)
            {
                multiplier *= 1.5f;
            }

        }

        if(HasPassive("Friend of the Forest"))
        {if(PrimaryData.AreaLevel()==1 || PrimaryData.AreaLevel()==2 || PrimaryData.AreaLevel()==3)
            {
                multiplier *= 1.5f;
            }

        }

        // Either the class-type test or a skill gem whose name contains "Machine" enables this
        // bonus.
        if(ClassType(classNum) == 4 || GemSkillName().Contains("Machine")){
            // Each gadgeteer in the party multiplies by 1.1 separately. Two gadgeteers give 1.21,
            // and if this hero is a gadgeteer it counts itself.
            foreach(HeroData allies in PrimaryData.HeroList())
            {
                if(allies.classNum == CLASS_GADGETEER)
                {
                    multiplier*= 1.1f;
                }
            }
        }

        // The party loop has no self check, so this hero's own passive counts. Each ally with both
        // passives contributes 1.2*1.15 = 1.38.
        if(ClassType(classNum) == 3){
            //undead
            foreach(HeroData allies in PrimaryData.HeroList())
            {
                if(allies.HasPassive("Undead, Halloween Spirit"))
                {
                    multiplier*= 1.2f;
                }
                if(allies.HasPassive("Spirit of the Season"))
                {
                    multiplier*= 1.15f;
                }
            }
        }

        // A null inventory skips tablets entirely; an empty one leaves tempMul at 1.
        if(InventoryScript.inventory!=null)
        {
            float tempMul = 1;
            // Tablet bonuses add into tempMul and are applied as a single factor, so two tablets
            // adding 0.6 and 1 give 2.6, not 1.6*2.
            for(int i = 0; i < InventoryScript.inventory.Count;i++)
            {
                if(InventoryScript.inventory[i]._name == "Tablet of Ascension")
                {
                    // Scales with highestDimension. At dimension 3 with a tier value of 2, this
                    // adds 3*2/10 = 0.6, and at dimension 0 it adds nothing.
                    tempMul+=(float)(PrimaryData.highestDimension * InventoryScript.inventory[i].tabletTierValue() / 10d);
                }
                else if(InventoryScript.inventory[i]._name == "Class Tablet" && InventoryScript.inventory[i].bonusLevel == classNum)
                {
                    // Only a class tablet whose bonusLevel equals this hero's classNum counts; the
                    // others are ignored by the else-if.
                    tempMul+=(float)(InventoryScript.inventory[i].tabletTierValue());
                }
            }
            multiplier*=tempMul;
        }

        // The full-moon timeline doubles the stat for the same class set that the undead loop
        // uses, plus three wolf-type classes.
        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON))
        {
            if(ClassType(classNum)==3 || classNum == CLASS_NATURE_WOLF || classNum == CLASS_NATURE_ARCTIC_WOLF || classNum == CLASS_WEREWOLF)
            {multiplier *= 2;}
        }

        // Wizard power 8's percent is a fraction added to 1, so a value of 0.25 gives 1.25.
        if(WizardPower.PowerIsActive(8))
        {
            multiplier *= (float)(WizardPower.PowerPercent(8) + 1);
        }




        // The final value is (base + flat equipment) × multiplier × gem multiplier × achievement
        // multiplier × statue multiplier. The float multiplier is widened to double here, and the
        // statue factor is looked up from the shared statue level for this stat.
        return new IdleNumber((baseCharm.toDouble() + extraValueByEquipment) * multiplier * multByEquipment * AchievementsScript.CharmMultiplier * TempleTimeScript.StatueCharmMultiplier(PrimaryData.StatueLevelCharm));
    }

    /// <summary>
    /// Same pipeline as charm, with vitality-specific steps added: butterfly wings, lycanthropy and
    /// party-wide pump-up passives.
    /// </summary>
    public IdleNumber calculatedVitality()
    {//------------------------------------------------------------------------------------
        //Equipment
        double extraValueByEquipment = 0;
        // Uses each gemstone's VitalityBonus percentages, combined additively as in charm.
        double multByEquipment = 1;
        foreach(Item item in AllEquipment())
        {
            extraValueByEquipment += item.netVitality();
            if(item.gemstone != null)
            {
                multByEquipment+=item.gemstone.VitalityBonus() / 100d;
            }
        }
        float multiplier = 1 + (float)(extraValueByEquipment/100);

        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+1;
        }
        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.SONG_OF_HEROES).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=1+(float)(statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+0.5);
        }

        multiplier*=TPBonusMultiplier();

        // Needs all three conditions: the butterfly class, a non-null accessory and an accessory
        // named exactly "Butterfly Wings". The accessory is checked for null before its name is
        // read.
        if(classNum==CLASS_BUTTERFLY && accessory != null && accessory._name=="Butterfly Wings")
        {multiplier *= 5;}

        if(HighLevel() >= 10 && Rank1Stat == "Vitality")
        {multiplier *= 1+Rank1Bonus;}
        if(HighLevel() >= 25 && Rank2Stat == "Vitality")
        {multiplier *= 1+Rank2Bonus;}
        if(HighLevel() >= 50 && Rank3Stat == "Vitality")
        {multiplier *= 1+Rank3Bonus;}

        if(HasPassive("Night Mastery"))
        {if(PrimaryData.AreaLevel()==7 || PrimaryData.AreaLevel()==8 || PrimaryData.AreaLevel()==9)
            {
                multiplier *= 1.5f;
            }

        }

        if(HasPassive("Friend of the Forest"))
        {if(PrimaryData.AreaLevel()==1 || PrimaryData.AreaLevel()==2 || PrimaryData.AreaLevel()==3)
            {
                multiplier *= 1.5f;
            }

        }

        // Skill is checked for null before its name is read. The 1.3 factor also requires the
        // sprite sheet name "Werewolf".
        if(Skill != null && Skill.skillname.Contains("Lycanthropy") && spriteSheetName=="Werewolf")
        {multiplier *= 1.3f;}

        // This loop has no self check, so each party member with these passives, including this
        // hero, multiplies separately. An ally with both Pump Up passives gives 1.15*1.3 = 1.495.
        foreach(HeroData allies in PrimaryData.HeroList())
        {
            if(allies.HasPassive("Pump Up"))
            {
                multiplier *= 1.15f;
            }
            if(allies.HasPassive("Pump Up II"))
            {
                multiplier *= 1.3f;
            }
            if(allies.HasPassive("Spirit of the Season"))
            {
                multiplier*= 1.15f;
            }
        }


        // Unlike charm, Spirit of the Season is already applied for every class in the loop above,
        // so this undead loop checks only the Halloween passive.
        if(ClassType(classNum) == 3){
            //undead
            foreach(HeroData allies in PrimaryData.HeroList())
            {
                if(allies.HasPassive("Undead, Halloween Spirit"))
                {
                    multiplier*= 1.2f;
                }
            }
        }

        // The gadgeteer bonus comes after the party loops here, but since every step multiplies,
        // the result is the same as in charm.
        if(ClassType(classNum) == 4 || GemSkillName().Contains("Machine")){
            foreach(HeroData allies in PrimaryData.HeroList())
            {
                if(allies.classNum == CLASS_GADGETEER)
                {
                    multiplier*= 1.1f;
                }
            }
        }



        // Vitality uses the same tablets as charm: Ascension and the matching Class Tablet.
        if(InventoryScript.inventory!=null)
        {
            float tempMul = 1;
            for(int i = 0; i < InventoryScript.inventory.Count;i++)
            {
                if(InventoryScript.inventory[i]._name == "Tablet of Ascension")
                {
                    tempMul+=(float)(PrimaryData.highestDimension * InventoryScript.inventory[i].tabletTierValue() / 10d);
                }
                else if(InventoryScript.inventory[i]._name == "Class Tablet" && InventoryScript.inventory[i].bonusLevel == classNum)
                {
                    tempMul+=(float)(InventoryScript.inventory[i].tabletTierValue());
                }
            }
            multiplier*=tempMul;
        }

        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON))
        {
            if(ClassType(classNum)==3 || classNum == CLASS_NATURE_WOLF || classNum == CLASS_NATURE_ARCTIC_WOLF || classNum == CLASS_WEREWOLF)
            {multiplier *= 2;}
        }

        if(WizardPower.PowerIsActive(8))
        {
            multiplier *= (float)(WizardPower.PowerPercent(8) + 1);
        }

        // Combines the same five factors as charm, using vitality's achievement multiplier and
        // statue level.
        return new IdleNumber((baseVitality.toDouble() + extraValueByEquipment) * multiplier * multByEquipment * AchievementsScript.VitalityMultiplier * TempleTimeScript.StatueVitalityMultiplier(PrimaryData.StatueLevelVitality));

    }

    /// <summary>
    /// Same structure as charm, but rank bonuses are applied after the class-based bonuses and
    /// there is no Spirit of the Season step.
    /// </summary>
    public IdleNumber calculatedLuck()
    {//------------------------------------------------------------------------------------
        //Equipment
        double extraValueByEquipment = 0;
        double multByEquipment = 1;
        foreach(Item item in AllEquipment())
        {
            extraValueByEquipment += item.netLuck();
            if(item.gemstone != null)
            {
                multByEquipment+=item.gemstone.LuckBonus() / 100d;
            }
        }
        float multiplier = 1 + (float)(extraValueByEquipment/100);

        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+1;
        }
        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.SONG_OF_HEROES).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=1+(float)(statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+0.5);
        }

        multiplier*=TPBonusMultiplier();

        if(HasPassive("Night Mastery"))
        {if(PrimaryData.AreaLevel()==7 || PrimaryData.AreaLevel()==8 || PrimaryData.AreaLevel()==9)
            {
                multiplier *= 1.5f;
            }

        }

        if(HasPassive("Friend of the Forest"))
        {if(PrimaryData.AreaLevel()==1 || PrimaryData.AreaLevel()==2 || PrimaryData.AreaLevel()==3)
            {
                multiplier *= 1.5f;
            }

        }

        // Each party gadgeteer multiplies luck by 1.1, as in the other stats.
        if(ClassType(classNum) == 4 || GemSkillName().Contains("Machine")){
            foreach(HeroData allies in PrimaryData.HeroList())
            {
                if(allies.classNum == CLASS_GADGETEER)
                {
                    multiplier*= 1.1f;
                }
            }
        }

        if(ClassType(classNum) == 3){
            //undead
            foreach(HeroData allies in PrimaryData.HeroList())
            {
                if(allies.HasPassive("Undead, Halloween Spirit"))
                {
                    multiplier*= 1.2f;
                }
            }
        }


        // The rank checks use "Luck" as the stat name; the thresholds are the same 10, 25 and 50.
        if(HighLevel() >= 10 && Rank1Stat == "Luck")
        {multiplier *= 1+Rank1Bonus;}
        if(HighLevel() >= 25 && Rank2Stat == "Luck")
        {multiplier *= 1+Rank2Bonus;}
        if(HighLevel() >= 50 && Rank3Stat == "Luck")
        {multiplier *= 1+Rank3Bonus;}

        if(InventoryScript.inventory!=null)
        {
            float tempMul = 1;
            for(int i = 0; i < InventoryScript.inventory.Count;i++)
            {
                if(InventoryScript.inventory[i]._name == "Tablet of Ascension")
                {
                    tempMul+=(float)(PrimaryData.highestDimension * InventoryScript.inventory[i].tabletTierValue() / 10d);
                }
                else if(InventoryScript.inventory[i]._name == "Class Tablet" && InventoryScript.inventory[i].bonusLevel == classNum)
                {
                    tempMul+=(float)(InventoryScript.inventory[i].tabletTierValue());
                }
            }
            multiplier*=tempMul;
        }


        // Full moon and wizard power come last, as in the other stats.
        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON))
        {
            if(ClassType(classNum)==3 || classNum == CLASS_NATURE_WOLF || classNum == CLASS_NATURE_ARCTIC_WOLF || classNum == CLASS_WEREWOLF)
            {multiplier *= 2;}
        }

        if(WizardPower.PowerIsActive(8))
        {
            multiplier *= (float)(WizardPower.PowerPercent(8) + 1);
        }

        return new IdleNumber((baseLuck.toDouble() + extraValueByEquipment) * multiplier * multByEquipment * AchievementsScript.LuckMultiplier * TempleTimeScript.StatueLuckMultiplier(PrimaryData.StatueLevelLuck));
    }

    /// <summary>
    /// Spirit adds party resonance and haste passives, the Tablet of the Magi and the Magi timeline
    /// to the common pipeline.
    /// </summary>
    public IdleNumber calculatedSpirit()
    {//------------------------------------------------------------------------------------
        //Equipment
        double extraValueByEquipment = 0;
        double multByEquipment = 1;
        foreach(Item item in AllEquipment())
        {
            extraValueByEquipment += item.netSpirit();
            if(item.gemstone != null)
            {
                multByEquipment+=item.gemstone.WisdomBonus() / 100d;
            }
        }
        float multiplier = 1 + (float)(extraValueByEquipment/100);

        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+1;
        }
        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.SONG_OF_HEROES).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=1+(float)(statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+0.5);
        }

        multiplier*=TPBonusMultiplier();

        if(HasPassive("Night Mastery"))
        {if(PrimaryData.AreaLevel()==7 || PrimaryData.AreaLevel()==8 || PrimaryData.AreaLevel()==9)
            {
                multiplier *= 1.5f;
            }

        }

        if(HasPassive("Friend of the Forest"))
        {if(PrimaryData.AreaLevel()==1 || PrimaryData.AreaLevel()==2 || PrimaryData.AreaLevel()==3)
            {
                multiplier *= 1.5f;
            }

        }

    // The resonance passives have an allies != this check, so a hero never boosts its own spirit
    // with them. Unnatural Haste and Spirit of the Season have no such check and count the hero
    // itself.
    foreach(HeroData allies in PrimaryData.HeroList())
    {
        if(allies != this && allies.HasPassive("Spiritual Resonance"))
        {
            multiplier *= 1.2f;
        }
        if(allies != this && allies.HasPassive("Spiritual Resonance II"))
        {
            multiplier *= 1.4f;
        }
        if(allies.HasPassive("Unnatural Haste"))
        {
            multiplier *= 1.15f;
        }
        if(allies.HasPassive("Spirit of the Season"))
        {
            multiplier*= 1.15f;
        }
    }

    if(ClassType(classNum) == 3){
        //undead
        foreach(HeroData allies in PrimaryData.HeroList())
        {
            if(allies.HasPassive("Undead, Halloween Spirit"))
            {
                multiplier*= 1.2f;
            }
        }
    }

    if(ClassType(classNum) == 4 || GemSkillName().Contains("Machine")){
        foreach(HeroData allies in PrimaryData.HeroList())
        {
            if(allies.classNum == CLASS_GADGETEER)
            {
                multiplier*= 1.1f;
            }
        }
    }


        if(HighLevel() >= 10 && Rank1Stat == "Spirit")
        {multiplier *= 1+Rank1Bonus;}
        if(HighLevel() >= 25 && Rank2Stat == "Spirit")
        {multiplier *= 1+Rank2Bonus;}
        if(HighLevel() >= 50 && Rank3Stat == "Spirit")
        {multiplier *= 1+Rank3Bonus;}

        else if(SkillB!=null)
        {

            if(SkillB.skillname.Contains("Molecular Runes") || GemSkillName().Contains("Molecular Runes"))
            {multiplier *= 1.1f;}
        }

        if(InventoryScript.inventory!=null)
        {
            float tempMul = 1;
            for(int i = 0; i < InventoryScript.inventory.Count;i++)
            {
                // Tablet of the Magi adds its tier value directly, with no dimension scaling. It
                // is tested first, so an item with that name is never checked against the other
                // two names.
                if(InventoryScript.inventory[i]._name == "Tablet of the Magi")
                {
                    tempMul+=(float)(InventoryScript.inventory[i].tabletTierValue());
                }
                else if(InventoryScript.inventory[i]._name == "Tablet of Ascension")
                {
                    tempMul+=(float)(PrimaryData.highestDimension * InventoryScript.inventory[i].tabletTierValue() / 10d);
                }
                else if(InventoryScript.inventory[i]._name == "Class Tablet" && InventoryScript.inventory[i].bonusLevel == classNum)
                {
                    tempMul+=(float)(InventoryScript.inventory[i].tabletTierValue());
                }
            }
            multiplier*=tempMul;
        }

        // The Magi timeline multiplies spirit by 10, independent of class; only this stat uses it.
        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_MAGI))
        {multiplier *= 10;}

        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON))
        {
            if(ClassType(classNum)==3 || classNum == CLASS_NATURE_WOLF || classNum == CLASS_NATURE_ARCTIC_WOLF || classNum == CLASS_WEREWOLF)
            {multiplier *= 2;}
        }

        if(WizardPower.PowerIsActive(8))
        {
            multiplier *= (float)(WizardPower.PowerPercent(8) + 1);
        }

        // Same final combination, using the spirit achievement multiplier and spirit statue level.
        return new IdleNumber((baseSpirit.toDouble() + extraValueByEquipment) * multiplier * multByEquipment * AchievementsScript.SpiritMultiplier * TempleTimeScript.StatueSpiritMultiplier(PrimaryData.StatueLevelSpirit));
    }

    /// <summary>
    /// Intelligence follows the common pipeline with one extra party passive, Ancient Knowledge.
    /// </summary>
    public IdleNumber calculatedIntelligence()
    {//------------------------------------------------------------------------------------
        //Equipment
        double extraValueByEquipment = 0;
        double multByEquipment = 1;
        foreach(Item item in AllEquipment())
        {
            extraValueByEquipment += item.netIntelligence();
            if(item.gemstone != null)
            {
                multByEquipment+=item.gemstone.IntelligenceBonus() / 100d;
            }
        }
        float multiplier = 1 + (float)(extraValueByEquipment/100);

        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+1;
        }
        if((statusEffects.Where(x=>x.effectNumber == StatusEffect.SONG_OF_HEROES).Count())>0)
        {//------------------------------------------
        //StatusEffects
            multiplier*=1+(float)(statusEffects.Where(x=>x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count()+0.5);
        }

        multiplier*=TPBonusMultiplier();

        if(HasPassive("Night Mastery"))
        {if(PrimaryData.AreaLevel()==7 || PrimaryData.AreaLevel()==8 || PrimaryData.AreaLevel()==9)
            {
                multiplier *= 1.5f;
            }

        }

        if(HasPassive("Friend of the Forest"))
        {if(PrimaryData.AreaLevel()==1 || PrimaryData.AreaLevel()==2 || PrimaryData.AreaLevel()==3)
            {
                multiplier *= 1.5f;
            }

        }

    // Each other party member with Ancient Knowledge multiplies by 1.2, so two such allies give
    // 1.44. The hero's own passive is excluded.
    foreach(HeroData allies in PrimaryData.HeroList())
    {
        if(allies != this && allies.HasPassive("Ancient Knowledge"))
        {
            multiplier *= 1.2f;
        }

    }
    if(ClassType(classNum) == 3){
        //undead
        foreach(HeroData allies in PrimaryData.HeroList())
        {
            if(allies.HasPassive("Undead, Halloween Spirit"))
            {
                multiplier*= 1.2f;
            }
        }
    }
    if(ClassType(classNum) == 4 || GemSkillName().Contains("Machine")){
        foreach(HeroData allies in PrimaryData.HeroList())
        {
            if(allies.classNum == CLASS_GADGETEER)
            {
                multiplier*= 1.1f;
            }
        }
    }

        if(HighLevel() >= 10 && Rank1Stat == "Intelligence")
        {multiplier *= 1+Rank1Bonus;}
        if(HighLevel() >= 25 && Rank2Stat == "Intelligence")
        {multiplier *= 1+Rank2Bonus;}
        if(HighLevel() >= 50 && Rank3Stat == "Intelligence")
        {multiplier *= 1+Rank3Bonus;}

        if(InventoryScript.inventory!=null)
        {
            float tempMul = 1;
            for(int i = 0; i < InventoryScript.inventory.Count;i++)
            {
                if(InventoryScript.inventory[i]._name == "Tablet of Ascension")
                {
                    tempMul+=(float)(PrimaryData.highestDimension * InventoryScript.inventory[i].tabletTierValue() / 10d);
                }
                else if(InventoryScript.inventory[i]._name == "Class Tablet" && InventoryScript.inventory[i].bonusLevel == classNum)
                {
                    tempMul+=(float)(InventoryScript.inventory[i].tabletTierValue());
                }
            }
            multiplier*=tempMul;
        }

        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON))
        {
            if(ClassType(classNum)==3 || classNum == CLASS_NATURE_WOLF || classNum == CLASS_NATURE_ARCTIC_WOLF || classNum == CLASS_WEREWOLF)
            {multiplier *= 2;}
        }

        if(WizardPower.PowerIsActive(8))
        {
            multiplier *= (float)(WizardPower.PowerPercent(8) + 1);
        }

        // Same final combination, using the intelligence achievement multiplier and intelligence
        // statue level.
        return new IdleNumber((baseIntelligence.toDouble() + extraValueByEquipment) * multiplier * multByEquipment * AchievementsScript.IntelligenceMultiplier * TempleTimeScript.StatueIntelligenceMultiplier(PrimaryData.StatueLevelIntelligence));
    }



    /// <summary>
    /// Collects the equipped items that the stat methods iterate over.
    /// </summary>
    public List<Item> AllEquipment()
    {//------------------------------------------------------------------------------------
        // A new list is built on every call, so callers can change it without touching the hero's
        // slots. Each call allocates, though, and every stat method calls this.
        List<Item> tempList = new List<Item>();
        // Empty slots are skipped, so the list holds zero to seven items in slot order, weapon
        // first and skill gem last.
        if(weapon!=null)
        {tempList.Add(weapon);}
        if(armor!=null)
        {tempList.Add(armor);}
        if(shield!=null)
        {tempList.Add(shield);}
        if(helmet!=null)
        {tempList.Add(helmet);}
        if(boots!=null)
        {tempList.Add(boots);}
        if(accessory!=null)
        {tempList.Add(accessory);}
        if(skillgem!=null)
        {tempList.Add(skillgem);}

        // With nothing equipped this returns an empty list, which leaves the equipment sum at 0
        // and the gem multiplier at 1.
        return tempList;
    }
}
