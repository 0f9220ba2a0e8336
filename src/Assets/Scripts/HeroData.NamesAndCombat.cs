/*
 * Supplies a hero's display text and combat numbers. It covers flavor quotes and localized class
 * names keyed by class number, random names chosen per class, and the attack, defense, dodge,
 * immunity, gold and initiative values that battle code reads. Stat-rate setup runs in two steps,
 * SetDefaultStatRates and then ApplyBeastStatModifiers for beasts, and the second only scales
 * whatever rates the first left. Combat values are recomputed on each call from AllEquipment(),
 * passives, status effects and party-wide state from PrimaryData.HeroList() and
 * Battle.livingHeroes(). A few reads have side effects: CurrentBaseAttack clears the pulsing flag,
 * and Dodged can add a turn to the active skill's cooldown counter.
 */
using System;
using System.Linq;
using UnityEngine;

public partial class HeroData
{
    /// <summary>
    /// Each growth rate starts as half its base stat, converted from IdleNumber through double to
    /// float, so a base Strength of 10 gives strRate 5. Running this again discards any scaling
    /// applied afterwards, including the beast bonus.
    /// </summary>
    private void SetDefaultStatRates()
    {
        strRate=(float)baseStrength.toDouble()/2f;
        vitRate=(float)baseVitality.toDouble()/2f;
        intRate=(float)baseIntelligence.toDouble()/2f;
        agiRate=(float)baseAgility.toDouble()/2f;
        chaRate=(float)baseCharm.toDouble()/2f;
        spiRate=(float)baseSpirit.toDouble()/2f;
        lucRate=(float)baseLuck.toDouble()/2f;
    }

    /// <summary>
    /// Raises every base stat by one and multiplies every growth rate by 1.25. The rates are scaled
    /// as they stand and are not recomputed from the raised stats, so call order matters. With base
    /// 10, calling SetDefaultStatRates and then this gives base 11 and rate 6.25; calling
    /// SetDefaultStatRates afterwards would reset the rate to 5.5 and drop the 1.25 factor.
    /// </summary>
    private void ApplyBeastStatModifiers()
    {
        baseStrength.AddNumber(1);
        baseVitality.AddNumber(1);
        baseCharm.AddNumber(1);
        baseIntelligence.AddNumber(1);
        baseLuck.AddNumber(1);
        baseSpirit.AddNumber(1);
        baseAgility.AddNumber(1);

        //beast stat growth rates are higher than heroes
        strRate*=1.25f;
        agiRate*=1.25f;
        vitRate*=1.25f;
        spiRate*=1.25f;
        chaRate*=1.25f;
        intRate*=1.25f;
        lucRate*=1.25f;
    }

    /// <summary>
    /// Maps a class number to the short quote for that class. Any number without a case falls
    /// through to string.Empty, so callers get blank text rather than a placeholder, unlike
    /// BaseClassName, which returns a visible fallback.
    /// </summary>
    public static string GetBlurb(int classNumber)
    {
        //used in character cards and the level up screen

        switch(classNumber)//remember this needs the true class number
        {
            case CLASS_DIMENSION_WIZARD:
                return "Your power has exceeded my own!";
            case CLASS_LIEUTENANT:
                return "Never forget who's in charge, here!";
            case CLASS_SOLDIER:
                return "Sir, yes sir!";
            case CLASS_MEDIC:
                return "Who's been injured?";
            case CLASS_THIEF:
                return "Let's find some loot!";
            case CLASS_DARK_MAGE:
                return "Let the dark engulf our foes.";
            case CLASS_CHARMER:
                return "Hello, hot stuff!";
            case CLASS_FIRE_DANCER:
                return "Burn, baby, burn!";
            case CLASS_HEAVY_KNIGHT:
                return "Where's my squire to carry my armor?!";
            case CLASS_LEGIONNAIRE:
                return "My spear is yours!";
            case CLASS_MYSTIC:
                return "Let me tend to your wounds.";
            case CLASS_SAMURAI:
                return "I live to serve.";
            case CLASS_BLOOD_KNIGHT:
                return "May it rain forever red.";
            case CLASS_JESTER:
                return "What's the nosy pepper do?  Gets jalapeno business!";
            case CLASS_DRUIDESS:
                return "I'm an animal in bed.";
            case CLASS_WIND_MAGE:
                return "How many roads must a wise man walk, before you call him a man?";
            case CLASS_MONK:
                return "I have trained my whole life for this moment.";
            case CLASS_BERSERKER:
                return "RRARRGHGH!";
            case CLASS_TREASURE_HUNTER:
                return "Where's the action?";
            case CLASS_BODYBUILDER:
                return "Who wants to arm wrestle?";


            // Animal classes answer with a sound effect wrapped in asterisks rather than speech.
            case CLASS_NATURE_WOLF:
                return "*Grrrrrr*";
            case CLASS_NATURE_ARCTIC_WOLF:
                return "*Hooowwwlll!*";
            case CLASS_NATURE_BOAR:
                return "*Snort!*";
            case CLASS_GIANT_SPIDER:
                return "*Clackety snickety clack!*";
            case CLASS_BEAR:
                return "*ROAR!*";
            case CLASS_BUTTERFLY:
                return "*Flutter, flutter...*";
            case CLASS_LION:
                return "*RAWWRR!*";
            case CLASS_TOAD:
                return "*Ribbit.  Ribbit.*";


            case CLASS_UNICORN:
                return "We shall share an enchanted journey.";
            case CLASS_MUSHROOM:
                return "*...*";
            case CLASS_COBRA:
                return "*Slither...*";
            case CLASS_COCKATRICE:
                return "*SQUAWK!*";
            case CLASS_WEREWOLF:
                return "We gonna' have a howlin' good time!";

            case CLASS_SKELETON_FOOT_SOLDIER:
                return "You rattle my bones.";
            case CLASS_ZOMBIE:
                return "BBrraainnnnsss...";
            case CLASS_GHOST:
                return "Boo!";
            case CLASS_MUMMY:
                return "Let's wrap it up!";
            case CLASS_LICH:
                return "I shall command the undaed.  The rest I leave to you.";
            case CLASS_BEHOLDER:
                return "Eye see you!";
            case CLASS_VAMPIRE:
                return "Is blood on the menu?";


            case CLASS_LASER_DRONE:
                return "*ZAP!*";
            case CLASS_OVERMIND:
                return "Obey your master.";
            case CLASS_SUPPLY_BOT:
                return "Care for a drink?";
            case CLASS_BATTLE_WALKER:
                return "Target acquired!";
            case CLASS_GADGETEER:
                return "Who needs tinkering?";
            case CLASS_CYBORG:
                return "Half man, half machine, all business.";
            case CLASS_TANK:
                return "D-E-F-E-N-C-E";
            case CLASS_SEEKER:
                return "Shall you hide?";
            case CLASS_GOLEM:
                return "Who am I?";


            case CLASS_DRAGON_RED:
                return "Smoked man flesh is the best!";
            case CLASS_DRAGON_GREEN:
                return "What would you have me do?";
            case CLASS_HYDRA:
                return "3 heads are better than one!";
            case CLASS_DRAGON_LIGHT:
                return "Victory belongs to the righteous!";
            case CLASS_DRAGON_DARK:
                return "Victory belongs to the night!";
            case CLASS_DRAGON_ETHEREAL:
                return "Who calls me to this plane?";
            case CLASS_DRAGON_METAL:
                return "Heavy metal!";
            case CLASS_DRAGON_BARBED:
                return "Mess with a dragon, you'll get the thorns.";


            case CLASS_CHICKEN:
                return "*Bock!  Bock!*";
            case CLASS_JACKOLANTERN:
                return "Have I made a mess of your holiday?";
            case CLASS_PUMPKINHEAD:
                return "I'm a seed spitting champion!";
            case CLASS_TEDDY:
                return "*giggle!*";
            case CLASS_SANTA:
                return "Be good, for goodness sake!";


            case CLASS_ASSASSIN:
                return "You're next!";
            case CLASS_DRAGOON:
                return "I shall follow to the end of the road.";
            case CLASS_SHADOW:
                return "...";
            case CLASS_RUNE_MAGE:
                return "Let it be enscribed.";
            case CLASS_ILLUSIONIST:
                return "Now you see me...";
            case CLASS_HUNTER:
                return "Who's the game?";
            case CLASS_RANGER:
                return "Let us take to the wilderness.";
            case CLASS_BARD:
                return "... and, as we wind on down the road...";
            case CLASS_SCOUT:
                return "I'll look ahead!";
        }

        // Reached only when no case matched, so the caller shows nothing for unlisted classes.
        return string.Empty;
    }

