/*
 * Runs one enemy in the turn-based battle: it holds the enemy's stats, trait flags and status
 * effects, takes its turn against the heroes, absorbs incoming damage, and on death pays out
 * resources, experience and loot. A click reaches OnPointerDown, which hands the current hero's
 * attack, skill or item to mouseEntered. TakeTurn runs StatusEffectCheck first, then heals, passes
 * or attacks, and schedules the next turn through Battle. DamageEnemy scales, clamps and subtracts
 * incoming damage and, on a kill, credits the run and calls setLoot. SetMaxHealth must precede
 * SetElement, which prints the health values, and both must run before the first turn or hit.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Implementing IPointerDownHandler makes a press on this enemy's UI rect call OnPointerDown, which
/// is the only entry point for player targeting in this class.
/// </summary>
public class EnemyScript : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Cached in Awake because ShowExclamText writes to it directly; Update blanks it again two
    /// seconds after each message.
    /// </summary>
    private Text ExclamText;
    private Animator ExclamTextAnimator;

    /// <summary>
    /// Reset to 0 by ShowExclamText and set to -1 by Update once the text is cleared, so the
    /// two-second timer restarts with each new message.
    /// </summary>
    private float secondsSinceExclamText;

	/// <summary>
	/// When true, the kill branch of DamageEnemy multiplies this enemy's time mana, gems, pumpkins
	/// and gold by 1.2 before they are credited.
	/// </summary>
	public bool PumpkinSmashed;

    /// <summary>
    /// Entries are appended by AddStatusEffect without a duplicate check, so the same effect can
    /// stack: HasStatusEffect only asks for one match, while Attack divides by the number of
    /// STR_DOWN entries and StatusEffectCheck adds poison per entry.
    /// </summary>
    public List<StatusEffect> statusEffects = new List<StatusEffect>();
    /// <summary>
    /// Cleared at the start of each StatusEffectCheck and set to "skipped" when a stun survives its
    /// removal roll; TakeTurn reads it right after to decide whether the enemy acts.
    /// </summary>
    private string turnMod = string.Empty;
    /// <summary>
    /// Looked up lazily by SetElement or SetHealthBar on first use and reused afterwards; whichever
    /// runs first decides which HealthText object gets cached.
    /// </summary>
    GameObject healthBar, healthText;
    /// <summary>
    /// ElementImage and WholeHealthBar are hidden while an attack animation plays and shown again
    /// by ShowHealthBarAfterTime, so SetElement or SetHealthBar must have assigned them before
    /// TakeTurn uses them outside data mode.
    /// </summary>
    GameObject ElementImage;
    GameObject WholeHealthBar;

    /// <summary>
    /// Compared against exact or partial enemy names to switch on per-enemy rules (status
    /// resistance, on-hit ailments, damage resistance, boss loot) and used as the key when the kill
    /// is added to the collection.
    /// </summary>
    public string name;
    /// <summary>
    /// Static, so all enemies share one template: the first gold drop instantiates it from
    /// Resources and every later drop clones it.
    /// </summary>
    static GameObject lootPrefab;
    /// <summary>
    /// Static chest template shared by all enemies, created on the first item drop in DamageEnemy
    /// and cloned per drop.
    /// </summary>
    static GameObject lootChestPrefab;

    /// <summary>
    /// Loaded together on the first item drop and reused by every later death, so the chest icon is
    /// not fetched from Resources on each kill.
    /// </summary>
    static Sprite rareChestSprite, legendaryChestSprite, epicChestSprite;

    /// <summary>
    /// Feeds bleed damage (one point per level), status resistance (level / 100 in
    /// StatusEffectResisted) and the item level of dropped loot (level + 1, plus the level again
    /// for major bosses' rare and higher drops).
    /// </summary>
    public double enemyLevel;
    /// <summary>
    /// Added to the run's seasonal total on death, after the pumpkin and Christmas multipliers.
    /// </summary>
    public double pumpkins = 0;
    /// <summary>
    /// Set by SetMaxHealth; the ratio currentHealth / maxHealth drives the bar width, the element
    /// icon's alpha and the poison damage amount.
    /// </summary>
    public IdleNumber maxHealth;
    /// <summary>
    /// Never left below 0: SetHealthBar clamps negatives and the kill branch sets it to exactly 0.
    /// </summary>
    public IdleNumber currentHealth;
    /// <summary>
    /// Base gold reward; on a kill with no item drop it is boosted per living hero and by statue
    /// and resource multipliers before being added to the battle's gold.
    /// </summary>
    public IdleNumber gold;
    double MainLevel = 1, SubLevel = 1;
    /// <summary>
    /// Base time mana for this kill, scaled in DamageEnemy by timeline, statue, hero and resource
    /// multipliers before being added to the run total.
    /// </summary>
    public IdleNumber timeMana;
    public IdleNumber gems;
    public IdleNumber ascensionTokens;
    /// <summary>
    /// Attack rolls uniformly from minAttack up to just under minAttack + (maxAttack - minAttack) +
    /// 1, with the range shrunk by STR_DOWN and widened in the charge stage.
    /// </summary>
    public IdleNumber minAttack;
    public IdleNumber maxAttack;
    /// <summary>
    /// Added unscaled to the run's wizard power experience on death.
    /// </summary>
    public double WizardPowerXP;
    /// <summary>
    /// Used both for turn order (SetRandomInitiative) and as the attacker's agility when heroes
    /// roll Dodged against this enemy, and the defender's agility in this class's Dodged.
    /// </summary>
    public IdleNumber Agility;
    float timeSinceEntered;
    /// <summary>
    /// Base experience per living hero; the kill branch divides it by 4 after multipliers and gives
    /// at least 1.
    /// </summary>
    public double xpReward = 2;
    /// <summary>
    /// Written by setLoot; null means the kill pays gold instead of a chest, and GetLoot returns
    /// early on null.
    /// </summary>
    public Item lootItem;
    float dpsDamage;


    /// <summary>
    /// Set once health hits 0; it makes mouseEntered and the damage part of DamageEnemy do nothing,
    /// and the battle counts enemies not done to detect victory.
    /// </summary>
    public bool done;
    public float ticksSinceDead;

    public int Affinity;

    /// <summary>
    /// Set by SetElement; supplies the icon and bar colour, the element used on heroes when this
    /// enemy attacks, and the target element for AttackModifierAgainst when heroes hit it.
    /// </summary>
    public ElementalTrait element;

    /// <summary>
    /// Bosses get the longer KillBoss death, different loot rules, and scaled-down Deadly Stare and
    /// Spores chances; major bosses also shrug off stun and charm more easily in StatusEffectCheck.
    /// </summary>
    public bool isMiniBoss, isMajorBoss;

    /// <summary>
    /// Width in pixels of a full health bar; at 50% health SetHealthBar sets the bar to 216 * 0.5 =
    /// 108 pixels wide.
    /// </summary>
    const int hbarMaxPixels = 216;

    /// <summary>
    /// Set by SetRandomInitiative from Agility.
    /// </summary>
    public double initiative;

    public bool stolen;

    /// <summary>
    /// Element trait numbers this enemy resists; a hit whose trait is in the list has its final
    /// damage cut to 10%, after the element modifier.
    /// </summary>
    public List<int> resistedElements = new List<int>();
    /// <summary>
    /// Extra damage taken: incoming damage is multiplied by 1 + SapPercent * 10, so 0.05 gives 1.5
    /// times damage.
    /// </summary>
    public double SapPercent;
    /// <summary>
    /// Cap on the fraction of max health that poison can take in one turn; with the default 0.5,
    /// six poison stacks (0.54) are cut to half the max health.
    /// </summary>
    public float MaxPoisonPercent = 0.5f;

    /// <summary>
    /// Poisoner gives each hit a 25% roll to poison the hero; StrongPoisoner instead poisons, stuns
    /// and lowers strength on every hit unless the hero is immune.
    /// </summary>
    public bool Poisoner = false;
    public bool StrongPoisoner = false;

    /// <summary>
    /// On its own turn a Regen enemy below max health heals a tenth of its max health before
    /// acting.
    /// </summary>
    public bool Regen = false;

    /// <summary>
    /// HiDef cuts trait-1 damage to 20%; HiMagDef cuts damage of any trait other than 1 and 8 to
    /// 20%. Both stack on top of the immunity multipliers.
    /// </summary>
    public bool HiDef = false, HiMagDef = false;

    /// <summary>
    /// Trait-1 damage is cut to 5% unless the hero is using Thrust.
    /// </summary>
    public bool PhysImmune = false;

    /// <summary>
    /// Damage of any trait other than 1 and 8 is cut to 5%, or to 20% under the butterfly timeline,
    /// unless Thrust is in use.
    /// </summary>
    public bool MagImmune = false;

    /// <summary>
    /// Gives a flat 50% dodge before the normal agility roll in Dodged, but quarters the agility
    /// ratio used for that second roll.
    /// </summary>
    public bool HiDodge = false;

    /// <summary>
    /// Multiplies the rolled initiative by 10.
    /// </summary>
    public bool HiInit = false;

    /// <summary>
    /// Sends half of each final damage from a hero back to that hero as trait-1 damage.
    /// </summary>
    public bool Thorns = false;

    /// <summary>
    /// After the main attack, DoubleAttack hits one other random living hero and PartySweep hits
    /// every other living hero, each with its own dodge roll; PartySweep wins if both are set.
    /// </summary>
    public bool DoubleAttack = false, PartySweep = false;

    /// <summary>
    /// SlowEffect gives each hit a 50% resist roll to stun the hero; TripleTurn lets the enemy
    /// repeat its turn twice before the counter resets.
    /// </summary>
    public bool SlowEffect = false, TripleTurn = false;


    /// <summary>
    /// Turns on the staged behaviour: DWStage cycles through the five stages below every three
    /// attack turns, and every hit this enemy takes is capped at a fortieth of its max health.
    /// </summary>
    public bool DW = false;
    public int DWStage = 1;
    /// <summary>
    /// Counts attack turns spent in the current stage; ProcessDWStage resets it to 0 when the stage
    /// advances.
    /// </summary>
    int DWTurnsAtStage = 0;

    /// <summary>
    /// Stage order as advanced by ProcessDWStage is 1, 2, 3, 4, 5 and back to 1; the sprite switch
    /// and the combat checks all compare against these values.
    /// </summary>
    const int DW_STAGE_NORMAL = 1, DW_STAGE_THORNS = 2, DW_STAGE_CHARGE = 3, DW_STAGE_HEAL = 4, DW_STAGE_AILMENT = 5;

    /// <summary>
    /// Rolls a quarter of Agility plus a random share of the full Agility: with Agility 40 the
    /// result lies in [10, 50), and in [100, 500) with HiInit.
    /// </summary>
    public void SetRandomInitiative() {
        initiative = (((Agility.toDouble() / 4) + (PrimaryData.Rand.NextDouble() * Agility.toDouble())));
        if (HiInit) {
            initiative *= 10;
        }
    }
    /// <summary>
    /// True as soon as one entry has the given number, however many stacks there are.
    /// </summary>
    public bool HasStatusEffect(int effectnumber)
    {
        return statusEffects.Where(x => x.effectNumber == effectnumber).Count() > 0;
    }
	/// <summary>
	/// Purely visual: activates the TMGlowImage child and changes no stats or rewards.
	/// </summary>
	public void SetToTimeManaMiniBoss() {

        transform.Find("TMGlowImage").gameObject.SetActive(true);
    }
    /// <summary>
    /// Builds a comma-separated label of the enemy's traits in a fixed order; immunity hides the
    /// matching resistance and strong poison hides plain poison. For StrongPoisoner, Regen and
    /// Thorns the result is "Strong Poison, Regen, Thorns".
    /// </summary>
    public string SpecialText()
    {
        string output = string.Empty;
        if (StrongPoisoner)
        {
            output += "Strong Poison";
        }
        else if (Poisoner)
        {
            output += "Poison";
        }

        if (PhysImmune)
        {
            if (output.Length > 0)
            {
                output += ", Phys. Immune";
            }
            else
            {
                output += "Phys. Immune";
            }
        }
        else if(HiDef)
        {
            if (output.Length > 0)
            {
                output += ", Phys. Resist";
            }
            else
            {
                output += "Phys. Resist";
            }
        }

        if (MagImmune)
        {
            if (output.Length > 0)
            {
                output += ", Mag. Immune";
            }
            else
            {
                output += "Mag. Immune";
            }
        }
        else if (HiMagDef)
        {
            if (output.Length > 0)
            {
                output += ", Mag. Resist";
            }
            else
            {
                output += "Mag. Resist";
            }
        }

        if (Regen)
        {
            if (output.Length > 0)
            {
                output += ", Regen";
            }
            else
            {
                output += "Regen";
            }
        }

        if (HiDodge)
        {
            if (output.Length > 0)
            {
                output += ", Hi Dodge";
            }
            else
            {
                output += "Hi Dodge";
            }
        }

        if (HiInit)
        {
            if (output.Length > 0)
            {
                output += ", Hi Init";
            }
            else
            {
                output += "Hi Init";
            }
        }

        if (Thorns)
        {
            if (output.Length > 0)
            {
                output += ", Thorns";
            }
            else
            {
                output += "thorns";
            }
        }

        if (DoubleAttack)
        {
            if (output.Length > 0)
            {
                output += ", Double Atk";
            }
            else
            {
                output += "Double Atk";
            }
        }

        if (PartySweep)
        {
            if (output.Length > 0)
            {
                output += ", Sweeper";
            }
            else
            {
                output += "Sweeper";
            }
        }

        if (SlowEffect)
        {
            if (output.Length > 0)
            {
                output += ", Slows";
            }
            else
            {
                output += "Slows";
            }
        }

        return output;
    }

    /// <summary>
    /// Returns true when the effect is resisted. "Sea Viper" resists everything; otherwise the roll
    /// is a random number plus a second random number scaled by level / 100, and the effect lands
    /// when that sum is below inflictChance.
    /// </summary>
    public bool StatusEffectResisted(int senumber, float inflictChance)
    {
        if (name == "Sea Viper")
        {
            return true;
        }

        // Example: a level 50 enemy gives effectiveness 0.5; rolls of 0.3 and 0.4 make 0.3 + 0.2 =
        // 0.5, which is below a 0.925 chance, so the effect lands. Higher levels push the sum up
        // and resist more often.
        float effectiveness = (float)(enemyLevel) / 100;
            if (PrimaryData.Rand.NextDouble() + PrimaryData.Rand.NextDouble() * effectiveness < inflictChance)
        {
            //didnt resist this time
            return false;
        }
        else
        {
            //they did == resisted
            return true;
        }
        
    }

    /// <summary>
    /// Also refills current health to max, so calling it on a damaged enemy heals it fully; call it
    /// before SetElement, which prints both values.
    /// </summary>
    public void SetMaxHealth(int level, int subLevel, IdleNumber mHealth)
    {
        MainLevel = level;
        SubLevel = subLevel;
        maxHealth = new IdleNumber(mHealth);
        currentHealth = new IdleNumber(maxHealth);
    }

    /// <summary>
    /// Sets the element, shows its icon at 80% opacity, tints the health bar in the element colour,
    /// and caches the UI children that TakeTurn later hides and shows.
    /// </summary>
    public void SetElement(int e)
    {
        element = new ElementalTrait(e);
        transform.Find("ElementImage").transform.GetComponent<Image>().sprite
            = element.Image();
        transform.Find("ElementImage").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
        Color c = element.color();
        transform.Find("ImageEnemyHealth").transform.Find("HealthBar").transform.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.8f);

        // Runs only on the first call; the health numbers become visible if any hero has "He
        // Knows" or analysis mode is on. The text is filled in on every call.
        if (healthText == null)
        {
            foreach (var hero in PrimaryData.HeroList())
            {
                if (hero.HasPassive("He Knows") || PrimaryData.ANALYSIS_MODE)
                {
                    transform.Find("HealthText").gameObject.SetActive(true);
                }
            }
            healthText = transform.Find("HealthText").gameObject;
        }
        healthText.transform.GetComponent<Text>().text = currentHealth.StringVersionC() + "/" + maxHealth.StringVersionC() + " HP";

        // Cached here so TakeTurn and ShowHealthBarAfterTime can toggle them without lookups
        // during attack animations.
        ElementImage = transform.Find("ElementImage").gameObject;
        WholeHealthBar = transform.Find("ImageEnemyHealth").gameObject;
}

    /// <summary>
    /// Any press on the enemy is handled as a targeting click.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        mouseEntered();
    }



    /// <summary>
    /// Skipped in data mode or when damage text is hidden; otherwise sets text and colour, restarts
    /// the two-second timer and replays the animation from its start.
    /// </summary>
    public void ShowExclamText(string text, Color c)
    {
        if (!PrimaryData.dataMode && !Settings.HideDamage)
        {
            ExclamText.text = text;
            ExclamText.color = c;
            secondsSinceExclamText = 0;
            ExclamTextAnimator.Play("ExclamText", -1, 0);
        }
    }

    /// <summary>
    /// Applies the given size to this enemy's RectTransform.
    /// </summary>
    public void SetESize(Vector2 eSize)
    {
        eSize = new Vector2(eSize.x, eSize.y);
        this.gameObject.transform.GetComponent<RectTransform>().sizeDelta = eSize;
    }

    /// <summary>
    /// Appends a new stack and swaps the element icon for the effect's icon in full white;
    /// RemoveStatusEffect and SetHealthBar put the element icon back.
    /// </summary>
    public void AddStatusEffect(int effect)
    {
        StatusEffect se = new StatusEffect(effect);
        transform.Find("ElementImage").transform.GetComponent<Image>().color = Color.white;
        transform.Find("ElementImage").transform.GetComponent<Image>().sprite = se.Image();

        TextScript.ShowExclamText(se.EffectName() + "!", se.color(), gameObject.transform, null, this);
        statusEffects.Add(se);
            }
    /// <summary>
    /// Called at the start of TakeTurn. Each effect ages one turn, then rolls its removal chance;
    /// effects that stay apply their turn behaviour. Poison from all stacks is gathered and dealt
    /// once after the loop.
    /// </summary>
    public void StatusEffectCheck()
    {
        turnMod = string.Empty;
        double poisonDamage = 0;
        for (int i = 0; i < statusEffects.Count; i++)
        {
            float modifier = 0;
            // Major bosses get 0.3 extra removal chance on stun and charm, so an effect whose own
            // chance is 0.2 ends with 50% probability each turn.
            if (isMajorBoss)
            {
                if (statusEffects[i].effectNumber == StatusEffect.STUN || statusEffects[i].effectNumber == StatusEffect.CHARM)
                {
                    modifier += 0.3f;
                }
            }
            statusEffects[i].AddTurn();
            if (PrimaryData.Rand.NextDouble() < modifier + statusEffects[i].RemovalChance())
            {
                // After RemoveAt the next effect shifts into index i, so i is stepped back to
                // check it on the next pass instead of skipping it.
                statusEffects.RemoveAt(i);
                SetHealthBar();
                TextScript.ShowExclamText("RECOVERED!", Color.white, gameObject.transform, null, this);
                i--;
            }
            else
            {
                if (statusEffects[i].effectNumber == StatusEffect.STUN)
                {
                    // A stun schedules the next turn itself and marks the turn as skipped so
                    // TakeTurn does not attack.
                    StartCoroutine(Battle.NextTurnAfterTime(1.25f / PrimaryData.SpeedMultiplier));
                    TextScript.ShowExclamText("STUNNED!", Color.yellow, gameObject.transform, null, this);
                    turnMod = "skipped";
                }
                else if (statusEffects[i].effectNumber == StatusEffect.POISON)
                {
                    // Each poison stack adds 9% of max health. Three stacks give 0.27, so a 1000
                    // HP enemy takes 270 after the loop.
                    poisonDamage += 0.09f;
                }
                else if (statusEffects[i].effectNumber == StatusEffect.BLEED)
                {
                    // Bleed deals damage equal to the enemy level, at least 1, as trait 1 with no
                    // hero source, so Thorns and the high-damage statistic do not apply.
                    IdleNumber idm = new IdleNumber(enemyLevel);
                    if (!idm.IsGreaterThanOrEqualTo(1))
                    {
                        idm = new IdleNumber(1);
                    }
                    DamageEnemy(idm, new ElementalTrait(1), null);
                    TextScript.ShowExclamText("BLEEDING!", Color.red, gameObject.transform, null, this);
                }
            }
        }
        if (poisonDamage > 0)
        {
            // Capped at MaxPoisonPercent and floored at 1 point, then dealt as trait 7 with no
            // source.
            if (poisonDamage > MaxPoisonPercent) {
                poisonDamage = MaxPoisonPercent;
            }
            IdleNumber idm = new IdleNumber((maxHealth.toDouble() * poisonDamage));
            if (!idm.IsGreaterThanOrEqualTo(1)) {
                idm = new IdleNumber(1);
            }
            DamageEnemy(idm, new ElementalTrait(7), null);
            TextScript.ShowExclamText("POISONED!", Color.green, gameObject.transform, null, this);
        }
    }

    /// <summary>
    /// Restores the element icon and sets its alpha to the health fraction, so at 30% health the
    /// icon is drawn at alpha 0.3 while keeping its current colour.
    /// </summary>
    public void RemoveStatusEffect()
    {
        transform.Find("ElementImage").transform.GetComponent<Image>().sprite = element.Image();

		Color a = transform.Find("ElementImage").transform.GetComponent<Image>().color;
		transform.Find("ElementImage").transform.GetComponent<Image>().color = new Color(a.r, a.g, a.b,
			(float)(currentHealth.toDouble() / maxHealth.toDouble()));
    }

    /// <summary>
    /// Resolves a click on this enemy according to Battle.CurrentState: state 0 runs the selected
    /// skill or attacks, state 10 uses a consumable that may target enemies, and state 2 with the
    /// hero's buttons shown attacks. Dead enemies ignore clicks.
    /// </summary>
    public void mouseEntered()
    {
        if (!done)
        {
            if (Battle.CurrentState == 0)
            {
                if (!Battle.usingSkill || Battle.CurrentHero.heroData.Skill.CanTargetEnemy())
                {
                    // Leaving state 0 before acting means a second click during the attack matches
                    // none of the three branches.
                    Battle.CurrentState = 5;

                    if (Battle.usingSkill)
                    {
                        Battle.skillBeingUsed.Process(this);
                    }
                    else
                    {
                        // Hit count is 1, plus 1 for a Quick Strike weapon, plus 2 for Cerberus'
                        // Collar, plus one per hydra head beyond the first: Quick Strike with 3
                        // heads gives 1 + 1 + 2 = 4 hits.
                        int attackNumber = 1;


                        if (Battle.CurrentHero.heroData.weapon != null && Battle.CurrentHero.heroData.weapon.Name().Contains("Quick Strike"))
                        {
                            attackNumber++;
                        }

                        if (Battle.CurrentHero.heroData.helmet != null && Battle.CurrentHero.heroData.helmet.Name().Contains("Cerberus' Collar"))
                        {
                            attackNumber += 2;
                        }

                        attackNumber += Battle.CurrentHero.hydraHeads - 1;

                        for (int i = 0; i < attackNumber; i++)
                        {
                            Battle.CurrentHero.Attack(this);
                        }
                    }
                    Battle.usingSkill = false;
                    Battle.CurrentHero.HideButtons();
                }
            }
            else if (Battle.CurrentState == 10 && Battle.consumableItem.itemCanTargetEnemy)
            {
                //Item will use no matter what
                Battle.CurrentState = 4;
                Battle.consumableItem.ProcessConsumable(this);
                Battle.CurrentHero.HideButtons();
                Battle.usingItem = false;
            }
            else if (Battle.CurrentHero.buttonsOn && Battle.CurrentState == 2)
            {
                //Attack
                Battle.CurrentHero.HideButtons();
                // Same hit count as in state 0, but here a weapon whose prefix starts with
                // "Massive" turns each hit into one attack on every living enemy.
                Battle.CurrentState = 5;
                int attackNumber = 1;

                if (Battle.CurrentHero.heroData.weapon != null && Battle.CurrentHero.heroData.weapon.Name().Contains("Quick Strike"))
                {
                    attackNumber++;
                }

                if (Battle.CurrentHero.heroData.helmet != null && Battle.CurrentHero.heroData.helmet.Name().Contains("Cerberus' Collar"))
                {
                    attackNumber += 2;
                }

                attackNumber += Battle.CurrentHero.hydraHeads - 1;
                for (int i = 0; i < attackNumber; i++)
                {
                    if (Battle.CurrentHero.heroData.weapon != null && Battle.CurrentHero.heroData.weapon._prefix.StartsWith("Massive")) {
                        foreach (var en in Battle.livingEnemies()) {
                            Battle.CurrentHero.Attack(en);
                        }
                    } else {
                        Battle.CurrentHero.Attack(this);
                    }
                }
                Battle.usingSkill = false;
            }
        }
    }

	/// <summary>
	/// Applies this enemy's hit to a hero after a delay so the damage lines up with the attack
	/// animation, then handles spikes and the on-hit ailments. The index is read against the list
	/// fetched before the wait.
	/// </summary>
	IEnumerator DamagePlayerAfterDelay(int livingHeroIndex, float time)
    {

        List<HeroScript> heroes = Battle.livingHeroes();
        yield return new WaitForSeconds(time);


        HeroScript h = heroes[livingHeroIndex];
        // The hit rolls Attack on its own, and the spike calculation below rolls Attack again
        // separately.
        h.DamageHero(Attack(), element, true);


        // Spike damage is the hero's flat spikes plus a percentage of a fresh Attack roll, at
        // least 1: spikes 10 and 20% of a 50 roll give 20, dealt back as trait 1 with the hero as
        // source.
        if (h.heroData.Spikes().IsGreaterThanOrEqualTo(1) || h.heroData.SpikePercentage() > 0)
        {
            IdleNumber idm = new IdleNumber(h.heroData.Spikes());
            idm.AddNumber((int)(Attack().toDouble() * (h.heroData.SpikePercentage() / 100d)));
            if (!idm.IsGreaterThanOrEqualTo(1))
            {
                idm = new IdleNumber(1);
            }
            DamageEnemy(idm, new ElementalTrait(1), h);
        }

        // Sea Drake hits try poison and stun on 50% resist rolls each; blindness lands if the
        // resist roll is under 0.5 or a separate coin flip succeeds, so unresisting heroes are
        // blinded more often.
        if (name.Contains("Sea Drake"))
        {
            if (h.heroData.StatusEffectResistRoll() < 0.5 && !h.heroData.ImmuneTo(StatusEffect.POISON))
            {
                h.AddStatusEffect(new StatusEffect(StatusEffect.POISON));
            }
            if (h.heroData.StatusEffectResistRoll() < 0.5 && !h.heroData.ImmuneTo(StatusEffect.STUN) && !h.hasStatusEffect(StatusEffect.STUN))
            {
                h.AddStatusEffect(new StatusEffect(StatusEffect.STUN));
            }
            if (!h.heroData.ImmuneTo(StatusEffect.BLINDNESS))
            {
                if (h.heroData.StatusEffectResistRoll() < 0.5 || PrimaryData.Rand.NextDouble() < 0.5)
                {
                    h.AddStatusEffect(new StatusEffect(StatusEffect.BLINDNESS));
                }
            }
        }

        // Strong poisoners and the ailment stage poison and stun non-immune heroes without a roll,
        // and always add STR_DOWN, which has no immunity check here.
        if (StrongPoisoner || DW && DWStage == DW_STAGE_AILMENT)
        {
            if (!h.heroData.ImmuneTo(StatusEffect.POISON))
            {
                h.AddStatusEffect(new StatusEffect(StatusEffect.POISON));
            }
            if (!h.heroData.ImmuneTo(StatusEffect.STUN) && !h.hasStatusEffect(StatusEffect.STUN))
            {
                h.AddStatusEffect(new StatusEffect(StatusEffect.STUN));
            }
            h.AddStatusEffect(new StatusEffect(StatusEffect.STR_DOWN));
        }
        if (SlowEffect && h.heroData.StatusEffectResistRoll() < 0.5 && !h.heroData.ImmuneTo(StatusEffect.STUN) && !h.hasStatusEffect(StatusEffect.STUN))
        {
            h.AddStatusEffect(new StatusEffect(StatusEffect.STUN));
        }
        // Heroes with "Machine" in their skill or gem skill name count as immune alongside real
        // poison immunity and get the IMMUNE label instead.
        if (Poisoner && h.heroData.StatusEffectResistRoll() < 0.25)
        {
            if (!h.heroData.SkillB.skillname.Contains("Machine") && !h.heroData.GemSkillName().Contains("Machine") && !h.heroData.ImmuneTo(StatusEffect.POISON))
			{
                h.AddStatusEffect(new StatusEffect(StatusEffect.POISON));
			} else {
				TextScript.ShowExclamText("IMMUNE!", Color.green, h.transform, h);
			}              
        }
        if (name.Contains("Mushroom Troll") || name.Contains("Lich") || name.Contains("Fire Crab"))
        {
            if (h.heroData.StatusEffectResistRoll() < 0.3)
            {
				if (h.heroData.ImmuneTo(StatusEffect.BLINDNESS)) {
					TextScript.ShowExclamText("IMMUNE!", Color.green, h.transform, h);
				} else {
					h.AddStatusEffect(new StatusEffect(StatusEffect.BLINDNESS));
				}
                // yield break ends the coroutine here, so the Malus check below is not reached
                // after this blindness roll.
                yield break;
            }
           
        }
        if (name.Contains("Malus"))
        {
            if (h.heroData.StatusEffectResistRoll() < 0.4)
            {
				if (h.heroData.ImmuneTo(StatusEffect.BLINDNESS)) {
					TextScript.ShowExclamText("IMMUNE!", Color.green, h.transform, h);
				} else {
					h.AddStatusEffect(new StatusEffect(StatusEffect.BLINDNESS));
				}
            }

        }
    }

    /// <summary>
    /// The this != null test uses the engine's destroyed-object check, so a hit landing after
    /// Destroy does not touch a missing Animator.
    /// </summary>
    void showHitAnimation()
    {
        if (!PrimaryData.dataMode && this != null)
        {
            GetComponent<Animator>().SetTrigger("Hit");
        }
    }

    /// <summary>
    /// Runs before any ShowExclamText call can reach the cached label.
    /// </summary>
    void Awake()
    {
        ExclamText = transform.Find("ExclamText").transform.GetComponent<Text>();
        ExclamTextAnimator = transform.Find("ExclamText").transform.GetComponent<Animator>();
    }
    /// <summary>
    /// In data mode the animator is switched off; the trigger calls elsewhere are also guarded by
    /// data mode.
    /// </summary>
    void Start()
    {
        if (PrimaryData.dataMode)
        {
            transform.GetComponent<Animator>().enabled = false;
        }
    }

    /// <summary>
    /// Rolls damage between minAttack and minAttack + range + 1. With min 10 and max 20 the range
    /// is 10, giving [10, 21); one STR_DOWN stack halves the range to [10, 16), two stacks divide
    /// it by 4; the charge stage quadruples it to [10, 51).
    /// </summary>
    IdleNumber Attack()
    {
        double range = maxAttack.toDouble() - minAttack.toDouble();
        if (statusEffects.Where(x => x.effectNumber == StatusEffect.STR_DOWN).Count() > 0)
        {
            range /= statusEffects.Where(x => x.effectNumber == StatusEffect.STR_DOWN).Count() * 2f;
        }
        if (DW && DWStage == DW_STAGE_CHARGE)
        {
            range *= 4;
        }
        return new IdleNumber(minAttack.toDouble() + PrimaryData.Rand.NextDouble() * (range + 1));
    }

    /// <summary>
    /// Does nothing once every hero is dead. Otherwise status effects run first, then healing, then
    /// stun, charm or a normal attack; the attack path also applies Deadly Stare and Spores,
    /// repeats for TripleTurn and advances the staged cycle.
    /// </summary>
    public void TakeTurn()
    {
        if (Battle.livingHeroes().Count < 1)
        {
            return;
        }
        StatusEffectCheck();
        // Poison or bleed in StatusEffectCheck may have dropped health below 1; the enemy then
        // only passes the turn.
        if (!currentHealth.IsGreaterThanOrEqualTo(1))
        {
            StartCoroutine(Battle.NextTurnAfterTime(0.25f / PrimaryData.SpeedMultiplier));
        }
        else
        {
            // Regen heals only when below max; the heal stage heals a tenth of max health each
            // turn, and HealEnemy clamps either heal to the missing health.
            if (Regen && !currentHealth.IsGreaterThanOrEqualTo(maxHealth)) {
                HealEnemy(new IdleNumber(maxHealth.toDouble() / 10));
            } else if (DW && DWStage == DW_STAGE_HEAL) {
                HealEnemy(new IdleNumber(maxHealth.toDouble() / 10));
            }
            if (turnMod == "skipped")
            {
                StartCoroutine(Battle.NextTurnAfterTime(0.25f / PrimaryData.SpeedMultiplier));
            }
            else
            {
                // A charmed enemy passes 33% of the time, or whenever it is the last living enemy;
                // otherwise it hits a random other enemy with its own Attack and element. The
                // reroll loop ends because at least two enemies are alive.
                if (statusEffects.Where(x => x.effectNumber == StatusEffect.CHARM).Count() > 0)
                {
                    //charmed, damage self
                    TextScript.ShowExclamText("CHARMED!", Color.red, gameObject.transform, null, this);
                    if (PrimaryData.Rand.NextDouble() < 0.33)
                    {
                        StartCoroutine(Battle.NextTurnAfterTime(1f / PrimaryData.SpeedMultiplier));
                    }
                    else if (Battle.livingEnemies().Count() < 2)
                    {
                        StartCoroutine(Battle.NextTurnAfterTime(1f / PrimaryData.SpeedMultiplier));
                    }
                    else
                    {
                        int i = PrimaryData.Rand.Next(Battle.livingEnemies().Count());
                        while (Battle.livingEnemies()[i] == this)
                        {
                            i = PrimaryData.Rand.Next(Battle.livingEnemies().Count());
                        }
                        Battle.livingEnemies()[i].DamageEnemy(Attack(), element, null);
						if (!PrimaryData.dataMode) {
							GetComponent<Animator>().SetTrigger("Attack3");
							WholeHealthBar.gameObject.SetActive(false);
							ElementImage.gameObject.SetActive(false);
							StartCoroutine(ShowHealthBarAfterTime(0.75f));
						}
                        StartCoroutine(Battle.NextTurnAfterTime(1f / PrimaryData.SpeedMultiplier));
                    }
                    
                }
                else
                {
                    //not charmed, do attack
                    List<HeroScript> livingHeroes = Battle.livingHeroes();
                    int index = 0;
                    bool index_found = false;
                    for (int i = 0; i < livingHeroes.Count; i++) {
                        if (livingHeroes[i].hasStatusEffect(StatusEffect.WALL)) {
                            index = i;
                            index_found = true;
                            break;
                        }
                        foreach (var item in livingHeroes[i].heroData.AllEquipment()) {
                            if (item.PrefixAggroBonus() > 0 && PrimaryData.Rand.NextDouble() < 0.5) {
                                index_found = true;
                                index = i;
                                break;
                            }
                        }
                        if (livingHeroes[i].heroData.HasPassive("Machine, Iron Will") && PrimaryData.Rand.NextDouble() < 0.5) {
                            index_found = true;
                            index = i;
                            break;
                        }
                        // The break inside the equipment loop only leaves that inner loop; this
                        // check carries it out of the hero loop.
                        if (index_found) {
                            break;
                        }
                    }
                    if (!index_found) {
                        index = PrimaryData.Rand.Next(livingHeroes.Count);
                    }
                    // A target with "Attraction" or "Stealth" triggers one uniform reroll, which
                    // may pick the same hero again.
                    if (livingHeroes[index].heroData.HasPassive("Attraction") || livingHeroes[index].heroData.HasPassive("Stealth"))
                    {
                        index = PrimaryData.Rand.Next(livingHeroes.Count);
                    }
                    // If the target is not protecting, the first protecting hero takes the hit
                    // instead and its protecting flag is spent.
                    if (!livingHeroes[index].protecting) {
                        for (int i = 0; i < livingHeroes.Count; i++) {
                            if (livingHeroes[i].protecting) {
                                TextScript.ShowExclamText("PROTECTED!", Color.cyan, livingHeroes[i].transform, livingHeroes[i]);
                                index = i;
                                livingHeroes[i].protecting = false;
                                break;
                            }
                        }
                    }


                    // Reflected hits come back at this enemy with the hero as source, so Thorns
                    // and the high-damage statistic treat that hero as the attacker; otherwise the
                    // hero takes damage after half a second, shortened by game speed.
                    if (!Battle.livingHeroes()[index].heroData.Dodged(Agility, 1f))
					{
                        if (Battle.livingHeroes()[index].ReflectsDamage())
                        {
                            DamageEnemy(Attack(), element, Battle.livingHeroes()[index]);
                            TextScript.ShowExclamText("Reflected!", Color.cyan, Battle.livingHeroes()[index].transform.Find("StatusImage").transform, Battle.livingHeroes()[index]);
                        }
                        else
                        {
                            StartCoroutine(DamagePlayerAfterDelay(index, 0.5f / PrimaryData.SpeedMultiplier));
                        }
                    }
					else
					{
						TextScript.ShowExclamText("Dodged!", Color.cyan, Battle.livingHeroes()[index].StatusImageTransform, Battle.livingHeroes()[index]);
					}

                    // Extra hits from PartySweep or DoubleAttack are skipped in the heal stage and
                    // in the charge stage until DWTurnsAtStage reaches 2, which is the third
                    // charge turn because the counter advances after this point.
                    if (!DW || (DWStage == DW_STAGE_NORMAL) || (DWStage == DW_STAGE_CHARGE && DWTurnsAtStage >= 2) || DWStage == DW_STAGE_THORNS || DWStage == DW_STAGE_AILMENT) {
                        if (PartySweep)
                        {
                            for (int i = 0; i < Battle.livingHeroes().Count; i++)
                            {
                                if (i != index)
                                {
                                    if (!Battle.livingHeroes()[i].heroData.Dodged(Agility, 1f))
                                    {
                                        StartCoroutine(DamagePlayerAfterDelay(i, 0.5f / PrimaryData.SpeedMultiplier));
                                    }
                                    else
                                    {
					                    TextScript.ShowExclamText("Dodged!", Color.cyan, Battle.livingHeroes()[i].transform.Find("StatusImage").transform, Battle.livingHeroes()[i]);
                                        SoundEffectScript.PlayDodge();
                                    }
                                }
                            }
                        }
                        else if (DoubleAttack && Battle.livingHeroes().Count > 1)
                        {
                            // Needs at least two living heroes so the reroll away from the main
                            // target can end.
                            int j = PrimaryData.Rand.Next(livingHeroes.Count);
                            while (j == index)
                            {
                                j = PrimaryData.Rand.Next(livingHeroes.Count);
                            }
                            if (!Battle.livingHeroes()[j].heroData.Dodged(Agility, 1f))
                            {
                                StartCoroutine(DamagePlayerAfterDelay(j, 0.5f / PrimaryData.SpeedMultiplier));
                            }
                            else
                            {
					            TextScript.ShowExclamText("Dodged!", Color.cyan, Battle.livingHeroes()[j].transform.Find("StatusImage").transform, Battle.livingHeroes()[j]);
                                SoundEffectScript.PlayDodge();
                            }
                        }
                    }





                    // Maps the target to an animation slot by hero identity; any hero that is not
                    // hero1, hero2 or hero3 uses the fourth slot and the Attack4 trigger.
                    int targetSlot = 0;
                    if (Battle.livingHeroes()[index].heroData == PrimaryData.hero1)
                    {
                        targetSlot = 0;
                    }
                    else if (Battle.livingHeroes()[index].heroData == PrimaryData.hero2)
                    {
                        targetSlot = 1;
                    }
                    else if (Battle.livingHeroes()[index].heroData == PrimaryData.hero3)
                    {
                        targetSlot = 2;
                    }
                    else
                    {
                        targetSlot = 3;
                    }
                    if (!PrimaryData.dataMode)
                    {


                        switch (targetSlot)
                        {
                            case 0:
                                GetComponent<Animator>().SetTrigger("Attack1");
                                break;
                            case 1:
                                GetComponent<Animator>().SetTrigger("Attack2");
                                break;
                            case 2:
                                GetComponent<Animator>().SetTrigger("Attack3");
                                break;
                            case 3:
                                GetComponent<Animator>().SetTrigger("Attack4");
                                break;
                        }
                        // The bar and element icon are hidden for the 0.75 s lunge and shown again
                        // by ShowHealthBarAfterTime.
                        WholeHealthBar.gameObject.SetActive(false);
                        ElementImage.gameObject.SetActive(false);
                        StartCoroutine(ShowHealthBarAfterTime(0.75f));
                    }

                    // Deadly Stare tries effect 1 at 0.925, halved for mini bosses (0.4625) and
                    // quartered for major bosses (0.23125). The hero's flag is cleared whether or
                    // not the enemy resisted.
                    if (Battle.livingHeroes()[index].hasDeadlyStare) {
                        float roll = 0.925f;
                        if (isMiniBoss) {
                            roll *= 0.5f;
                        }
                        if (isMajorBoss) {
                            roll *= 0.25f;
                        }
                        if (!StatusEffectResisted(1, roll)) {
                            AddStatusEffect(1);
                            TextScript.ShowTempLabel("Deadly Stare!", 1.25f);
                        }
                        Battle.livingHeroes()[index].hasDeadlyStare = false;
                    }
                    // Each living hero with spores tries effect 2 separately; the base 0.43 is
                    // scaled for bosses and raised by the cube root of Spirit over 100, so Spirit
                    // 1000 adds about 0.1. The spore flag is not cleared.
                    foreach (var hero in Battle.livingHeroes()) {
                        if (hero.hasSpores) {
                            float roll = 0.43f;
                            if (isMiniBoss) {
                                roll *= 0.5f;
                            }
                            if (isMajorBoss) {
                                roll *= 0.25f;
                            }
                            roll += (float)(System.Math.Pow(hero.heroData.Spirit().toDouble(), 0.333) / 100);
                            if (!StatusEffectResisted(2, roll)) {
                                AddStatusEffect(2);
                                TextScript.ShowTempLabel("Spores!", 1.25f);
                            }
                        }
                    }
                    // Steps Battle.currentTurnIndex back by one, not below 0, before scheduling
                    // the next turn; tripleTurnsTaken allows two such repeats and resets to 0 on
                    // the third pass.
                    if (TripleTurn && tripleTurnsTaken < 2) {
                        tripleTurnsTaken += 1;
                        StartCoroutine(Battle.NextTurnAfterTime(0.8f / PrimaryData.SpeedMultiplier));
                        Battle.currentTurnIndex--;
                        if (Battle.currentTurnIndex < 0) {
                            Battle.currentTurnIndex = 0;
                        }
                    } else {
                        tripleTurnsTaken = 0;
                        StartCoroutine(Battle.NextTurnAfterTime(1 / PrimaryData.SpeedMultiplier));
                    }

                    // Only attack turns advance the stage; stunned, charmed and dead turns return
                    // before reaching here.
                    if (DW) {
                        ProcessDWStage();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts the repeats TripleTurn has used in the current run of turns.
    /// </summary>
    int tripleTurnsTaken = 0;

    /// <summary>
    /// Each call counts one attack turn; on the third the stage advances, wrapping from 5 to 1, and
    /// both phase images swap to the new stage's sprite. Stage 1 therefore lasts three attack
    /// turns, then stage 2 the next three, and so on.
    /// </summary>
    void ProcessDWStage() {
        DWTurnsAtStage++;
        if (DWTurnsAtStage >= 3) {
            DWTurnsAtStage = 0;
            DWStage++;
            if (DWStage > 5) {
                DWStage = 1;
            }
            switch (DWStage) {
                case DW_STAGE_NORMAL:
                    transform.Find("Image/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWNormalPhase");
                    transform.Find("Image2/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWNormalPhase");
                    break;
                case DW_STAGE_AILMENT:
                    transform.Find("Image/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWAilmentPhase");
                    transform.Find("Image2/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWAilmentPhase");
                    break;
                case DW_STAGE_CHARGE:
                    transform.Find("Image/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWChargePhase");
                    transform.Find("Image2/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWChargePhase");
                    break;
                case DW_STAGE_HEAL:
                    transform.Find("Image/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWHealPhase");
                    transform.Find("Image2/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWHealPhase");
                    break;
                case DW_STAGE_THORNS:
                    transform.Find("Image/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWThornsPhase");
                    transform.Find("Image2/DWPhase").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemySprites/DWPhases/DWThornsPhase");
                    break;

            }
        }
    }

    /// <summary>
    /// The gameObject check stops the bar being re-shown after the enemy was destroyed during the
    /// wait.
    /// </summary>
    IEnumerator ShowHealthBarAfterTime(float time)
    {
        
        yield return new WaitForSeconds(time);
        if (this.gameObject != null)
        {
            WholeHealthBar.gameObject.SetActive(true);
            ElementImage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes the bar width, the health text and, only while no status effects remain, the
    /// element icon and colours. Returns early when this object has been destroyed.
    /// </summary>
    void SetHealthBar()
    {
        if (this == null)
        {
            return;
        }

        // Clamps negative health to 0 so the bar never gets a negative width.
        if (!currentHealth.IsGreaterThanOrEqualTo(0))
        {
            currentHealth = new IdleNumber(0);
        }
        float percent = (float)(currentHealth.toDouble() / maxHealth.toDouble());



        if (healthBar == null)
        {
            healthBar = this.gameObject.transform.Find("ImageEnemyHealth").transform.Find("HealthBar").gameObject;
            ElementImage = transform.Find("ElementImage").gameObject;
            WholeHealthBar = transform.Find("ImageEnemyHealth").gameObject;
        }
        if (healthText == null)
        {
            // Unlike SetElement, only the "He Knows" passive reveals the text here, and the text
            // is looked up under ImageEnemyHealth.
            foreach(var hero in PrimaryData.HeroList())
            {
                if (hero.HasPassive("He Knows"))
                {
                    this.gameObject.transform.Find("ImageEnemyHealth").transform.Find("HealthText").gameObject.SetActive(true);
                }
            }
            healthText = this.gameObject.transform.Find("ImageEnemyHealth").transform.Find("HealthText").gameObject;
        }
        healthBar.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(hbarMaxPixels * percent, 9);
        healthText.transform.GetComponent<Text>().text = currentHealth.StringVersionC() + "/" + maxHealth.StringVersionC() + " HP";

        // While any status effect remains the effect icon set by AddStatusEffect stays; the
        // element icon returns only after the last effect is removed.
        if (statusEffects.Count == 0)
        {
            transform.Find("ElementImage").transform.GetComponent<Image>().sprite
            = element.Image();

            Color c = element.color();
            transform.Find("ImageEnemyHealth").transform.Find("HealthBar").transform.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.8f);
            transform.Find("ElementImage").transform.GetComponent<Image>().color = new Color(c.r, c.g, c.b,
                (float)(currentHealth.toDouble() / maxHealth.toDouble()));

        }
    }

    /// <summary>
    /// Clamps the heal to the missing health, shows a green "+amount" label on the enemy, then
    /// updates health and the bar. With 1000 max, 950 current and a heal of 100, only 50 is applied
    /// and shown.
    /// </summary>
    public void HealEnemy(IdleNumber amount)
    {
        IdleNumber idm = new IdleNumber(maxHealth);
        idm.SubtractNumber(currentHealth);
        if (amount.IsGreaterThanOrEqualTo(idm))
        {
            amount = new IdleNumber(idm);
        }

        GameObject damageLabel = (GameObject)Instantiate(Resources.Load("DamagePrefab"));
        damageLabel.transform.Find("Text").GetComponent<Text>().color = new Color(0, 255, 0, 1);
        damageLabel.transform.Find("Text").transform.GetComponent<Text>().text = "+" + amount.StringVersionC();
        damageLabel.transform.SetParent(gameObject.transform, false);
        damageLabel.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        // The label's animation runs at a sixth of normal speed times the game speed, and the
        // label is destroyed after 1.5 / (speed / 2) seconds, 3 seconds at speed 1.
        damageLabel.transform.GetComponent<Animator>().speed = 0.33f * PrimaryData.SpeedMultiplier / 2;
        Destroy(damageLabel, 1.5f / (PrimaryData.SpeedMultiplier / 2));

        currentHealth.AddNumber(amount);
        SetHealthBar();
    }

    /// <summary>
    /// Decides this enemy's drop and stores it in lootItem; null means no item. The Star Serpent in
    /// the space level follows its own reward table and ignores currentlyStealing; every other
    /// enemy rolls against a no-loot chance, then a rarity roll.
    /// </summary>
    public void setLoot(bool currentlyStealing)
    {
        if (Level.level == Level.SPACE && name == "Star Serpent")
        {
            if (isMajorBoss) {
                // The first major Star Serpent kill in each dimension is recorded and pays a
                // reward picked by timesDimensionWarped; later kills in the same dimension drop a
                // random gem instead.
                if (!PrimaryData.SpaceSerpentsBeaten.Contains(PrimaryData.Dimension()))
				{
					PrimaryData.SpaceSerpentsBeaten.Add(PrimaryData.Dimension());
					switch ((int)PrimaryData.timesDimensionWarped)
					{
						case 59:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Firey Breath II", Color.white, 1000, 0, 1);
							break;
						case 19:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Fortification II", Color.white, 1000, 0, 1);
							break;
						case 49:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Spiritual Resonance II", Color.white, 1000, 0, 1);
							break;
						case 39:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Eyes on the Prize II", Color.white, 1000, 0, 1);
							break;
						case 29:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Pump Up II", Color.white, 1000, 0, 1);
							break;
						case 69:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Galloping II", Color.white, 1000, 0, 1);
							break;
						case 9:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Willpower II", Color.white, 1000, 0, 1);
							break;
						case 99:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Dimensional Manipulation II", Color.white, 1000, 0, 1);
							break;
						case 89:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Firey Breath III", Color.white, 1000, 0, 1);
							break;
						case 199:
							lootItem = new Item("Passive Skill Gem", string.Empty, "Dimensional Manipulation III", Color.white, 1000, 0, 1);
							break;
						case 24:
							lootItem = new Item("Excalibur II", string.Empty, string.Empty, Color.white, 1, 0, 1 + PrimaryData.Rand.NextDouble());
							break;
						case 44:
							lootItem = new Item("Dragon Claw", string.Empty, string.Empty, Color.white, 1, 0, 1 + PrimaryData.Rand.NextDouble());
							break;
						case 64:
							lootItem = new Item("Merlin's Wand", string.Empty, string.Empty, Color.white, 1, 0, 1 + PrimaryData.Rand.NextDouble());
							break;
						case 84:
							lootItem = new Item("Thor's Breastplate", string.Empty, string.Empty, Color.white, 2, 0, 1 + PrimaryData.Rand.NextDouble());
							break;
						default:
							// Warp counts without a fixed case are sorted by last digit: 1, 3, 4,
							// 6, 8 and 9 give an ingot whose kind depends on the warp count, while
							// 2, 5, 7 and 0 give a tablet with a tier.
							if ((int)PrimaryData.timesDimensionWarped % 10 == 1 || (int)PrimaryData.timesDimensionWarped % 10 == 6)
							{
								if (PrimaryData.timesDimensionWarped < 5)
								{
									lootItem = new Item("Iron Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else if (PrimaryData.timesDimensionWarped < 15)
								{
									lootItem = new Item("Steel Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else if (PrimaryData.timesDimensionWarped < 25)
								{
									lootItem = new Item("Orichalcum Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else
								{
									lootItem = new Item("Mithril Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
							}
							else if ((int)PrimaryData.timesDimensionWarped % 10 == 2 || (int)PrimaryData.timesDimensionWarped % 10 == 7)
							{
                                // Tier is 1 + (warp - 40) / 20, truncated and kept in 1 to 6: warp
                                // 102 gives 1 + 3 = 4; warp 12 gives 1 + (-1) = 0, raised to 1.
                                int tier = Math.Max(1, Math.Min(6, 1 + ((int)(PrimaryData.timesDimensionWarped - 40.0) / 20)));
								if (PrimaryData.timesDimensionWarped < 10)
								{
									lootItem = new Item("Tablet of Brawn", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
								else if (PrimaryData.timesDimensionWarped < 20)
								{
									lootItem = new Item("Tablet of Luster", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
								else if (PrimaryData.timesDimensionWarped < 30)
								{
									lootItem = new Item("Ancient Tablet", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
								else
								{
									lootItem = new Item("Tablet of Ascension", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
							}
							else if ((int)PrimaryData.timesDimensionWarped % 10 == 3 || (int)PrimaryData.timesDimensionWarped % 10 == 8)
							{
								if (PrimaryData.timesDimensionWarped < 5)
								{
									lootItem = new Item("Iron Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else if (PrimaryData.timesDimensionWarped < 15)
								{
									lootItem = new Item("Steel Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else if (PrimaryData.timesDimensionWarped < 25)
								{
									lootItem = new Item("Orichalcum Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else
								{
									lootItem = new Item("Mithril Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
							}
							else if ((int)PrimaryData.timesDimensionWarped % 10 == 4 || (int)PrimaryData.timesDimensionWarped % 10 == 9)
							{
								if (PrimaryData.timesDimensionWarped < 5)
								{
									lootItem = new Item("Iron Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else if (PrimaryData.timesDimensionWarped < 15)
								{
									lootItem = new Item("Steel Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else if (PrimaryData.timesDimensionWarped < 25)
								{
									lootItem = new Item("Orichalcum Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
								else
								{
									lootItem = new Item("Mithril Ingot", string.Empty, string.Empty, Color.white, 600, 0, 1 + PrimaryData.Rand.NextDouble());
								}
							}
							else if ((int)PrimaryData.timesDimensionWarped % 10 == 5 || (int)PrimaryData.timesDimensionWarped % 10 == 0)
							{
                                int tier = Math.Max(1, Math.Min(6, 1 + ((int)(PrimaryData.timesDimensionWarped - 40.0) / 20)));
								if (PrimaryData.timesDimensionWarped < 10)
								{
									lootItem = new Item("Tablet of the Magi", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
								else if (PrimaryData.timesDimensionWarped < 20)
								{
									lootItem = new Item("Tablet of Luster", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
								else if (PrimaryData.timesDimensionWarped < 30)
								{
									lootItem = new Item("Ancient Tablet", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
								else
								{
									lootItem = new Item("Tablet of Ascension", string.Empty, string.Empty, Color.white, 601, 0, 1 + PrimaryData.Rand.NextDouble()) { tier = tier };
								}
							} else {
								lootItem = null;
							}
							break;
					}
                } else {
					// Tier starts at 1, gains fixed steps at dimensions above 1, 9, 24, 49 and 99,
					// a coin-flip step above 4, and four more coin-flip steps in every dimension.
					// Dimension 1 gives 1 to 5; dimension 120 gives 6 to 11.
					int tier = 1;
					if (PrimaryData.Dimension() > 1) { tier += 1; }
					if (PrimaryData.Dimension() > 4) { tier += PrimaryData.Rand.Next(2); }
					if (PrimaryData.Dimension() > 9) { tier += 1; }
					tier += PrimaryData.Rand.Next(2);
					if (PrimaryData.Dimension() > 24) { tier += 1; }
					tier += PrimaryData.Rand.Next(2);
					if (PrimaryData.Dimension() > 49) { tier += 1; }
					tier += PrimaryData.Rand.Next(2);
					if (PrimaryData.Dimension() > 99) { tier += 1; }
					tier += PrimaryData.Rand.Next(2);
					lootItem = Item.RandomGem(tier);
				}
            } else {
                lootItem = null;
            }
        }
        else
        {
            // Starts at a 98% no-loot chance, lowered by each living hero's loot modifier but not
            // below 88%.
            float noLootChance = 0.98f;
            foreach (HeroData hero in PrimaryData.HeroList())
            {
                if (hero.IsAlive())
                {
                    noLootChance -= hero.LootChanceModifier();
                }
            }
            if (noLootChance < 0.88f)
            {
                noLootChance = 0.88f;
            }
            double lootCount = PrimaryData.currentRunCommon.Count() + PrimaryData.currentRunRare.Count()
                + PrimaryData.CurrentRunLegendary.Count() + PrimaryData.CurrentRunEpic.Count();
            // Each full 15 items already found this run cuts the drop chance by a quarter: at 0.9
            // with 31 items the loop runs twice, taking the drop chance from 0.1 to 0.075 to
            // 0.05625. Exactly 30 items runs once.
            while (lootCount > 15)
            {
                lootCount -= 15;
                noLootChance = 1 - (1 - noLootChance) * (0.75f);
            }
            // Stealing removes the no-loot chance entirely; Scavenge divides it by ten and is
            // consumed by this call whether or not it was used.
            if (currentlyStealing)
            {
                noLootChance = 0;
            }
            if (HeroScript.UsingScavenge) {
                noLootChance /= 10;
            }
            HeroScript.UsingScavenge = false;
            // Normal enemies drop with probability 1 - noLootChance; mini bosses roll against half
            // that chance and always drop on level 1; major bosses skip both rolls.
            if (!isMiniBoss && !isMajorBoss && PrimaryData.Rand.NextDouble() < noLootChance)
            {
                lootItem = null;
            }
            
            else if (isMiniBoss && PrimaryData.Rand.NextDouble() < noLootChance / 2 && PrimaryData.currentLevel > 1)
            {
                lootItem = null;
            }
            else
            {
                // Major bosses roll in [0.8, 1.0), so they never get commons, and their level is
                // added again to rare and higher drops.
                double lootTypeRoll = PrimaryData.Rand.NextDouble();
                double majorLevels = 0;
                if (isMajorBoss) {
                    lootTypeRoll = PrimaryData.Rand.NextDouble() * 0.2 + 0.8;
                    majorLevels = enemyLevel;
                    // Timeline-specific unique items replace the normal roll for Malus and the
                    // Goblin King and return at once.
                    if (name.Contains("Malus") && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN))
                    {
                        lootItem = new Item("Gizzard Girdle", string.Empty, string.Empty, Color.white, 500, 0, 1 + PrimaryData.Rand.NextDouble());
                        return;
                    } else if (name.Contains("Malus") && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON))
                    {
                        lootItem = new Item("Crucifix", string.Empty, string.Empty, Color.white, 500, 0, 1 + PrimaryData.Rand.NextDouble());
                        return;
                    } else if (name.Contains("Goblin King") && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION)) {
                        // Goblin Boots drop only when no hero wears them and neither inventory
                        // holds a pair; the multiplier is floored at 1.5, so it lies in [1.5, 2).
                        bool hasBoots = false;
                        foreach (var hero in PrimaryData.AllHeroesList()) {
                            if (hero.boots != null && hero.boots._name == "Goblin Boots") {
                                hasBoots = true;
                                break;
                            }
                            foreach (var item in InventoryScript.inventory) {
                                if (item._name == "Goblin Boots") {
                                    hasBoots = true;
                                    break;
                                }
                            }
                            foreach (var item in StorageScript.inventory) {
                                if (item._name == "Goblin Boots") {
                                    hasBoots = true;
                                    break;
                                }
                            }
                        }
                        if (!hasBoots) {
                            double multi = 1 + PrimaryData.Rand.NextDouble();
                            if (multi < 1.5) { multi = 1.5; }
                            lootItem = new Item("Goblin Boots", string.Empty, string.Empty, Color.white, 9, 0, multi);
                            return;
                        }
                    } else if (name.Contains("Goblin King") && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
                        lootItem = new Item("Butterfly Wings", string.Empty, string.Empty, Color.white, 500, 0, 1 + PrimaryData.Rand.NextDouble());
                        return;
                    } else if (name.Contains("Malus") && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HEROES_DESTINY))
                    {
                        lootItem = new Item("Ring of Destiny", string.Empty, string.Empty, Color.white, 500, 0, 1 + PrimaryData.Rand.NextDouble());

                        return;
                    }
                    else if (name.Contains("Malus") && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING) && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER))
                    {
                        lootItem = new Item("Mana Master's Ring", string.Empty, string.Empty, Color.white, 500, 0, 1 + PrimaryData.Rand.NextDouble());
                        return;
                    }
                }
                // A major boss drops a tier-1 gem when neither storage nor inventory holds any
                // gemstone.
                if (isMajorBoss) {
                    int gems = StorageScript.inventory.Where(i => i.type == Item.GEMSTONE).Count() 
                        + InventoryScript.inventory.Where(i => i.type == Item.GEMSTONE).Count();
                    if (gems < 1) {
                        lootItem = Item.RandomGem(1);
                        return;
                    }
                }
                
                // Each living hero with "Lucky Looter" adds 0.033 and with "Spirit of the Season"
                // 0.025; the sum is then multiplied by temple treasure find and the active wizard
                // power bonus, so the roll can exceed 1.
                foreach (HeroScript hero in Battle.livingHeroes())
                {
                    if (hero.heroData.HasPassive("Lucky Looter"))
                    {
                        lootTypeRoll += 0.033;
                    }
                    if (hero.heroData.HasPassive("Spirit of the Season"))
                    {
                        lootTypeRoll += 0.025;
                    }
                }
                lootTypeRoll *= 1 + TempleTimeScript.TreasureFind();
                if (WizardPower.PowerIsActive(11)) {
                    lootTypeRoll *= 1 + WizardPower.PowerPercent(11);
                }

                // Below 0.75 the drop is common, below 0.95 rare; above that a gem stone may
                // replace the item depending on the enemy's collection rank, and otherwise a
                // rarity-2 item drops.
                if (lootTypeRoll < 0.75)
                {
                    //common
                    lootItem = Item.RandomItem(enemyLevel + 1, 0);
                }
                else if (lootTypeRoll < 0.95)
                {
                    //rare
                    lootItem = Item.RandomItem(enemyLevel + 1 + majorLevels, 1);
                }
                
                else if (CollectionData.Rank(1, name) > 4 && PrimaryData.Rand.NextDouble() > 0.95) {
                    //gemstone
                    switch (Level.level) {
                        case 1: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 2, 3); break;
                        case 2: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 2, 3); break;
                        case 3: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 2, 3); break;
                        case 4: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 5, 3); break;
                        case 5: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 5, 3); break;
                        case 6: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 5, 3); break;
                        case 7: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 3); break;
                        case 8: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 3); break;
                        case 9: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 3); break;
                        case 10: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 7, 3); break;
                        case 11: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 7, 3); break;
                        case 12: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 7, 3); break;
                        case 13: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 4, 3); break;
                        case 14: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 4, 3); break;
                        case 15: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 4, 3); break;
                        case 16: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 6, 3); break;
                        case 19: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 8, 3); break;
                        case 20: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 3, 3); break;
                    }
                }
                else if (CollectionData.Rank(1, name) > 2 && PrimaryData.Rand.NextDouble() > 0.9)
                {
                    //gemstone
                    switch (Level.level)
                    {
                        case 1: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 2, 1); break;
                        case 2: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 2, 1); break;
                        case 3: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 2, 1); break;
                        case 4: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 5, 1); break;
                        case 5: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 5, 1); break;
                        case 6: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 5, 1); break;
                        case 7: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 1); break;
                        case 8: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 1); break;
                        case 9: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 1); break;
                        case 10: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 7, 1); break;
                        case 11: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 7, 1); break;
                        case 12: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 7, 1); break;
                        case 13: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 4, 1); break;
                        case 14: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 4, 1); break;
                        case 15: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 4, 1); break;
                        case 16: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 6, 1); break;
                        case 19: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 8, 1); break;
                        case 20: lootItem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 3, 1); break;
                    }
                }
                else
                {
                    //epic
                    lootItem = Item.RandomItem(enemyLevel + 1 + majorLevels, 2);
                }
            }
        }
    }

    /// <summary>
    /// Rolls a drop as if stealing and, if one results, records it in the run's bucket for its
    /// rarity and shows a chest over the Canvas at the enemy's position for 1.5 seconds, shortened
    /// by game speed.
    /// </summary>
    public void GetLoot()
    {
        setLoot(true);
        if (lootItem == null)
        {
            return;
        }
        GameObject chestPrefab = (GameObject)Instantiate(Resources.Load("ChestLootPrefab"));
        // Rarities 1, 2 and 3 each have a chest icon and bucket; anything else counts as common
        // and keeps the prefab's default icon.
        if (lootItem.rarity == 1)
        {
            chestPrefab.transform.Find("Image").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Rare Chest Icon");
            PrimaryData.currentRunRare.Add(lootItem);
        }
        else if (lootItem.rarity == 2)
        {
            chestPrefab.transform.Find("Image").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Legendary Chest Icon");
            PrimaryData.CurrentRunLegendary.Add(lootItem);
        }
        else if (lootItem.rarity == 3)
        {
            chestPrefab.transform.Find("Image").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Epic Chest Icon");
            PrimaryData.CurrentRunEpic.Add(lootItem);
        }
        else
        {
            PrimaryData.currentRunCommon.Add(lootItem);
        }
        chestPrefab.transform.SetParent(GameObject.Find("Canvas").transform, false);
        chestPrefab.transform.position = this.gameObject.transform.position;
        chestPrefab.transform.GetComponent<Animator>().speed = PrimaryData.SpeedMultiplier;
        Destroy(chestPrefab, 1.5f / PrimaryData.SpeedMultiplier);
        PrimaryData.SetResourceText();
    }
    /// <summary>
    /// HiDodge enemies first get a flat 50% dodge. Otherwise the agility ratio (own agility / 3 /
    /// attacker agility, capped at 5) is divided by the attack modifier and by 4 when stunned or
    /// HiDodge, then a tenth of it is the chance, kept between 0.05 and 0.75.
    /// </summary>
    public bool Dodged(IdleNumber attackingAgility, float attackingModifier)
    {
        if (HiDodge) {
            if (PrimaryData.Rand.NextDouble() < 0.5) {
                return true;
            }
        }
        // Example: agility 300 against 100 gives 300 / 3 / 100 = 1, a 10% chance; the cap of 5
        // gives 50%, so 75% is reached only with an attack modifier below about 0.67.
        double ourAgility = Math.Min(5, (Agility.toDouble()) / 3 / attackingAgility.toDouble());

        double modifiedAgility = (ourAgility / (attackingModifier));
        if (HasStatusEffect(StatusEffect.STUN))
        {
            modifiedAgility /= 4;
        }
        if (HiDodge) {
            modifiedAgility /= 4;
        }
        double dodgeChance = modifiedAgility/10;
        if (dodgeChance < 0.05)
        {
            dodgeChance = 0.05;
        }
        if (dodgeChance > 0.75)
        {
            dodgeChance = 0.75;
        }

        if (PrimaryData.Rand.NextDouble() < dodgeChance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Applies immunity and resistance multipliers, per-enemy rules, hero passives and sap, then
    /// element and resist modifiers; subtracts the result, returns thorn damage, and on a kill
    /// credits rewards, drops loot and checks for the end of battle. Thrust skips every rule before
    /// the reset below.
    /// </summary>
    public void DamageEnemy(IdleNumber dmg, ElementalTrait e, HeroScript source)
    {
        if (PhysImmune && e.trait == 1 && !HeroScript.UsingThrust)
        {
            ShowExclamText("Immune!", Color.red);
            dmg = new IdleNumber(dmg.toDouble() * 0.05);
        }
        else if (MagImmune && e.trait != 1 && e.trait != 8 && !HeroScript.UsingThrust)
        {
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			ShowExclamText("Resisted!", Color.red);
			dmg = new IdleNumber(dmg.toDouble() * 0.2);
		} else {
			ShowExclamText("Immune!", Color.red);
			dmg = new IdleNumber(dmg.toDouble() * 0.05);
		}
        }

        // These resistances stack with the immunities above: a PhysImmune enemy that also has
        // HiDef takes 0.05 * 0.2 = 1% of a trait-1 hit.
        if (e.trait == 1 && HiDef && !HeroScript.UsingThrust)
        {
            ShowExclamText("Resisted!", Color.red);
			dmg = new IdleNumber(dmg.toDouble() * 0.2);

        }
        else if (e.trait != 1 && e.trait != 8 && HiMagDef && !HeroScript.UsingThrust)
        {
            ShowExclamText("Resisted!", Color.red);
            dmg = new IdleNumber(dmg.toDouble() * 0.2);

        }

        // Water Crab is immune to traits 8, 2 and 6; Frost Hawk resists every trait except those
        // three; Sea Drake halves everything.
        if (name == "Water Crab" && !HeroScript.UsingThrust)
        {
            if (e.trait == 8 || e.trait == 2 || e.trait == 6)
            {
			if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
				ShowExclamText("Resisted!", Color.red);
				dmg = new IdleNumber(dmg.toDouble() * 0.2);
			} else {
				ShowExclamText("Immune!", Color.red);
				dmg = new IdleNumber(dmg.toDouble() * 0.05);
			}

            }
        }
        else if (name == "Frost Hawk" && !HeroScript.UsingThrust)
        {
            if (e.trait == 8 || e.trait == 2 || e.trait == 6)
            {
                //good
            }
            else
            {
                ShowExclamText("Resisted!", Color.red);
                dmg = new IdleNumber(dmg.toDouble() * 0.2);
            }
        }
        else if (name == "Sea Drake" && !HeroScript.UsingThrust)
        {
            dmg.MultiplyBy(0.5);
        }

        // Loops over all battle heroes but counts only living ones; each living "Arcane Diviner"
        // doubles the damage when the attack element is strong against this enemy, so two of them
        // quadruple it.
        foreach (var hero in Battle.heroes)
        {
            if (hero.heroData.IsAlive() && hero.heroData.HasPassive("Arcane Diviner")
                && e.AttackModifierAgainst(element) > 1)
            {
                // Apply a 2x damage multiplier if the attacking element is strong against the enemy's element.
                dmg.MultiplyBy(2);
            }
        }
        if (SapPercent > 0) {
            dmg = new IdleNumber(dmg.toDouble() * (1 + (SapPercent * 10)));
        }

        // Thrust covers only one hit, so the flag is cleared here even if the enemy is already
        // done.
        HeroScript.UsingThrust = false;
        if (this == null)
        {
            return;
        }
        if (!done)
        {
            // Traits 6 and 2 gain 25% per living hero with "Mummy's Curse" in their skill or gem
            // skill: two such heroes give 1.5 times.
            float mummyMod = 1;
            if (e.trait == 6 || e.trait == 2) {
                foreach (var hero in Battle.livingHeroes()) {
                    if (hero.heroData.SkillB.skillname.Contains("Mummy's Curse")
                        || hero.heroData.GemSkillName().Contains("Mummy's Curse")) {
                        mummyMod += 0.25f;
                    }
                }
            }
            
            // The element modifier is applied here to the already scaled damage, and the
            // resisted-element cut follows it.
            IdleNumber finalDamage = new IdleNumber(dmg.toDouble() * e.AttackModifierAgainst(element) * mummyMod);
            if (resistedElements.Contains(e.trait))
            {
                Debug.Log("RESISTED");
                finalDamage = new IdleNumber(finalDamage.toDouble() * 0.1);
                TextScript.ShowTempLabel("Element Resisted!", 0.75f);
                TextScript.ShowExclamText("RESISTED!", Color.white, transform, null, this);
            }

            // Each hit is capped at a fortieth of max health, so killing such an enemy takes at
            // least 40 hits.
            if (DW && finalDamage.toDouble() > maxHealth.toDouble() / 40) {
                finalDamage = new IdleNumber(maxHealth.toDouble() / 40);
            }

            if (!Settings.HideDamage && !PrimaryData.dataMode)
            {
                //show damage above enemy
                TextScript.ShowDamage(finalDamage.StringVersionC(), e.color(), this.gameObject.transform);
            }
            
            showHitAnimation();

            // Only hero-sourced hits are offered to the high-damage statistic, labelled with the
            // hero's name, level and class.
            if (source != null)
            {
                Stats.CheckHighDamage(finalDamage.toDouble(), source.heroData.characterName + ", Lv. "
                    + source.heroData.Level + " " + source.heroData.characterClass);
            }

            //reduce the hp by the damage amount. 
            bool zero = false;
            // Damage above the remaining health is cut to it, and zero marks the hit as a kill so
            // the death branch runs even if the subtraction is inexact.
            if (finalDamage.IsGreaterThanOrEqualTo(currentHealth))
            {
                finalDamage = new IdleNumber(currentHealth);
                zero = true;
            }
            currentHealth.SubtractNumber(new IdleNumber(finalDamage));
            // Returns half the dealt damage to the hero with Thorns, or all of it in the thorns
            // stage; a 400 hit sends back 200 or 400. Hits with no source return nothing.
            if (Thorns && source != null)
			{
                source.DamageHero(new IdleNumber(finalDamage.toDouble() / 2), new ElementalTrait(1), true);
            } else if (DW && DWStage == DW_STAGE_THORNS && source != null) {
				source.DamageHero(new IdleNumber(finalDamage.toDouble()), new ElementalTrait(1), true);
			}

            //if the hp <= 0
            if (!currentHealth.IsGreaterThanOrEqualTo(1) || zero)
            {
                // From here the kill is recorded: kill count, achievement check, collection entry
                // and an empty bar; done blocks any later damage or clicks.
                currentHealth = new IdleNumber(0);
                Stats.TotalKills += 1;
                AccoladesScript.AchievementCheck(20);
                CollectionData.AddCollectionObject(1, name);
                SetHealthBar();

                done = true;
                transform.Find("Shadow").gameObject.SetActive(false);
                // Bosses stay on screen 5.25 seconds, shortened by game speed, for the KillBoss
                // animation; normal enemies are destroyed after a fixed 0.5 seconds.
                if (isMiniBoss || isMajorBoss)
                {
                    if (!PrimaryData.dataMode) {
                        GetComponent<Animator>().SetTrigger("KillBoss");
                    }
                    Destroy(this.gameObject, 5.25f / PrimaryData.SpeedMultiplier);
                    SoundEffectScript.PlayBossKilled();
                    if (isMajorBoss) {
                        GameObject.Find("ImageLevelPanel").transform.Find("ButtonLeft").gameObject.SetActive(false);
                        if (Level.level == Level.CASTLE)
                        {
                            // Beating the castle's major boss raises highestDimension when the
                            // current warp count has reached at least one below it, and records
                            // both active timelines as beaten.
                            if (PrimaryData.timesDimensionWarped >= PrimaryData.highestDimension - 1) {
                                PrimaryData.highestDimension++;
                            }
                            Stats.BeatTimeline(AlternateTimeline.currentTimelineA);
                            Stats.BeatTimeline(AlternateTimeline.currentTimelineB);
                        }
                    }
                }
                else
                {
                    if (!PrimaryData.dataMode) {
                        GetComponent<Animator>().SetTrigger("Kill");
                    }
                    Destroy(this.gameObject, 0.5f);
                    SoundEffectScript.PlayEnemyKilled();
                }
                PrimaryData._currentRunAscensionTokens.AddNumber(ascensionTokens);
                // Multiplies in every battle hero's time mana multiplier, whether alive or not.
                double heroTMMultiplier = 1;
                foreach (HeroScript hs in Battle.heroes) {
                    heroTMMultiplier *= hs.heroData.TMMultiplier();
                }

                // These multipliers overwrite this enemy's own reward fields; they run once
                // because done stops later hits from reaching the kill branch.
                timeMana = new IdleNumber(timeMana.toDouble() * AlternateTimeline.TMModifiers() 
                    * TempleTimeScript.TMMultiplier(PrimaryData.StatueLevelGPM) * heroTMMultiplier * PrimaryData.ResourceMultiplier);

                if (PumpkinSmashed) {
                    timeMana = new IdleNumber(timeMana.toDouble() * 1.2);
                    gems = new IdleNumber(gems.toDouble() * 1.2);
					pumpkins *= 1.2;
					gold = new IdleNumber(gold.toDouble() * 1.2);
                }
                if (IdleTime.IsChristmas()) {
                    pumpkins *= 2;
                    gold.MultiplyBy(2);
                    gems.MultiplyBy(2);
                    timeMana.MultiplyBy(2);
                }
				if (WizardPower.PowerIsActive(9)) {
					gold.MultiplyBy(WizardPower.PowerPercent(9) + 1);
				}
                if (PrimaryData.GoldPotion) {
                    gold.MultiplyBy(1.4);
                }
                PrimaryData.RunTMGained += timeMana.toDouble();
                PrimaryData._currentRunTimeMana.AddNumber(timeMana);
                PrimaryData._currentRunGems.AddNumber(gems);
                if (PrimaryData._currentRunSeasonal == null) {
					PrimaryData._currentRunSeasonal = new IdleNumber(0);
                }
				PrimaryData._currentRunSeasonal.AddNumber(pumpkins);
                PrimaryData.currentRunWizardPowerXP += WizardPowerXP;

                // Any time mana earned before the rebirth story has been shown sets a flag in the
                // town.
                if (timeMana.IsGreaterThanOrEqualTo(1) && !StoryScript.RebirthStoryShown)
                {
                    //show an exclam text above the rebirth button
                    TownScript.firstRebirthPoints = true;
                }
                // No item means gold: a gold-burst animation plays outside data mode and the gold
                // is paid out.
                setLoot(false);
                if (lootItem == null)
                {

                    if (!PrimaryData.dataMode) {
                        if (lootPrefab == null)
                        {
                            lootPrefab = (GameObject)Instantiate(Resources.Load("LootAnimationPrefab"));
                        }
                        GameObject lootPrefab2 = Instantiate(lootPrefab);

                        lootPrefab2.transform.SetParent(GameObject.Find("Canvas").transform, false);
                        lootPrefab2.transform.position = this.gameObject.transform.position;
                        lootPrefab2.transform.GetComponent<Animator>().speed = PrimaryData.SpeedMultiplier * 0.8f;
                        Destroy(lootPrefab2, 2.5f / PrimaryData.SpeedMultiplier);
                    }
                    // Each living hero adds its flat bonus, then applies its multiplier, so order
                    // matters: gold 100 with two heroes giving +10 and x1.5 becomes 165, then
                    // 262.5, before statue and resource multipliers.
                    IdleNumber idm = new IdleNumber(gold);
                    foreach (HeroScript hs in Battle.livingHeroes())
                    {
                        idm.AddNumber(hs.heroData.FlatGoldBonus());
                        idm.MultiplyBy(hs.heroData.GoldMultiplier());
                    }
                    idm = new IdleNumber(idm.toDouble() * TempleTimeScript.StatueGoldMultiplier(PrimaryData.StatueLevelGold) * PrimaryData.ResourceMultiplier);
                    PrimaryData.AddBattleGold(idm);
                    PrimaryData.RunGPGained += idm.toDouble();
                }
                else
                {
                    // An item drop replaces the gold: the chest is cloned from the shared
                    // template, filed under its rarity's bucket, and parented to this enemy so it
                    // shows at the enemy's position.
                    if (lootChestPrefab == null)
                    {
                        lootChestPrefab = (GameObject)Instantiate(Resources.Load("ChestLootPrefab"));
                    }
                    GameObject chestPrefab = Instantiate(lootChestPrefab);
                    if (rareChestSprite == null)
                    {
                        rareChestSprite = Resources.Load<Sprite>("Icons/Rare Chest Icon");
                        legendaryChestSprite = Resources.Load<Sprite>("Icons/Legendary Chest Icon");
                        epicChestSprite = Resources.Load<Sprite>("Icons/Epic Chest Icon");
                    }
                    if (lootItem.rarity == 1)
                    {
                        chestPrefab.transform.Find("Image").transform.GetComponent<Image>().sprite = rareChestSprite;
                        PrimaryData.currentRunRare.Add(lootItem);
                    }
                    else if (lootItem.rarity == 2)
                    {
                        chestPrefab.transform.Find("Image").transform.GetComponent<Image>().sprite = legendaryChestSprite;
                        PrimaryData.CurrentRunLegendary.Add(lootItem);
                    }
                    else if (lootItem.rarity == 3)
                    {
                        chestPrefab.transform.Find("Image").transform.GetComponent<Image>().sprite = epicChestSprite;
                        PrimaryData.CurrentRunEpic.Add(lootItem);
                    }
                    else
                    {
                        PrimaryData.currentRunCommon.Add(lootItem);
                    }

                    if (!PrimaryData.dataMode) {
                        chestPrefab.transform.SetParent(this.transform, false);
                        chestPrefab.transform.position = this.gameObject.transform.position;
                        chestPrefab.transform.GetComponent<Animator>().speed = PrimaryData.SpeedMultiplier;
                    }
                    Destroy(chestPrefab, 1.5f / PrimaryData.SpeedMultiplier);
                    PrimaryData.SetResourceText();
                }

                PrimaryData.RunEnemiesKilled++;
                // No experience is granted in the training timeline.
                if (!AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING))
                {
                    foreach (HeroScript hs in Battle.livingHeroes())
                    {
                        // Each living hero gets xpReward times its XP multiplier and the statue
                        // multiplier, divided by 4, at least 1: with xpReward 2 and multipliers of
                        // 1 this is 0.5, raised to 1.
                        IdleNumber total = new IdleNumber(Math.Max(1, xpReward * hs.heroData.XPMultiplier() * TempleTimeScript.StatueXPMultiplier(PrimaryData.StatueLevelXP) / 4));
                        // XP_UP adds 40%, the faster-stronger timeline doubles, the wizard power
                        // adds its percentage and the XP potion adds 40%, applied in that order.
                        if (hs.hasStatusEffect(StatusEffect.XP_UP))
                        {
                            total.AddNumber(total.toDouble() * 0.4);
                        }
                        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER))
                        {
                            total.MultiplyBy(2);
                        }
                        if (WizardPower.PowerIsActive(10)) {
                            total.MultiplyBy(1 + WizardPower.PowerPercent(10));
                        }
                        if (PrimaryData.XPPotion) {
                            total.MultiplyBy(1.4);
                        }
                        hs.heroData.currentRunXP.AddNumber(total);
                        PrimaryData.RunXPGained += total.toDouble();
                    }
                }
                // When no enemy remains alive the battle moves to state 6 and every hero ends its
                // turn; Battle.turnCheck runs after every kill either way.
                if (Battle.enemies.Where(x => !x.done).Count() == 0)
                {
                    Battle.CurrentState = 6;
                    foreach (var hero in Battle.heroes) {
                        hero.EndTurn();
                    }
                }
                Battle.turnCheck();


            }
            else
            {
                // A surviving enemy only needs its bar and text refreshed.
                SetHealthBar();
            }
        }


    }

    /// <summary>
    /// Clears the exclamation text two seconds after ShowExclamText and parks the timer at -1, so
    /// it climbs back past 2 and clears the already empty text again every three seconds until the
    /// next message.
    /// </summary>
    void Update()
    {
        secondsSinceExclamText += Time.deltaTime;
        if (secondsSinceExclamText >= 0 && secondsSinceExclamText > 2)
        {
            ExclamText.text = string.Empty;
            secondsSinceExclamText = -1;
        }

        timeSinceEntered += Time.deltaTime;
    }
}