    /// <summary>
    /// Uses this hero's stored classNum field, so the name follows whatever class number the
    /// instance currently holds.
    /// </summary>
    public string ClassName()
    {
        return ClassName(classNum);
    }

    public static string ClassName(int classNumber)
    {
        // The English name from BaseClassName is what GetText receives, so changing a string in
        // BaseClassName changes what the localization lookup is asked for.
        return LocalizationManager.instance.GetText(BaseClassName(classNumber));
    }

    /// <summary>
    /// Returns the untranslated English name for a class number, using the same case layout as
    /// GetBlurb. Unknown numbers give "Unknown Class", and ClassName still passes that string to
    /// GetText.
    /// </summary>
    public static string BaseClassName(int classNumber)
    {
        switch(classNumber)//remember this needs the true class number
        {
            case CLASS_DIMENSION_WIZARD:
                return "Wizard of Dimension";
            case CLASS_LIEUTENANT:
                return "Lieutenant";
            case CLASS_SOLDIER:
                return "Soldier";
            case CLASS_MEDIC:
                return "Medic";
            case CLASS_THIEF:
                return "Thief";
            case CLASS_DARK_MAGE:
                return "Dark Mage";
            case CLASS_CHARMER:
                return "Charmer";
            case CLASS_FIRE_DANCER:
                return "Fire Dancer";
            case CLASS_HEAVY_KNIGHT:
                return "Heavy Knight";
            case CLASS_LEGIONNAIRE:
                return "Legionnaire";
            case CLASS_MYSTIC:
                return "Mystic";
            case CLASS_SAMURAI:
                return "Samurai";
            case CLASS_BLOOD_KNIGHT:
                return "Blood Knight";
            case CLASS_JESTER:
                return "Jester";
            case CLASS_DRUIDESS:
                return "Druidess";
            case CLASS_WIND_MAGE:
                return "Wind Mage";
            case CLASS_MONK:
                return "Monk";
            case CLASS_BERSERKER:
                return "Berserker";
            case CLASS_TREASURE_HUNTER:
                return "Treasure Hunter";
            case CLASS_BODYBUILDER:
                return "Bodybuilder";

            
            case CLASS_NATURE_WOLF:
                return "Wolf";
            case CLASS_NATURE_ARCTIC_WOLF:
                return "Arctic Wolf";
            case CLASS_NATURE_BOAR:
                return "Boar";
            case CLASS_GIANT_SPIDER:
                return "Giant Spider";
            case CLASS_BEAR:
                return "Bear";
            case CLASS_BUTTERFLY:
                return "Mana Butterfly";
            case CLASS_LION:
                return "Lion";
            case CLASS_TOAD:
                return "Toad";

            case CLASS_UNICORN:
                return "Unicorn";
            case CLASS_MUSHROOM:
                return "Shroomer";
            case CLASS_COBRA:
                return "Cobra";
            case CLASS_COCKATRICE:
                return "Cockatrice";
            case CLASS_WEREWOLF:
                return "Werewolf";

            case CLASS_SKELETON_FOOT_SOLDIER:
                return "Skeletal Foot Soldier";
            case CLASS_ZOMBIE:
                return "Zombie";
            case CLASS_GHOST:
                return "Ghost";
            case CLASS_MUMMY:
                return "Mummy";
            case CLASS_LICH:
                return "Lich";
            case CLASS_BEHOLDER:
                return "Beholder";
            case CLASS_VAMPIRE:
                return "Vampire";

            case CLASS_LASER_DRONE:
                return "Laser Drone X";
            case CLASS_OVERMIND:
                return "Overmind";
            case CLASS_SUPPLY_BOT:
                return "Supply Bot";
            case CLASS_BATTLE_WALKER:
                return "Battle Walker v1";
            case CLASS_GADGETEER:
                return "Gadgeteer";
            case CLASS_CYBORG:
                return "Cyborg";
            case CLASS_TANK:
                return "Tank";
            case CLASS_SEEKER:
                return "Seeker";
            case CLASS_GOLEM:
                return "Golem";

            case CLASS_DRAGON_RED:
                return "Red Dragon";
            case CLASS_DRAGON_GREEN:
                return "Green Dragon";
            case CLASS_HYDRA:
                return "Hydra";
            case CLASS_DRAGON_LIGHT:
                return "Dragon of Light";
            case CLASS_DRAGON_DARK:
                return "Dragon of Darkness";
            case CLASS_DRAGON_ETHEREAL:
                return "Ethereal Dragon";
            case CLASS_DRAGON_METAL:
                return "Metal Dragon";
            case CLASS_DRAGON_BARBED:
                return "Barbed Drake";

            case CLASS_CHICKEN:
                return "Large Chicken";
            case CLASS_JACKOLANTERN:
                return "Jack O' Lantern";
            case CLASS_PUMPKINHEAD:
                return "Pumpkin Head";
            case CLASS_TEDDY:
                return "Holiday Teddy";
            case CLASS_SANTA:
                return "Sinterklaas";

            case CLASS_ASSASSIN:
                return "Assassin";
            case CLASS_DRAGOON:
                return "Dragoon";
            case CLASS_SHADOW:
                return "Shadow";
            case CLASS_RUNE_MAGE:
                return "Rune Mage";
            case CLASS_ILLUSIONIST:
                return "Illusionist";
            case CLASS_HUNTER:
                return "Hunter";
            case CLASS_RANGER:
                return "Ranger";
            case CLASS_BARD:
                return "Bard";
            case CLASS_SCOUT:
                return "Scout";
           
        }
        // Fallback for any number not matched above.
        return "Unknown Class";
    }

    /// <summary>
    /// Like the other name pickers below, this rebuilds a fixed array on every call and returns the
    /// entry at index PrimaryData.Rand.Next(names.Length). Each entry has the same chance, and the
    /// same name can come up on different calls.
    /// </summary>
    public string JapaneseMaleFirstName()
    {
        string[] names =
        { 
            "Hatori","Wakao","Matsumura","Waki","Yadama","Ishihara","Kubo","Hirata"
        };
        return names[PrimaryData.Rand.Next(names.Length)];
    }

    /// <summary>
    /// Used after JapaneseMaleFirstName for Samurai names, and alone as the surname half of Blood
    /// Knight names.
    /// </summary>
    public string JapaneseSurname()
    {
        string[] names =
        { 
            "Kokushi","Teiji","Yoshinori","Ichizo","Tokuma","Yoshii","Kano","Shiko"
        };
        return names[PrimaryData.Rand.Next(names.Length)];
    }

    /// <summary>
    /// Largest male pool; most two-part names in RandomName start with a name from here.
    /// </summary>
    public string GenericMaleFirstName()
    {
        string[] names =
        { 
            "Ben","Alfred","Marcelo","Samuel","Sylas","Anthony","Rogelio","Raul","Raphael","Grayson",
            "Logan","Buddy","Jarl","Johnny","Waylon","Dominik", "Woodrow","Norris","Xander","Dallas","Thomas"
        };
        return names[PrimaryData.Rand.Next(names.Length)];
    }

    /// <summary>
    /// Single-word names used in RandomName for animals, monsters and a few other classes.
    /// </summary>
    public string RandomPetName()
    {
        string[] names =
        { 
            "Sparky","Fang","Shadow","Maxx","Presto","Nugget","Paco","Pepper","Salt","Jordi", 
            "Mr. Pickles","Hairy","Spot","Curly","Rudolph","Jojo"
        };
        return names[PrimaryData.Rand.Next(names.Length)];
    }

    /// <summary>
    /// Repeats the 36-character alphabet of uppercase letters and digits length times and picks one
    /// random character from each copy. A length of 0 gives an empty string.
    /// </summary>
    public static string RandomString(int length)
    {
         const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
         return new string(Enumerable.Repeat(chars, length).Select(s => s[PrimaryData.Rand.Next(s.Length)]).ToArray());
    }

    /// <summary>
    /// Always 11 characters: six random characters, a hyphen, then four more, in the shape
    /// XXXXXX-XXXX.
    /// </summary>
    public string RandomMachineName()
    {
        return RandomString(6) + "-" + RandomString(4);
    }

    /// <summary>
    /// Surname pool for every two-part name except Samurai and Blood Knight.
    /// </summary>
    public string GenericSurname()
    {
        string[] names =
        {
            "Hayes","Knight","Vaughan","Jenkins","Jones","Byrne","Porter","Smith","Griffin","Morrison","Donnelly"
        };
        return names[PrimaryData.Rand.Next(names.Length)];
    }   

    /// <summary>
    /// Female pool; "Vaughan" is also in GenericSurname, so a first name and surname can be the
    /// same word.
    /// </summary>
    public string GenericFemaleFirstName()
    {
        string[] names =
        { 
            "Eva","Keira","Vaughan","Luciana","Charlotte","Katherine","Angel","Chloe","Matilda","Alyson","Judith",
            "Kendra","Erika","Annette","Johanna","Aylin","Mariela","Skylar","Elise","Leigh"
        };   
        return names[PrimaryData.Rand.Next(names.Length)];
    }

    /// <summary>
    /// Tests the class constants one after another, and the first matching branch returns. The
    /// patterns are a first name alone, a first name plus a surname, a pet name, a machine code, or
    /// a fixed string.
    /// </summary>
    public string RandomName(int classNumber)
    {
        //on the fly name generation based on class
        //names can repeat sometimes

        //primaries
        if(classNumber == CLASS_DIMENSION_WIZARD)
        {
            return GenericMaleFirstName();
        }
        else if(classNumber == CLASS_LIEUTENANT)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_SOLDIER)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_MEDIC)
        {
            return GenericFemaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_THIEF)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_DARK_MAGE)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_CHARMER)
        {
            return GenericFemaleFirstName();
        }
        else if(classNumber == CLASS_FIRE_DANCER)
        {
            return GenericFemaleFirstName();
        }
        else if(classNumber == CLASS_SAMURAI)
        {
            return JapaneseMaleFirstName() + " " + JapaneseSurname();
        }
        else if(classNumber == CLASS_LEGIONNAIRE)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_HEAVY_KNIGHT)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_MYSTIC)
        {
            return GenericFemaleFirstName() + " " + GenericSurname();
        }


        //joker
        else if(classNumber == CLASS_JESTER)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_BLOOD_KNIGHT)
        {
            return GenericMaleFirstName() + " " + JapaneseSurname();
        }
        else if(classNumber == CLASS_DRUIDESS)
        {
            return GenericFemaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_WIND_MAGE)
        {
            return GenericFemaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_MONK)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_BERSERKER)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_TREASURE_HUNTER)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }


        else if(classNumber == CLASS_UNICORN)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_COCKATRICE)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_COBRA)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_WEREWOLF)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_MUSHROOM)
        {
            // Every Mushroom hero gets this same name, matching its "Shroomer" display name in
            // BaseClassName.
            return "Shroomer";
        }
        else if(classNumber == CLASS_GADGETEER)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_CYBORG)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_TANK)
        {
            return RandomMachineName();
        }

        else if(classNumber == CLASS_NATURE_WOLF)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_NATURE_ARCTIC_WOLF)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_NATURE_BOAR)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_GIANT_SPIDER)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_TOAD)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_BUTTERFLY)
        {
            return GenericFemaleFirstName();
        }
        else if(classNumber == CLASS_BEAR)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_LION)
        {
            return RandomPetName();
        }

        else if(classNumber == CLASS_LICH)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }

        else if(classNumber == CLASS_BEHOLDER)
        {
            return RandomPetName();
        }

        else if(classNumber == CLASS_JACKOLANTERN)
        {
            return GenericMaleFirstName();
        }
        else if(classNumber == CLASS_PUMPKINHEAD)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_VAMPIRE)
        {
            // The two coin flips run in sequence and the second overrides the first. The suffix is
            // therefore IV half the time, III a quarter of the time (first flip hits, second
            // misses) and II a quarter of the time (both miss).
            string numeral = "II";
            if(PrimaryData.Rand.NextDouble()<0.5d)
            {
                numeral = "III";
            }
            if(PrimaryData.Rand.NextDouble()<0.5d)
            {
                numeral = "IV";
            }
                                    
            return (GenericMaleFirstName() + " " + GenericSurname() + " " + numeral);
        }
        else if(classNumber == CLASS_SKELETON_FOOT_SOLDIER)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_ZOMBIE)
        {
            // Even odds of using the male or the female first-name pool; the surname pool is the
            // same either way.
            if(PrimaryData.Rand.NextDouble()<0.5d)
                return GenericMaleFirstName() + " " + GenericSurname();
            else
                return GenericFemaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_GHOST)
        {
            if(PrimaryData.Rand.NextDouble()<0.5d)
                return GenericMaleFirstName() + " " + GenericSurname();
            else
                return GenericFemaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_MUMMY)
        {
            // A coin flip picks the title, which is followed by a surname with no first name.
            if(PrimaryData.Rand.NextDouble()<0.5d)
                return "King " + GenericSurname();
            else
                return "Emperor " + GenericSurname();
        }
        else if( (classNumber == CLASS_OVERMIND)
              || (classNumber == CLASS_SUPPLY_BOT)
              || (classNumber == CLASS_BATTLE_WALKER)
              || (classNumber == CLASS_LASER_DRONE)
        )
        {
            // Machine classes get a random code instead of a person's name.
            return RandomMachineName();
        }

        else if( (classNumber == CLASS_GOLEM) || (classNumber == CLASS_SEEKER))
        {
            return RandomMachineName();
        }
        else if(classNumber == CLASS_BODYBUILDER)
        {
            return GenericMaleFirstName();
        }

        else if(ClassType(classNum) == 5)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_CHICKEN)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_TEDDY)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_SANTA)
        {
            // Fixed name, identical to this class's display name in BaseClassName.
            return "Sinterklaas";
        }
        else if(classNumber == CLASS_ASSASSIN)
        {
            return RandomMachineName();
        }
        else if(classNumber == CLASS_HUNTER)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_SCOUT)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_RUNE_MAGE)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_ILLUSIONIST)
        {
            return GenericFemaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_SHADOW)
        {
            return RandomPetName();
        }
        else if(classNumber == CLASS_DRAGOON)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_RANGER)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }
        else if(classNumber == CLASS_BARD)
        {
            return GenericMaleFirstName() + " " + GenericSurname();
        }

        // Fallback for any class number without a branch above.
        return "An Unknown Hero";
    }

    /// <summary>
    /// Magic attack is a quarter of Spirit plus weapon offense: full value from staves (family 5)
    /// or half value from wands (family 4). Any other weapon, or no weapon, adds nothing. Spirit 80
    /// with a wand of Offense 40 gives 20 + 20 = 40.
    /// </summary>
    public IdleNumber CurrentBaseMagicAttack()
    {
        double bonusAttack = 0d;
        if(weapon!=null && weapon.equipmentFamily == 5 /* staves */)
        {
            bonusAttack+=weapon.Offense().toDouble();
        }
        else if(weapon!=null && weapon.equipmentFamily == 4 /* wands */)
        {
            bonusAttack+=weapon.Offense().toDouble()/2d;
        }

        return new IdleNumber(this.Spirit().toDouble()/4d+bonusAttack);
    }

    /// <summary>
    /// Physical attack is built in stages. First comes weapon offense with expert boosts, then an
    /// accessory multiplier on that weapon part, then flat offense from the other slots. After that
    /// comes stat scaling by weapon family, and last a combined multiplier from pulsing, Chi and
    /// rage.
    /// </summary>
    public IdleNumber CurrentBaseAttack()
    {
        double bonusAttack = 0d;
        if(weapon!=null)
        {
            bonusAttack+=weapon.Offense().toDouble();
            // Each expert passive multiplies only the weapon's own offense by 1.33, and only for
            // its family: 1 with Sword Expert, 3 with Spear Expert, 2 with Axe Expert.
            if(weapon.equipmentFamily==1 && HasPassive("Sword Expert"))
            {
                bonusAttack*=1.33d;
            }
            else if (weapon.equipmentFamily==3 && HasPassive("Spear Expert"))
            {
                bonusAttack*=1.33d;
            }
            else if (weapon.equipmentFamily==2 && HasPassive("Axe Expert"))
            {
                bonusAttack*=1.33d;
            }
        }
        // Applied before armor, shield, boots, helmet and accessory offense are added, so it
        // scales only the weapon part. Weapons of family 1 and 0 qualify, and the accessory is
        // matched by a substring of its Name().
        if(accessory!=null && accessory.Name().Contains("Swordsman's Honor") && weapon!=null && (weapon.equipmentFamily==1 || weapon.equipmentFamily==0))
        {
            // The multiplier is 1.3, plus 3 percent per bonusLevel, plus 1 percent per tier above
            // 1. For example, bonusLevel 2 and tier 3 give 1.3 + 0.06 + 0.02 = 1.38.
            bonusAttack*=1.3d + ((double)accessory.bonusLevel*3f) / 100d + ((double)accessory.tier - 1) / 100d;
        }
        if(armor!=null)
        {
            bonusAttack+=armor.Offense().toDouble();
        }
        if(shield!=null)
        {
            bonusAttack+=shield.Offense().toDouble();
        }
        if(boots!=null)
        {
            bonusAttack+=boots.Offense().toDouble();
        }
        if(helmet!=null)
        {
            bonusAttack+=helmet.Offense().toDouble();
        }
        if(accessory!=null)
        {
            bonusAttack+=accessory.Offense().toDouble();
        }

        // Every final multiplier is gathered here and applied to the whole result at the end.
        double chiMultiplier=1d;
        if(pulsing)
        {
            chiMultiplier=4;
            // Pulsing is consumed here, so only the first call after it is set gets the fourfold
            // value. Any call to this method, including the one inside TotalCurrentAttack, clears
            // the flag.
            pulsing=false;
        }

        // Chi applies only when both the weapon and shield slots are empty. It multiplies whatever
        // value is already there, so pulsing and Chi together give 6.
        if(weapon==null && shield==null && HasPassive("Chi"))
        {
            chiMultiplier*=1.5;
        }

        // Rage adds 0.5 after the multiplications instead of multiplying: 1 becomes 1.5, and 6
        // becomes 6.5.
        if(statusEffects.Where(x => x.effectNumber == StatusEffect.RAGE).Count()>0)
        {
            chiMultiplier+=0.5d;
        }

        // retAtk starts from the combined equipment offense and then gains a stat-scaled share of
        // that same offense.
        double retAtk = bonusAttack;

        // Staves add Spirit percent of the offense. Every family not listed, and no weapon at all,
        // falls to the Strength branch: offense 50 with Strength 80 gives 50 + 50 * 0.8 = 90.
        if(weapon!=null && (weapon.equipmentFamily==5))//staves!
        {
            retAtk+=bonusAttack*this.Spirit().toDouble()/100d;
        }
        else if(weapon!=null && (weapon.equipmentFamily==4))//wands
        {
            // Wands weigh Intelligence and Spirit at half each: offense 40 with Intelligence 100
            // and Spirit 60 gives 40 + 20 + 12 = 72.
            retAtk+=bonusAttack*this.Intelligence().toDouble()/200d+bonusAttack*this.Spirit().toDouble()/200d;
        }
        else if(weapon!=null && (weapon.equipmentFamily==8))//shurikens
        {
            // Shurikens and daggers use the same half-and-half split between Strength and Agility.
            retAtk+=bonusAttack*this.Strength().toDouble()/200d+bonusAttack*this.Agility().toDouble()/200d;
        }
        else if(weapon!=null && (weapon.equipmentFamily==7))//daggers
        {
            retAtk+=bonusAttack*Strength().toDouble()/200d+bonusAttack*Agility().toDouble()/200d;
        }
        else//all else gets standard bonus
        {
            retAtk+=bonusAttack*Strength().toDouble()/100d;
        }

        // The final value adds a base stat term chosen by the same families, then applies
        // chiMultiplier to the whole sum. That term is half of Spirit for staves, a quarter each
        // of two stats for wands, shurikens and daggers, and half of Strength otherwise.
        if(weapon!=null && (weapon.equipmentFamily==5))//staves!
        {
            return new IdleNumber((this.Spirit().toDouble()/2d + retAtk)*chiMultiplier);
        }
        if(weapon!=null && (weapon.equipmentFamily==4))//wands
        {
            return new IdleNumber((this.Intelligence().toDouble()/4d + Spirit().toDouble()/4d + retAtk)*chiMultiplier);
        }
        if(weapon!=null && (weapon.equipmentFamily==8))//shurikens
        {
            return new IdleNumber((this.Strength().toDouble()/4d + this.Agility().toDouble()/4d + retAtk)*chiMultiplier);
        }
        if(weapon!=null && (weapon.equipmentFamily==7))//daggers
        {
            return new IdleNumber((this.Strength().toDouble()/4d + this.Agility().toDouble()/4d + retAtk)*chiMultiplier);
        }

        // Default path, taken with no weapon or with any family not handled above. Continuing the
        // Strength example, (80 / 2 + 90) * 1 = 130.
        return new IdleNumber((this.Strength().toDouble()/2d + retAtk)*chiMultiplier);
    }

    /// <summary>
    /// Adds percentage bonuses on top of CurrentBaseAttack from each item's prefix and suffix bonus
    /// damage and from gemstones on weapon-type items. Every percentage applies to the same base,
    /// so they add rather than compound: base 200 with 10 and 5 percent bonuses gives 200 + 20 + 10
    /// = 230.
    /// </summary>
    public IdleNumber TotalCurrentAttack()
    {
        double gemstoneBonusAttack = 0d;
        // Calling CurrentBaseAttack here also clears the pulsing flag.
        double baseAttack = CurrentBaseAttack().toDouble();

        foreach(Item eachEquip in AllEquipment())
        {
            gemstoneBonusAttack+=baseAttack/100d*eachEquip.PrefixBonusDamage().toDouble();
            gemstoneBonusAttack+=baseAttack/100d*eachEquip.SuffixBonusDamage().toDouble();
            // Gemstone damage counts only on items whose type is Item.WEAPON; a gemstone on any
            // other item adds nothing here.
            if(eachEquip.gemstone!=null && eachEquip.type==Item.WEAPON)
            {
                gemstoneBonusAttack+=baseAttack/100d*eachEquip.gemstone.DamagePercent();
            }
        }

        return new IdleNumber(baseAttack + gemstoneBonusAttack);
    }

    /// <summary>
    /// Multiplies every item's TMMultiplier together, so the bonuses compound: 1.1 and 1.2 give
    /// 1.32, and no equipment gives 1.
    /// </summary>
    public double TMMultiplier()
    {
        double multiplier = 1;
        foreach(Item eachEquip in AllEquipment())
        {
            multiplier*=eachEquip.TMMultiplier();
        }
        return multiplier;
    }

    /// <summary>
    /// Gold bonuses add to a base of 1 rather than multiply. Both Eyes on the Prize passives
    /// together give 1.75, and each item's prefix gold bonus is added as it stands.
    /// </summary>
    public double GoldMultiplier()
    {
        double multiplier = 1d;
        if(HasPassive("Eyes on the Prize"))
        {
            multiplier+=0.25d;
        }
        if(HasPassive("Eyes on the Prize II"))
        {
            multiplier+=0.5d;
        }

        // The GOLD_UP check is skipped when heroScript is null, so the 0.2 applies only while a
        // HeroScript is attached.
        if(heroScript!=null && heroScript.hasStatusEffect(StatusEffect.GOLD_UP))
        {
            multiplier+=0.2d;
        }

        foreach(Item eachEquip in AllEquipment())
        {
            multiplier+=eachEquip.PrefixGoldPercentBonus();
        }

        return multiplier;
    }

    /// <summary>
    /// Sums each item's boss chance bonus from 0, so no equipment means no bonus.
    /// </summary>
    public double TMBossBonus()
    {
        double bonus = 0d;
        foreach(Item eachEquip in AllEquipment())
        {
            bonus+=eachEquip.TMBossChanceBonus();
        }
        return bonus;
    }

    /// <summary>
    /// Totals the flat gold from both the suffix and the prefix of every item.
    /// </summary>
    public IdleNumber FlatGoldBonus()
    {
        double bonus = 0d;
        foreach(Item eachEquip in AllEquipment())
        {
            bonus+=eachEquip.SuffixFlatGoldBonus().toDouble();
            bonus+=eachEquip.PrefixFlatGoldBonus().toDouble();
        }
        return new IdleNumber(bonus);
    }

    /// <summary>
    /// Turns flat defense into a factor of 10 / flatDefense: 40 gives 0.25, 10 gives 1, and
    /// anything between 0 and 10 gives more than 1. Zero is handled first so it never divides by
    /// zero, and it returns 1.
    /// </summary>
    public double DefensePercentage(double flatDefense)
    {
        if(flatDefense==0)
        {
            return 1.0;
        }
        else
        {
            return 1d/(flatDefense/10d); //flatDefense is in our total defense from attributels and equipment
        }
    }

    /// <summary>
    /// The result depends on the order of steps. First come equipment defense and a level-based
    /// bonus, then party multipliers and rage. Molting Skin and the statue's flat and
    /// multiplicative bonuses follow, and last a doubling from DEF_UP or WALL.
    /// </summary>
    public IdleNumber FlatDefense()
    {
        double totDefense = 0d;
        foreach(Item eachEquip in AllEquipment())
        {
            totDefense+=eachEquip.Defense().toDouble();
        }

        // Only the first matching level bonus applies: Thick Coat at 1.33 per level, otherwise a
        // Machine skill at 1.5, otherwise Robotic Armor at 1.23. The skill checks look at both
        // SkillB and GemSkillName().
        if(HasPassive("Thick Coat"))
        {
            totDefense+=Level*1.33d;
        }
        else if((SkillB!=null && SkillB.skillname.Contains("Machine")) || (GemSkillName().Contains("Machine")))
        {
            totDefense+=Level*1.5d;
        }
        else if((SkillB!=null && SkillB.skillname.Contains("Robotic Armor")) || (GemSkillName().Contains("Robotic Armor")))
        {
            totDefense+=Level*1.23d;
        }

        // Fortification and Fortification II multiply once for each other hero that has them,
        // never for this hero itself. Heavy Plating counts every hero in the list, this one
        // included, and reads each hero's SkillB. One other hero with Fortification turns 100 into
        // 120.
        foreach(HeroData eachHero in PrimaryData.HeroList())
        {
            if(eachHero!=this && eachHero.HasPassive("Fortification"))
            {
                totDefense*=1.20f;
            }
            if(eachHero.SkillB.skillname.Contains("Heavy Plating") || eachHero.GemSkillName().Contains("Heavy Plating"))
            {
                totDefense*=1.15f;
            }
            if(eachHero!=this && eachHero.HasPassive("Fortification II"))
            {
                totDefense*=1.40f;
            }
        }

        // Rage halves defense after the party multipliers, so 120 becomes 60.
        if(statusEffects.Where(x => x.effectNumber == StatusEffect.RAGE).Count()>0)
        {
            totDefense*=0.5d;
        }

        // Scales by 1 plus the health fraction, so full health doubles defense and near-zero
        // health leaves it almost unchanged. Continuing the example, 60 at half health becomes 90.
        if(HasPassive("Molting Skin"))
        {
            totDefense*= 1d + (currentHealth.toDouble()/MaxHealth().toDouble());
        }

        //statue level bonus
        totDefense+=TempleTimeScript.StatueDefense(PrimaryData.StatueLevelDefense);
        // The flat statue bonus is added before the statue multiplier, so that multiplier covers
        // it, but none of the earlier party or rage multipliers do.
        totDefense*=(1d + TempleTimeScript.StatueDefenseMultiplier(PrimaryData.StatueLevelDefense));

        if(heroScript!=null)
        {
            // DEF_UP and WALL do not stack with each other; either one doubles the total once.
            if(heroScript.hasStatusEffect(StatusEffect.DEF_UP) || heroScript.hasStatusEffect(StatusEffect.WALL))
            {
                totDefense*=2d;
            }
        }

        return new IdleNumber(totDefense);
    }

    /// <summary>
    /// Spell defense ignores equipment: it is a sixth of Spirit plus a sixth of Charm, so Spirit 60
    /// and Charm 30 give 15.
    /// </summary>
    public IdleNumber FlatSpellDefense()
    {
        return new IdleNumber(Spirit().GetDividedBy(6d).toDouble() + Charm().GetDividedBy(6d).toDouble());
    }

    /// <summary>
    /// Returns true when this hero avoids an attack. Fixed-chance sources are tried first and
    /// return at once on success. Otherwise a roll compares this hero's Agility, Charm and Luck
    /// with the attacker's agility, scaled down by attackingModifier.
    /// </summary>
    public bool Dodged(IdleNumber attackingAgility, float attackingModifier)
    {
        // SkillB.skillname is read without a null check, so the passive skill must be set before
        // any dodge check runs.
        if(SkillB.skillname.Contains("Wind Dancer") && PrimaryData.Rand.NextDouble()<0.7d)
        {
            return true;
        }
        // Butterfly Wings gives a flat 75 percent chance whatever the stats, matched by a
        // substring of the accessory's Name().
        if(accessory!=null && accessory.Name().Contains("Butterfly Wings") && PrimaryData.Rand.NextDouble()<0.75d)
        {
            return true;
        }
        // Wind Dancer found through GemSkillName gets 55 percent, lower than the 70 percent from
        // SkillB.
        if(GemSkillName().Contains("Wind Dancer") && PrimaryData.Rand.NextDouble()<0.55d)
        {
            return true;
        }
        // Each equipped wizard power of powerType 5 with active seconds remaining gets its own
        // roll at PowerPercent().
        foreach(WizardPower eachPower in WizardPower.EquippedPowers())
        {
            if(eachPower.powerType==5 && eachPower.secondsActiveRemaining>0 && PrimaryData.Rand.NextDouble()<eachPower.PowerPercent())
            {
                return true;
            }
        }
        // Doppelganger works only while the active skill's turnsToCooldown is under 3. Each dodge
        // it grants adds a turn, so it stops granting dodges once the counter reaches 3.
        if(HasPassive("Doppelganger") && Skill.turnsToCooldown<3 && PrimaryData.Rand.NextDouble()<0.9d)
        {
            Skill.turnsToCooldown+=1;
            return true;
        }

        // Each stat gives (stat / 10) / (attacker agility / 7), held between 0 and 1.9. With
        // agility 70 on both sides, 7 / 10 = 0.7. An attacker agility of 0 with a positive stat
        // divides to infinity and is held at 1.9.
        double agiDodge = Math.Max(0.0d, Math.Min(1.9d, ((this.Agility().toDouble()/10.0d) / (attackingAgility.toDouble()/7.0d))));
        double chaDodge = Math.Max(0.0d, Math.Min(1.9d, ((this.Charm().toDouble()/10.0d) / (attackingAgility.toDouble()/7.0d))));
        double lukDodge = Math.Max(0.0d, Math.Min(1.9d, ((this.Luck().toDouble()/10.0d) / (attackingAgility.toDouble()/7.0d))));
        
        // Logs the three stat factors only when ANALYSIS_MODE is on; the outcome is unaffected.
        if(PrimaryData.ANALYSIS_MODE)
        {
            Debug.Log("Agi mult: "+agiDodge + ", Cha mult" + chaDodge + ", Luk mult: " + lukDodge);
        }

        // Party effects come from living heroes only, and each hero holding Wind Shield or Shroud
        // of Darkness adds its share separately, so two holders add twice.
        double bonusDodge = 0d;
        foreach(HeroScript eachHero in Battle.livingHeroes())
        {
            if(eachHero.heroData.HasPassive("Wind Shield"))
            {
                // Wind Shield uses this hero's Spirit / 11 over the attacker's raw agility, minus
                // 0.66, held between 0 and 1.9. Spirit 110 against agility 5 gives 2 - 0.66 =
                // 1.34.
                bonusDodge+=Math.Max(0.0d, Math.Min(1.9d, ((this.Spirit().toDouble()/11.0d) / (attackingAgility.toDouble())-0.66d)));
            }
        }
        foreach(Item eachEquip in AllEquipment())
        {
            bonusDodge+=eachEquip.BonusDodge();
        }
        foreach(HeroScript eachHero in Battle.livingHeroes())
        {
            if(eachHero.heroData.HasPassive("Shroud of Darkness"))
            {
                bonusDodge+=0.1d;
            }
        }

        // The sum is on a tenths scale, so a divisor of 1.8 means an 18 percent dodge chance; a
        // larger attackingModifier lowers it.
        double divisor = (agiDodge + chaDodge + lukDodge + bonusDodge) / attackingModifier;

        // terrainAdvantage is a shared flag on PrimaryData, so while it is set it multiplies every
        // hero's dodge by 1.5.
        if(PrimaryData.terrainAdvantage)
        {
            divisor*=1.5;
        }

        // Phantom Image multiplies by another 1.5, stacking with terrain: 1.8 becomes 4.05, a 40.5
        // percent chance.
        if( (statusEffects.Where(x => x.effectNumber == StatusEffect.PHANTOM_IMAGE).Count()>0) )
        {
            divisor*=1.5;
        }

        // Caps the chance at 90 percent, after the terrain and Phantom Image multipliers have been
        // applied.
        if(divisor>=10.0d)
        {
            divisor=9.0f;
        }

        // Rolls against divisor / 10. A failed roll gets one reroll at the same chance with Artful
        // Dodger or Skeletal Dodging, which lifts 18 percent to 1 - 0.82 * 0.82, about 32.8
        // percent.
        if(PrimaryData.Rand.NextDouble() >= divisor/10.0d)
        {
            if(HasPassive("Artful Dodger") || HasPassive("Skeletal Dodging"))
            {
                //roll again
                if(PrimaryData.Rand.NextDouble() < divisor/10.0d)
                {
                    return true;
                }
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Equipment immunities cover any effect number and are checked first. The other immunities
    /// come from passives on living heroes, which include this hero while it is alive.
    /// </summary>
    public bool ImmuneTo(int statusEffectNumber)
    {
        //check equipment first
        foreach(Item eachEquip in AllEquipment())
        {
            if(eachEquip.GrantsImmunity(statusEffectNumber))
            {
                return true;
            }
        }

        // Effect number 2 is also blocked outright for class type 4, or when any living hero has
        // Poison Immunity.
        if(statusEffectNumber==2)
        {
            if(ClassType(classNum) == 4)
            {
                return true;
            }

            foreach(HeroScript eachHero in Battle.livingHeroes())
            {
                if(eachHero.heroData.HasPassive("Poison Immunity"))
                {
                    return true;
                }
            }
        }

        // Blindness is blocked while any living hero has Illumination.
        if(statusEffectNumber==StatusEffect.BLINDNESS)
        {
            foreach(HeroScript eachHero in Battle.livingHeroes())
            {
                if(eachHero.heroData.HasPassive("Illumination"))
                {
                    return true;
                }
            }
        }

        // Effect number 1 is blocked while any living hero has Courage.
        if(statusEffectNumber==1)
        {
            foreach(HeroScript eachHero in Battle.livingHeroes())
            {
                if(eachHero.heroData.HasPassive("Courage"))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Health below 1 counts as dead, so a hero with 0.5 health is not alive.
    /// </summary>
    public bool IsAlive()
    {
        return currentHealth.toDouble()>=1d;
    }

    /// <summary>
    /// Replaces the active skill object; Dodged reads and changes turnsToCooldown on whichever
    /// object is current.
    /// </summary>
    public void SetActiveSkill(string skillname)
    {
        Skill = new SkillScript(this, skillname);
    }

    /// <summary>
    /// Dodged and FlatDefense read SkillB.skillname, so this must run before those are used.
    /// </summary>
    public void SetPassiveSkill(string skillname)
    {
        SkillB = new SkillScript(this, skillname);
    }

    /// <summary>
    /// Loads every sprite under Characters/PrimarySheets/ with the given name from Resources and
    /// copies the first 12 into sprites. A sheet with fewer than 12 sprites, or a sprites array
    /// shorter than 12, throws IndexOutOfRangeException partway through.
    /// </summary>
    public void setSpriteSheet(string ss)
    {
        spriteSheetName = ss;
        Sprite[] spriteSheet = Resources.LoadAll<Sprite>("Characters/PrimarySheets/"+spriteSheetName);
        for(int i=0;i<12;i++)
        {
            sprites[i]=spriteSheet[i];
        }
    }

    /// <summary>
    /// Initiative is Agility / 4 plus a random share of Agility, times a tactics factor, so before
    /// the factor it falls between Agility / 4 and 1.25 times Agility. Agility 40, a ranged weapon
    /// and one living Tactics hero give a factor of 1.75 and a range from 17.5 up to 87.5.
    /// </summary>
    public void SetRandomInitiative()
    {
        float tactics = 1.0f;
        // Each living hero with Tactics adds 0.25, this hero included; heroes under 1 health do
        // not count.
        foreach(HeroData eachHero in PrimaryData.HeroList())
        {
            if(eachHero.IsAlive() && eachHero.HasPassive("Tactics"))
            {
                tactics+=0.25f;
            }
        }

        if(HasPassive("Leaper"))
        {
            tactics+=0.5f;
        }
        if(HasPassive("Advanced Scouting"))
        {
            tactics+=1.5f;
        }
        if(weapon!=null)
        {
            if(weapon.isRanged)
            {
                tactics+=0.5f;
            }
        }
        // Overwrites initiative on every call, so calling again rerolls the value.
        this.initiative = (this.Agility().toDouble()/4d + PrimaryData.Rand.NextDouble()*this.Agility().toDouble())*tactics;
    }
}
