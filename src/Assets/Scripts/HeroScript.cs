/*
 * Drives one hero's figure during a Unity battle. It draws the hero's sprite frames and weapon,
 * shows and hides the shared action buttons held on PrimaryData.instance, and turns player clicks
 * or the automatic AITurn logic into attacks, skills, defends and item use. A turn runs through
 * StartTurn, which clears defending, applies status and equipment effects, ticks skill cooldowns
 * and then starts a delayed coroutine that shows the buttons or hands control to AITurn. Incoming
 * harm goes through DamageHero and healing through HealHero, while Attack schedules hits on
 * enemies through the DamageEnemyAfterDelay coroutine. These steps coordinate only by writing the
 * static Battle.CurrentState and Battle.delayToNextAction, so the order of those writes decides
 * what the battle loop does next.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HeroScript : MonoBehaviour, IPointerDownHandler {
    /// <summary>
    /// Morph counter. -1 means the hero is not morphed. DamageHero sets it to 0 when Bat Form
    /// triggers, StatusEffectCheck adds one each turn, and SetToOriginalSprite puts it back to -1.
    /// </summary>
    public int turnsmorphed = -1;
    /// <summary>
    /// Sprite sheet name saved when a morph begins, so SetToOriginalSprite can redraw the hero from
    /// it.
    /// </summary>
    public string originalSprite = string.Empty;
    /// <summary>
    /// Primary and secondary skills captured at morph time; SetToOriginalSprite writes them back
    /// into heroData.Skill and heroData.SkillB.
    /// </summary>
    public SkillScript morphSkillA;
    public SkillScript morphSkillB;
	public static bool UsingScavenge = false;
    public static bool UsingThrust;
    /// <summary>
    /// Floating text above the hero, cached in Start. ShowExclamText and Update both read it, so
    /// neither does anything useful before Start has run.
    /// </summary>
    private Text ExclamText;
    private Animator ExclamTextAnimator;
    /// <summary>
    /// Seconds since the floating text was last shown. Update clears the text once this passes 2
    /// and then parks the value at -1 so the clear happens once.
    /// </summary>
    private float secondsSinceExclamText;
    public Transform StatusImageTransform;

    /// <summary>
    /// Reset at the start of each StatusEffectCheck. It makes sure a hero carrying several stun
    /// effects ends its turn and schedules the next turn only once.
    /// </summary>
    private bool skipped = false;

    /// <summary>
    /// Charon's Coin cancels a lethal hit once for the lifetime of this component. After that this
    /// flag blocks any further use.
    /// </summary>
    private bool CharonUsed = false;
    /// <summary>
    /// Starts at 1. The Multi-Headed passive raises it in DamageHero up to a cap of 7, and each
    /// head above the first adds one extra swing in ClickAttack.
    /// </summary>
    public int hydraHeads = 1;

    public HeroData heroData;
    /// <summary>
    /// Set when DamageHero leaves the hero without health. Once true, Update stops all of its
    /// per-frame work.
    /// </summary>
    public bool hasDied = false;
    /// <summary>
    /// Accumulates frame time so Update can advance the status icon cycle once per second.
    /// </summary>
    private float secondsSinceStatusImageUpdate = 0;
    public bool buttonsOn = false;
    /// <summary>
    /// Icons loaded from Resources on first need and then kept in static fields, so every hero in
    /// the battle shares one copy.
    /// </summary>
    private static Sprite defendSprite;
    private static Sprite bagSprite;
    public bool protecting = false;
    private Image statusImage;
    /// <summary>
    /// When set, these flags keep the AI from casting Spores or Deadly Stare again.
    /// SetPerBattleItemsFalse resets only hasSpores.
    /// </summary>
    public bool hasSpores;
    public bool hasDeadlyStare;
    /// <summary>
    /// Index of the status icon now shown. It starts at -1 so the first SetStatusSymbol call
    /// advances it to 0.
    /// </summary>
    private int currentStatusImageIndex = -1;

    public void SetPerBattleItemsFalse() {
        hasSpores = false;
    }
    public IdleNumber FlatDefense() {
        return heroData.FlatDefense();
    }
    /// <summary>
    /// Records the sheet name in heroData, which the Lycanthropy checks compare against "Werewolf".
    /// It then assigns the first twelve sprites of the sheet to the children Frame1 to Frame12 of
    /// HeroImage, so the sheet must hold at least twelve sprites. Last, it redraws or hides the
    /// weapon overlay.
    /// </summary>
    public void SetSprite(string sheetName) {
        heroData.spriteSheetName = sheetName;
        Sprite[] sprites = Resources.LoadAll<Sprite>("Characters/PrimarySheets/" + sheetName);
        for (int k = 0; k < 12; k++) {
            gameObject.transform.Find("HeroImage").transform.Find("Frame" + (k + 1)).transform.GetComponent<Image>().sprite = sprites[k];
        }
        // With no weapon, or a weapon of equipment family 7, the weapon image stays in place but
        // is made fully transparent.
        if (heroData.weapon != null && heroData.weapon.equipmentFamily != 7) {
            SetWeapon(heroData.weapon.BattleImageName(), heroData.weapon.ImageName(), heroData.weapon.SpriteColor());
        } else {
            gameObject.transform.Find("HeroImage").transform.Find("Weapon").transform.GetComponent<Image>().color = Color.clear;
        }
    }
    /// <summary>
    /// Empty names and names containing "Claw" or "Paw" hide the overlay and return early.
    /// Otherwise the battle image is loaded, and if that resource is missing the backupWeapon image
    /// is used instead. DamageHero passes Color.clear here on Bat Form, so the sprite is set but
    /// stays invisible.
    /// </summary>
    public void SetWeapon(string weapon, string backupWeapon, Color color) {
        if (weapon == string.Empty || weapon.Contains("Claw") || weapon.Contains("Paw")) {
            gameObject.transform.Find("HeroImage").transform.Find("Weapon").transform.GetComponent<Image>().color = Color.clear;
            return;
        }
        Sprite s = Resources.Load<Sprite>("Equipment/" + weapon);
        if (s == null) {
            s = Resources.Load<Sprite>("Equipment/" + backupWeapon);
        }
        gameObject.transform.Find("HeroImage").transform.Find("Weapon").transform.GetComponent<Image>().sprite = s;
        gameObject.transform.Find("HeroImage").transform.Find("Weapon").transform.GetComponent<Image>().color = color;
        if (heroData.weapon != null && heroData.weapon.isRanged) {
            // Ranged weapons are anchored lower on the figure than melee ones. The check uses
            // heroData.weapon, not the name passed in.
            transform.Find("HeroImage/Weapon").GetComponent<RectTransform>().anchoredPosition = new Vector2(33.3f, 27f);
        } else {
            transform.Find("HeroImage/Weapon").GetComponent<RectTransform>().anchoredPosition = new Vector2(32.5f, 74.2f);
        }
    }
    /// <summary>
    /// Recalculating stats right after adding the effect lets any stat-changing effect apply at
    /// once, before the next action reads those stats.
    /// </summary>
    public void AddStatusEffect(StatusEffect e) {
        heroData.statusEffects.Add(e);
        TextScript.ShowExclamText(e.EffectName(), e.color(), transform, this, null);
        heroData.CalculateStats();
    }

    /// <summary>
    /// What a tap on the hero means depends on the battle state. In state 0 it is the target of an
    /// ally-targeting skill. In SELECTING_ITEM_HERO_TARGET it is the target of the chosen
    /// consumable. In state 2 it opens the character panel.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        if (Battle.CurrentState == 0) {
            // Of the ally-targeting skills, only those named exactly "Heal" and "Advanced
            // Medicine" are processed on this hero here. In every case the state still moves to
            // WAITINGFORNEXTTURN and usingSkill is cleared.
            if (Battle.usingSkill && Battle.skillBeingUsed.CanTargetAlly()) {
                Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                if (Battle.skillBeingUsed.skillname == "Heal") {
                    Battle.skillBeingUsed.Process(this);
                    Battle.CurrentHero.HideButtons();
                } else if (Battle.skillBeingUsed.skillname == "Advanced Medicine") {
                    Battle.skillBeingUsed.Process(this);
                    Battle.CurrentHero.HideButtons();
                }
                Battle.usingSkill = false;
            }
        } else if (Battle.CurrentState == Battle.SELECTING_ITEM_HERO_TARGET && Battle.consumableItem.itemCanTargetAlly) {
            Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
            Battle.consumableItem.ProcessConsumable(this);
            Battle.CurrentHero.HideButtons();
            Battle.usingItem = false;

        } else if (Battle.CurrentState == 2) {
            GameObject go = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
            go.transform.SetParent(GameObject.Find("Canvas").transform, false);
            // heroData is matched by reference against the four party slots, and the matching slot
            // number from 1 to 4 is passed to the panel.
            if (heroData == PrimaryData.hero1) {
                go.transform.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero1, 1);
            } else if (heroData == PrimaryData.hero2) {
                go.transform.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero2, 2);
            } else if (heroData == PrimaryData.hero3) {
                go.transform.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero3, 3);
            } else if (heroData == PrimaryData.hero4) {
                go.transform.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero4, 4);
            }
            // The flag is set before SetForBattle so the panel opens in its battle form rather
            // than the tavern one.
            HeroPanelScript.SourceIsTavern = false;
            go.transform.GetComponent<HeroPanelScript>().SetForBattle();
        }
    }

    /// <summary>
    /// Turns off the whole shared button panel and the item frame. These are shared objects on
    /// PrimaryData.instance, not children of this hero.
    /// </summary>
    public void HideButtons() {
        buttonsOn = false;
        PrimaryData.instance.ButtonPanel.SetActive(false);
        PrimaryData.instance.ItemFrame.SetActive(false);
    }
    /// <summary>
    /// Leaves only the chosen skill button on screen, at half alpha, to show it is the selected
    /// action while a target is picked. gemSkill picks whether the gem skill button or the normal
    /// skill button stays visible.
    /// </summary>
    public void HideNonSkillbuttons(bool gemSkill) {
        buttonsOn = false;
        PrimaryData.instance.DefendButton.SetActive(false);
        PrimaryData.instance.AttackButton.gameObject.SetActive(false);
        PrimaryData.instance.ItemButton.SetActive(false);
        PrimaryData.instance.ItemFrame.SetActive(false);
        if (!gemSkill) {
            PrimaryData.instance.SkillButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            PrimaryData.instance.SkillGemButton.SetActive(false);
            PrimaryData.instance.SkillButton.SetActive(true);
        } else {
            PrimaryData.instance.SkillButton.SetActive(false);
            PrimaryData.instance.SkillGemButton.SetActive(true);
            PrimaryData.instance.SkillGemButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    /// <summary>
    /// Same pattern for attacking: only the attack button stays on screen, dimmed to half alpha,
    /// while ClickAttack waits in state 0 for a target.
    /// </summary>
    public void HideNonAttackbuttons() {
        buttonsOn = false;
        PrimaryData.instance.SkillButton.SetActive(false);
        PrimaryData.instance.SkillGemButton.SetActive(false);
        PrimaryData.instance.DefendButton.SetActive(false);
        PrimaryData.instance.AttackButton.gameObject.SetActive(true);
        PrimaryData.instance.ItemButton.SetActive(false);
        PrimaryData.instance.AttackButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        PrimaryData.instance.ItemFrame.SetActive(false);
    }
    /// <summary>
    /// Shows the item frame and rebuilds its consumable list. Old entries are found by "Consumable"
    /// in their names. Unity names an instantiated copy after its prefab with "(Clone)" added, so
    /// entries made here match that test on the next rebuild.
    /// </summary>
    public void HideNonItemButtons() {
        buttonsOn = false;
        PrimaryData.instance.SkillButton.SetActive(false);
        PrimaryData.instance.SkillGemButton.SetActive(false);
        PrimaryData.instance.DefendButton.SetActive(false);
        PrimaryData.instance.AttackButton.gameObject.SetActive(false);
        PrimaryData.instance.ItemButton.SetActive(true);
        PrimaryData.instance.ItemButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        PrimaryData.instance.ItemFrame.SetActive(true);
        foreach (Transform t in PrimaryData.instance.ItemFrame.transform.Find("ItemList").transform.Find("Grid").transform) {
            if (t.gameObject.name.Contains("Consumable")) {
                Destroy(t.gameObject);
            }
        }
        // Each consumable in the inventory that is not flagged unusable gets one list entry, bound
        // to this hero as the user.
        foreach (Item i in InventoryScript.inventory) {
            if (i.type == Item.CONSUMABLE && !i.consumableNotUseable) {
                GameObject adder = (GameObject)Instantiate(Resources.Load("ConsumablePrefab"));
                adder.transform.SetParent(PrimaryData.instance.ItemFrame.transform.Find("ItemList").transform.Find("Grid").transform, false);
                adder.transform.GetComponent<ConsumableItemScript>().SetItem(i, this);
            }
        }
    }
    public static void HideAllHeroButtons() {
        PrimaryData.instance.ButtonPanel.SetActive(false);
    }

    /// <summary>
    /// Restores the full action panel for this hero's turn. The skill icon comes from
    /// heroData.Skill. The gem skill button appears only for an active gem skill. The attack button
    /// returns to full alpha after any dimming from HideNonAttackbuttons.
    /// </summary>
    void ShowButtons() {
        buttonsOn = true;
        PrimaryData.instance.ButtonPanel.SetActive(true);
        PrimaryData.instance.SkillButton.transform.Find("Image (2)").GetComponent<Image>().sprite = heroData.Skill.skillImage;
        PrimaryData.instance.AttackButton.SetActive(true);
        PrimaryData.instance.DefendButton.SetActive(true);
        PrimaryData.instance.SkillButton.SetActive(true);
        PrimaryData.instance.ItemButton.SetActive(true);
        if (heroData.GemSkill != null && heroData.GemSkill.isActiveSkill()) {
            PrimaryData.instance.SkillGemButton.SetActive(true);
            PrimaryData.instance.SkillGemButton.transform.Find("Image (1)").GetComponent<Image>().sprite = heroData.GemSkill.skillImage;
            PrimaryData.instance.SkillGemButton.GetComponent<Image>().color = Color.white;
        } else {
            PrimaryData.instance.SkillGemButton.SetActive(false);
        }
        // The item button is shown for every class type except 4. Class numbers 304 and 305 are
        // exceptions and keep it.
        if (HeroData.ClassType(heroData.classNum) != 4 || heroData.classNum == 304 || heroData.classNum == 305) {
            PrimaryData.instance.ItemButton.SetActive(true);
        } else {
            PrimaryData.instance.ItemButton.SetActive(false);
        }
        PrimaryData.instance.ItemFrame.SetActive(false);
        PrimaryData.instance.AttackButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        if (HeroData.ClassType(heroData.classNum) != 4) {
            PrimaryData.instance.ItemButton.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            if (bagSprite == null) {
                bagSprite = Resources.Load<Sprite>("Icons/Bag");
            }
        }
        // Refreshes the cooldown clocks last, after the skill buttons have been turned on.
        SetSkillTurnGraphic();
    }

    /// <summary>
    /// Runs as a coroutine started by StartTurn. After the wait it sets state 2 and shows the
    /// buttons. When the hero cannot be player-controlled (auto mode, charm, one-time hire,
    /// Werewolf Lycanthropy or the WALL effect), it then calls AITurn, which acts through the same
    /// click methods.
    /// </summary>
    IEnumerator ShowButtonsAfterX(float time) {
        yield return new WaitForSeconds(time);
        Battle.CurrentState = 2;
        ShowButtons();
        if (PrimaryData.AUTO_ON || hasStatusEffect(StatusEffect.CHARM) || heroData.OneTimeHire || (heroData.Skill.skillname == "Lycanthropy" && heroData.spriteSheetName == "Werewolf") || hasStatusEffect(StatusEffect.WALL)) {
            AITurn();
        }
    }

    /// <summary>
    /// Chooses one action per turn in a fixed priority order, and every branch returns once it
    /// acts. The order for aiType 1 is: curing or healing items for allies, healing-type skills,
    /// gem healing skills, defending at low health, offensive skills, offensive gem skills, and a
    /// mana item. Other AI types skip straight to the defendFrequency 43 check and the final
    /// ClickAttack.
    /// </summary>
    public void AITurn() {
        if (hasStatusEffect(StatusEffect.WALL)) { //fear
            ClickDefend();
            return;
        }
        if (heroData.aiType == 1) {
            if (Settings.AutoPotion) {
                // Guests always use items. Other heroes use them unless their potionFrequency is
                // 1. Heroes of class type 4 never use them.
                if (heroData.ai.isGuest || heroData.ai.potionFrequency != 1) {
                    if (HeroData.ClassType(heroData.classNum) != 4) {
                        // Living heroes are checked in order, and the first one that needs an item
                        // gets it, so one item at most is used per turn.
                        foreach (HeroScript h in Battle.livingHeroes()) {
                            // Heroes of class type 3, and every hero while the zombie timeline is
                            // active, are passed over for healing items. They can still receive
                            // the poison and stun cures below.
                            if (HeroData.ClassType(h.heroData.classNum) != 3 && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
                                // Example: with PotionPercent 0.3 and a max of 1000, a hero at 300
                                // or less qualifies, since the test is less than or equal.
                                if (h.heroData.currentHealth.toDouble() <= h.heroData.MaxHealth().toDouble() * heroData.ai.PotionPercent()) {
                                    // A ready skill of type 0, normal or gem, takes precedence
                                    // over an item, because the healing skill block further down
                                    // casts it for wounded allies.
                                    if (!(heroData.Skill.skillType == 0 && heroData.Skill.SkillIsReady()) && !(heroData.GemSkill != null && heroData.GemSkill.skillType == 0 && heroData.GemSkill.SkillIsReady())) {
                                        if (InventoryScript.HPHealingItems().Count > 0) {
                                            Item i = InventoryScript.BestHealingItem(h.heroData, h.heroData.currentHealth);
                                            TextScript.ShowTempLabel(i.Name(), 1.2f);
                                            // Setting itemOwner before ProcessConsumable lets the
                                            // item know which hero used it, while h is the one it
                                            // acts on.
                                            i.itemOwner = this;
                                            i.ProcessConsumable(h);
                                            HideButtons();
                                            // Control goes back to the battle loop:
                                            // WAITINGFORNEXTTURN with a 1.66 second delay lets the
                                            // cast animation play before the next actor.
                                            Battle.delayToNextAction = 1.66f;
                                            Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                                            if (!PrimaryData.dataMode) {
                                                gameObject.transform.GetComponent<Animator>().SetTrigger("Spell1");
                                            }
                                            SoundEffectScript.PlayCastSpell();
                                            Battle.usingItem = false;
                                            h.SetHealthText();
                                            return;
                                        }
                                    }
                                }
                            }
                            // Poison is cured with an item unless this hero's own skill is a ready
                            // Advanced Medicine or Horn's Enchantment. The type 3 skill branch
                            // below casts those skills when an ally is poisoned or stunned.
                            if (h.hasStatusEffect(StatusEffect.POISON)) { //poison
                                if (!(heroData.Skill.skillname.Contains("Advanced Medicine") || heroData.Skill.skillname.Contains("Horn's Enchantment")) || !heroData.Skill.SkillIsReady()) {
                                    if (InventoryScript.StatusEffectCuringItem(2) != null) {
                                        Item i = InventoryScript.StatusEffectCuringItem(2);
                                        TextScript.ShowTempLabel(i.Name(), 1.2f);
                                        i.itemOwner = this;
                                        i.ProcessConsumable(h);
                                        HideButtons();
                                        Battle.delayToNextAction = 1.66f;
                                        Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                                        if (!PrimaryData.dataMode) {
                                            gameObject.transform.GetComponent<Animator>().SetTrigger("Spell1");
                                        }
                                        SoundEffectScript.PlayCastSpell();
                                        Battle.usingItem = false;
                                        h.SetHealthText();
                                        h.SetStatusSymbol();
                                        return;
                                    }
                                }
                            }
                            // Stun is handled like poison, but uses the curing item looked up with
                            // 1 instead of 2.
                            if (h.hasStatusEffect(StatusEffect.STUN)) { //stun
                                if (!(heroData.Skill.skillname.Contains("Advanced Medicine") || heroData.Skill.skillname.Contains("Horn's Enchantment")) || !heroData.Skill.SkillIsReady()) {
                                    if (InventoryScript.StatusEffectCuringItem(1) != null) {
                                        Item i = InventoryScript.StatusEffectCuringItem(1);
                                        TextScript.ShowTempLabel(i.Name(), 1.2f);
                                        i.itemOwner = this;
                                        i.ProcessConsumable(h);
                                        HideButtons();
                                        Battle.delayToNextAction = 1.66f;
                                        Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                                        if (!PrimaryData.dataMode) {
                                            gameObject.transform.GetComponent<Animator>().SetTrigger("Spell1");
                                        }
                                        SoundEffectScript.PlayCastSpell();
                                        Battle.usingItem = false;
                                        h.SetHealthText();
                                        h.SetStatusSymbol();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // For non-guests, a skillFrequency of 11 turns off this skill block and the gem skill
            // block that follows it.
            if (Settings.AutoSkill) {
                if (heroData.ai.isGuest || heroData.ai.skillFrequency != 11) {
                    if (heroData.Skill.SkillIsReady()) {
                        // Raise the Dead is cast only if another hero who qualifies as undead
                        // (class type 3, a gem skill whose name contains Undead, or the zombie
                        // timeline) is dead.
                        if (heroData.Skill.skillname.Contains("Raise the Dead")) {
                            foreach (HeroScript h in Battle.heroes) {
                                if (h != this) {
                                    if (HeroData.ClassType(h.heroData.classNum) == 3 || h.heroData.GemSkillName().Contains("Undead") || AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
                                        if (!h.heroData.IsAlive()) {
                                            heroData.Skill.Activate();
                                            SetHealthText();
                                            return;
                                        }
                                    }
                                }
                            }
                        } else if (heroData.Skill.skillname.Contains("Draining Blow")  && heroData.currentHealth.toDouble() < heroData.MaxHealth().toDouble() / 2.0) {
                                heroData.Skill.Activate();
                                SetHealthText();
                                return;
                            
                        } else if (heroData.Skill.skillType == 0) {
                            foreach (HeroScript h in Battle.livingHeroes()) {
                                if (HeroData.ClassType(h.heroData.classNum) != 3 && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
                                    if (h.heroData.currentHealth.toDouble() <= h.heroData.MaxHealth().toDouble() * 0.40 || (heroData.ai.skillFrequency == 14 && h.heroData.currentHealth.toDouble() <= h.heroData.MaxHealth().toDouble() * 0.7)) {
                                        if (!heroData.Skill.skillname.Contains("Mechanical Repair") || h.heroData.element.trait == 4) {
                                            heroData.Skill.Activate();
                                            SetHealthText();
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            // Same rules as the block above, applied to the gem skill. It runs only for an active
            // gem skill, so passive gems are skipped.
            if (Settings.AutoSkill) {
                if (heroData.ai.isGuest || heroData.ai.skillFrequency != 11) {
                    if (heroData.GemSkill != null && heroData.GemSkill.isActiveSkill() && heroData.GemSkill.SkillIsReady()) {
                            if (heroData.GemSkill.skillname.Contains("Raise the Dead")) {
                                foreach (HeroScript h in Battle.heroes) {
                                    if (h != this) {
                                        if (HeroData.ClassType(h.heroData.classNum) == 3 || h.heroData.GemSkillName().Contains("Undead") || AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
                                            if (!h.heroData.IsAlive()) {
                                                heroData.GemSkill.Activate();
                                                SetHealthText();
                                                return;
                                            }
                                        }
                                    }
                                }
                            } else if (heroData.GemSkillName().Contains("Draining Blow") && heroData.currentHealth.toDouble() < heroData.MaxHealth().toDouble() / 2.0) {
                            
                                heroData.GemSkill.Activate();
                                SetHealthText();
                                return;
                            
                        } else if (heroData.GemSkill.skillType == 0) {
                            foreach (HeroScript h in Battle.livingHeroes()) {
                                if (HeroData.ClassType(h.heroData.classNum) != 3 && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
                                    if (h.heroData.currentHealth.toDouble() <= h.heroData.MaxHealth().toDouble() * 0.4 || (heroData.ai.skillFrequency == 14 && h.heroData.currentHealth.toDouble() <= h.heroData.MaxHealth().toDouble() * 0.7)) {
                                        if (!heroData.GemSkill.skillname.Contains("Mechanical Repair") || h.heroData.element.trait == 4) {
                                            heroData.GemSkill.Activate();
                                            SetHealthText();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // && binds tighter than ||, so the test reads as (more than one hero alive and health
            // ratio below DefendPercent) or (defendFrequency 45 and the skill is ready). Example:
            // two heroes alive, 100 of 1000 health is 0.1, which is below a DefendPercent of 0.25,
            // so the hero defends. A lone survivor never defends because of low health.
            if (Battle.livingHeroes().Count() > 1 && heroData.currentHealth.toDouble() / heroData.MaxHealth().toDouble() < heroData.ai.DefendPercent() || (heroData.ai.defendFrequency == 45 && heroData.Skill.SkillIsReady())) {
                ClickDefend();
                return;
            }
            // An offensive skill needs AutoSkill, a ready skill, a valid target from
            // NormalSkillHasTarget, and a random roll below SkillPercent. If a branch below
            // declines to cast, the method falls through to the gem skill and later checks.
            if (Settings.AutoSkill && heroData.Skill.SkillIsReady() && heroData.ai.NormalSkillHasTarget(Battle.livingEnemies()) && PrimaryData.Rand.NextDouble() < heroData.ai.SkillPercent()) {

                if (heroData.Skill.skillType == 1) {
                    // go stays true for skills with no status effect, marked -1. For a skill with
                    // an effect, go is true only if some living enemy does not yet carry that
                    // effect.
                    bool go = true;
                    if (heroData.Skill.StatusEffectNumber != -1) {
                        go = false;
                        foreach (EnemyScript e in Battle.livingEnemies()) {
                            if (e.statusEffects.Where(x => x.effectNumber == heroData.Skill.StatusEffectNumber).Count() == 0) {
                                go = true;
                                break;
                            }
                        }
                    }

                    // Casts when even the weakest living enemy has at least this hero's base
                    // attack in health. Example: weakest 80 against a base attack of 100 means no
                    // cast, and the hero attacks instead. Non-guests with skillFrequency 14 also
                    // cast whenever go is true.
                    if (Battle.livingEnemies().OrderBy(x => x.currentHealth.toDouble()).First().currentHealth.IsGreaterThanOrEqualTo(heroData.CurrentBaseAttack()) || (heroData.ai.skillFrequency == 14 && !heroData.ai.isGuest && go)) {
                            heroData.Skill.Activate();
                            SetHealthText();

                            return;
                        
                    }

                } else if (heroData.Skill.skillType == 2) {
                    // Skills of type 2 are kept for fights with more than one living enemy, unless
                    // skillFrequency is 14.
                    if (Battle.livingEnemies().Count > 1 || heroData.ai.skillFrequency == 14) {
                        bool go = true;
                        if (heroData.Skill.StatusEffectNumber != -1) {
                            go = false;
                            foreach (EnemyScript e in Battle.livingEnemies()) {
                                if (e.statusEffects.Where(x => x.effectNumber == heroData.Skill.StatusEffectNumber).Count() == 0) {
                                    go = true;
                                    break;
                                }
                            }
                        }
                        if (go) {
                            heroData.Skill.Activate();
                            SetHealthText();
                            return;
                        }
                    }
                } else if (heroData.Skill.skillType == 3 && !heroData.Skill.skillname.Contains("Raise the Dead")) {
                    bool go = true;
                    if (heroData.Skill.StatusEffectNumber != -1) {
                        go = false;
                        foreach (EnemyScript e in Battle.livingEnemies()) {
                            if (e.statusEffects.Where(x => x.effectNumber == heroData.Skill.StatusEffectNumber).Count() == 0) {
                                go = true;
                                break;
                            }
                        }
                    }
                    // Advanced Medicine and Horn's Enchantment are cast only when some living hero
                    // is stunned or poisoned. This replaces the status-effect result.
                    if (heroData.Skill.skillname.Contains("Advanced Medicine") || heroData.Skill.skillname.Contains("Horn's Enchantment")) {
                        go = false;
                        foreach (HeroScript h in Battle.livingHeroes()) {
                            if (h.hasStatusEffect(StatusEffect.STUN) || h.hasStatusEffect(StatusEffect.POISON)) {
                                go = true;
                                break;
                            }
                        }
                    }
                    // Only the first matching name in this chain applies. Terrain Advantage is
                    // forced on while PrimaryData.terrainAdvantage is false. Lycanthropy, Spores,
                    // Deadly Stare and Rage are suppressed once their effect is already in place.
                    // Pickpocket needs an enemy that has not been stolen from yet.
                    if (heroData.Skill.skillname.Contains("Terrain Advantage") && PrimaryData.terrainAdvantage == false) {
                        go = true;
                    } else if (heroData.Skill.skillname.Contains("Lycanthropy") && heroData.spriteSheetName == "Werewolf") {
                        go = false;
                    } else if (heroData.Skill.skillname.Contains("Spores") && hasSpores) {
                        go = false;
                    } else if (heroData.Skill.skillname.Contains("Deadly Stare") && hasDeadlyStare) {
                        go = false;
                    } else if (heroData.Skill.skillname.Contains("Rage") && hasStatusEffect(StatusEffect.RAGE)) {
                        go = false;
                    } else if (heroData.Skill.skillname.Contains("Pickpocket")) {
                            go = false;
                            foreach (EnemyScript e in Battle.livingEnemies()) {
                                if (!e.stolen) {
                                    go = true;
                                    break;
                                }
                            }
                    }
                        if (go) {
                            // Pickpocket is refused when the first living enemy is a mini or major
                            // boss, the same rule ClickSkill enforces for the player.
                            if (!(heroData.Skill.skillname == "Pickpocket" && (Battle.livingEnemies()[0].isMajorBoss || Battle.livingEnemies()[0].isMiniBoss))) {
                                heroData.Skill.Activate();
                                SetHealthText();
                                return;
                            }
                        }
                    }

            }

            // Mirrors the normal skill logic for an active gem skill, with two differences: type 2
            // always needs more than one living enemy, and there is no Terrain Advantage case.
            if (Settings.AutoSkill && heroData.GemSkill != null && heroData.GemSkill.isActiveSkill() && heroData.GemSkill.SkillIsReady() && heroData.ai.NormalSkillHasTarget(Battle.livingEnemies()) && PrimaryData.Rand.NextDouble() < heroData.ai.SkillPercent()) {

                if (heroData.GemSkill.skillType == 1) {
                    bool go = true;
                    if (heroData.GemSkill.StatusEffectNumber != -1) {
                        go = false;
                        foreach (EnemyScript e in Battle.livingEnemies()) {
                            if (e.statusEffects.Where(x => x.effectNumber == heroData.GemSkill.StatusEffectNumber).Count() == 0) {
                                go = true;
                                break;
                            }
                        }
                    }
                        // Same cast rule as for the normal skill: the weakest enemy has at least
                        // the base attack in health, or a non-guest with skillFrequency 14 where
                        // go is true.
                        if (Battle.livingEnemies().OrderBy(x => x.currentHealth.toDouble()).First().currentHealth.IsGreaterThanOrEqualTo(heroData.CurrentBaseAttack()) || (heroData.ai.skillFrequency == 14 && !heroData.ai.isGuest && go)) {
                            heroData.GemSkill.Activate();
                            SetHealthText();
                            return;
                        }

                } else if (heroData.GemSkill.skillType == 2 && Battle.livingEnemies().Count > 1) {
                    bool go = true;
                    if (heroData.GemSkill.StatusEffectNumber != -1) {
                        go = false;
                        foreach (EnemyScript e in Battle.livingEnemies()) {
                            if (e.statusEffects.Where(x => x.effectNumber == heroData.GemSkill.StatusEffectNumber).Count() == 0) {
                                go = true;
                                break;
                            }
                        }
                    }
                    if (go) {
                        heroData.GemSkill.Activate();
                        SetHealthText();
                        return;
                    }
                } else if (heroData.GemSkill.skillType == 3 && !heroData.GemSkillName().Contains("Raise the Dead")) {
                    bool go = true;
                    if (heroData.GemSkill.StatusEffectNumber != -1) {
                        go = false;
                        foreach (EnemyScript e in Battle.livingEnemies()) {
                            if (e.statusEffects.Where(x => x.effectNumber == heroData.GemSkill.StatusEffectNumber).Count() == 0) {
                                go = true;
                                break;
                            }
                        }
                    }
                    // Unlike the normal skill branch, the medicine check is part of the same
                    // else-if chain as the other names, so only one of these rules applies.
                    if (heroData.GemSkill.skillname.Contains("Advanced Medicine") || heroData.GemSkill.skillname.Contains("Horn's Enchantment")) {
                        go = false;
                        foreach (HeroScript h in Battle.livingHeroes()) {
                            if (h.hasStatusEffect(StatusEffect.STUN) || h.hasStatusEffect(StatusEffect.POISON)) {
                                go = true;
                                break;
                            }
                        }
                    } else if (heroData.GemSkill.skillname.Contains("Lycanthropy") && heroData.spriteSheetName == "Werewolf") {
                        go = false;
                    } else if (heroData.GemSkill.skillname.Contains("Spores") && hasSpores) {
                        go = false;
                    } else if (heroData.GemSkill.skillname.Contains("Deadly Stare") && hasDeadlyStare) {
                        go = false;
                    } else if (heroData.GemSkill.skillname.Contains("Rage") && hasStatusEffect(StatusEffect.RAGE)) {
                        go = false;
                    } else if (heroData.GemSkill.skillname.Contains("Pickpocket")) {
                        go = false;
                        foreach (EnemyScript e in Battle.livingEnemies()) {
                            if (!e.stolen) {
                                go = true;
                                break;
                            }
                        }
                    }
                    if (go) {
                        if (!(heroData.GemSkill.skillname == "Pickpocket" && (Battle.livingEnemies()[0].isMajorBoss || Battle.livingEnemies()[0].isMiniBoss))) {
                            heroData.GemSkill.Activate();
                            SetHealthText();
                            return;
                        }
                    }
                }
            }

            // A mana item is used on this hero only when neither skill is ready, the class type is
            // not 4, and a SkillPercent roll passes. The item choice comes from BestMPHealingItem.
            if (Settings.AutoSkill) {
                if (Settings.AutoPotion) {
                    if (PrimaryData.Rand.NextDouble() < heroData.ai.SkillPercent()) {
                        if (!heroData.Skill.SkillIsReady()) {
                            if (heroData.GemSkill == null || !heroData.GemSkill.SkillIsReady()) {
                                if (HeroData.ClassType(heroData.classNum) != 4) {
                                    if (InventoryScript.MPHealingItems().Count > 0) {
                                        Item i = InventoryScript.BestMPHealingItem(heroData, heroData.currentMana);
                                        TextScript.ShowTempLabel(i.Name(), 1.2f);
                                        i.itemOwner = this;
                                        i.ProcessConsumable(this);
                                        HideButtons();
                                        Battle.delayToNextAction = 1.66f;
                                        Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                                        if (!PrimaryData.dataMode) {
                                            gameObject.transform.GetComponent<Animator>().SetTrigger("Spell1");
                                        }
                                        SoundEffectScript.PlayCastSpell();
                                        Battle.usingItem = false;
                                        SetHealthText();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached by every AI type. With defendFrequency 43 and at least one other hero alive, the
        // hero defends whenever it has not acted above.
        if (Battle.livingHeroes().Count() > 1 && heroData.ai.defendFrequency == 43) {
            ClickDefend();
            return;        
        }
        // Falls back to a normal attack. When called from ShowButtonsAfterX the state is already
        // 2, so ClickAttack acts at once. Without AUTO_ON or a one-time hire, with several enemies
        // and no Massive weapon, it enters target selection instead.
        ClickAttack();
    }

    /// <summary>
    /// Healing has no effect on dead heroes. Undead heroes (SkillB or gem skill name starting with
    /// Undead, or the zombie timeline) refuse it unless bypassUndead is set. Regeneration, life
    /// leech and Multi-Headed pass true for that flag.
    /// </summary>
    public void HealHero(IdleNumber amount, bool bypassUndead) {
        if (!heroData.IsAlive()) {
            return;
        }
        if (heroData.SkillB.skillname.StartsWith("Undead") || heroData.GemSkillName().StartsWith("Undead") || AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
            if (!bypassUndead) {
                TextScript.ShowTempLabel("Unable to heal this character!", 1.25f);
                return;
            }
        }
        // Caps the heal at the missing health. Example: max 1000, current 900, heal 250 becomes
        // 100, and that capped number is the one displayed.
        IdleNumber difference = new IdleNumber(heroData.MaxHealth());
        difference.SubtractNumber(heroData.currentHealth);
        if (amount.IsGreaterThanOrEqualTo(difference)) {
            amount = new IdleNumber(difference);
        }
        // Green floating text plays at a speed that scales with SpeedMultiplier over 2 and is
        // destroyed after 1.5 divided by that factor. Example: multiplier 2 gives speed 0.33 and a
        // 1.5 second life.
        if (!Settings.HideDamage && !PrimaryData.dataMode) {
            TextScript.PrefabObjectCheck();
            GameObject go = (GameObject)Instantiate(TextScript.DamagePrefab);
            go.transform.Find("Text").GetComponent<Text>().color = new Color(0f, 255f, 0f, 1f);
            go.transform.Find("Text").transform.GetComponent<Text>().text = "+" + amount.StringVersionC();
            go.transform.SetParent(transform.Find("HealthText").transform, false);
            go.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            go.transform.GetComponent<Animator>().speed = .33f * PrimaryData.SpeedMultiplier / 2f;
            Destroy(go, 1.5f / (PrimaryData.SpeedMultiplier / 2f));
        }
        heroData.currentHealth.AddNumber(amount);
        SetHealthText();
    }
    /// <summary>
    /// Makes one roll for both skills. NextDouble is below 1, so a chance of 1.0 always goes ahead.
    /// Only skills with cooldown above zero are reduced, but the result can fall below zero.
    /// Example: cooldown 1 minus 2 turns gives -1.
    /// </summary>
    public void CooldownSkills(float chance, int turns) {
        if (PrimaryData.Rand.NextDouble() > chance) {
            return;
        }
        if (heroData.Skill.turnsToCooldown > 0) {
            heroData.Skill.turnsToCooldown -= turns;
        }
        if (heroData.GemSkill != null) {
            if (heroData.GemSkill.turnsToCooldown > 0) {
                heroData.GemSkill.turnsToCooldown -= turns;
            }
        }
    }
    public void HealHeroMP(IdleNumber amount) {
    }
    /// <summary>
    /// Builds the final damage as a double in a fixed order: elemental modifier, elemental defense,
    /// trait-specific halvings, the defend halving, the defense formula for normal attacks,
    /// Crucifix, wizard shields, the clamp to current health, and then the lethal-hit saves.
    /// </summary>
    public void DamageHero(IdleNumber amount, ElementalTrait e, bool normalAttack) {
        if (PrimaryData.ANALYSIS_MODE) {
            Debug.Log("Base Enemy damage: " + amount.StringVersionC());
        }

        double amountDouble = amount.toDouble();

        // Multiplies by the attacker element's modifier against this hero's element, then divides
        // by heroData.DefenseModifier for that element.
        amountDouble *= e.AttackModifierAgainst(this.heroData.element);
        amountDouble *= 1f / heroData.DefenseModifier(e);

        // Insulation halves trait 2 damage. Ghostly Curtain armour halves trait 1 and trait 4
        // damage. These stack with the defend halving that follows.
        if (heroData.HasPassive("Insulation") && e.trait == 2) {
            amountDouble *= 0.5;
        }
        if (heroData.armor != null && heroData.armor._name == "Ghostly Curtain") {
            if (e.trait == 1 || e.trait == 4) {
                amountDouble *= 0.5;
            }
        }

        if (heroData.IsDefending) {
            amountDouble *= 0.5;
        }
        // Only normal attacks go through the defense formula, so poison and other calls with
        // normalAttack false skip it.
        if (normalAttack) {
            double flatDefense = heroData.FlatDefense().toDouble();

            // Damage is scaled by DefensePercentage and by amount / (amount + flatDefense ×
            // level^0.8). Example: amount 100, flat defense 10, level 1 gives 100 × p × 100/110,
            // about 90.9 × p. Large hits lose proportionally less to defense than small ones.
            amountDouble = amountDouble * heroData.DefensePercentage(flatDefense) * ((amountDouble) / ((amountDouble) + flatDefense * Math.Pow(heroData.Level, .8)));

            // When PrimaryData.Dimension() is above 1, a normal hit deals at least one twentieth
            // of max health. Example: max 2000 gives a floor of 100.
            if (PrimaryData.Dimension() > 1 && amountDouble < heroData.MaxHealth().toDouble() / 20) {
                amountDouble = heroData.MaxHealth().toDouble() / 20;
            }
            // A normal hit that works out below 1 becomes 0 or 1 on a coin flip, so very weak hits
            // land half the time.
            if (amountDouble < 1) {
                if (PrimaryData.Rand.NextDouble() < .5) {
                    amountDouble = 0;
                } else {
                    amountDouble = 1;
                }
            }
            if (heroData.HasPassive("Machine, Iron Will")) {
                amountDouble *= .75;
            }
        }
        // Crucifix cuts trait 3 damage to a tenth. This applies to every hit, normal or not.
        if (e.trait == 3 && heroData.accessory != null && heroData.accessory._name == "Crucifix") {
            amountDouble *= .1;
        }
        if (PrimaryData.ANALYSIS_MODE) {
            Debug.Log("Enemy damage: " + new IdleNumber(amountDouble).StringVersionC());
        }
        // Each equipped wizard power of type 6 that still has active seconds multiplies damage by
        // one minus its percent. Two such powers stack by multiplication.
        foreach (WizardPower w in WizardPower.EquippedPowers()) {
            if (w.powerType == 6 && w.secondsActiveRemaining > 0) {
                amountDouble *= (1 - w.PowerPercent());
            }
        }

        // Clamping to current health makes the lethal check below an exact equality. Any hit of at
        // least the remaining health counts as lethal.
        if (amountDouble >= heroData.currentHealth.toDouble()) {
            amountDouble = heroData.currentHealth.toDouble();
        }
        if (amountDouble == heroData.currentHealth.toDouble()) {
            // Lethal-hit saves are tried in order, and at most one applies. Willpower cancels on
            // 50%. If that fails or is absent, Willpower II cancels on 75%. Then comes Charon's
            // Coin, and last Bat Form.
            if (heroData.HasPassive("Willpower") && PrimaryData.Rand.NextDouble() < 0.5) {
                amountDouble = 0;
                TextScript.ShowExclamText("Willpower!", Color.yellow, gameObject.transform.Find("StatusImage").transform, this);
            } else if (heroData.HasPassive("Willpower II") && PrimaryData.Rand.NextDouble() < .75) {
                amountDouble = 0;
                TextScript.ShowExclamText("Willpower!", Color.yellow, gameObject.transform.Find("StatusImage").transform, this);
            } else if (heroData.accessory != null && heroData.accessory._name == "Charon's Coin" && !CharonUsed) {
                CharonUsed = true;
                amountDouble = 0;
                TextScript.ShowExclamText("Death Cheated!", Color.blue, gameObject.transform.Find("StatusImage").transform, this);
                // Charon's Coin cancels the hit and sets health to a quarter of max. Example: max
                // 800 leaves the hero at 200.
                heroData.currentHealth = new IdleNumber(heroData.MaxHealth().toDouble() * 0.25);
            } else if ((heroData.SkillB.skillname.Contains("Bat Form") || heroData.GemSkillName().Contains("Bat Form")) && turnsmorphed == -1) {
                turnsmorphed = 0;
                originalSprite = heroData.spriteSheetName;
                morphSkillA = heroData.Skill;
                morphSkillB = heroData.SkillB;
                TextScript.ShowTempLabel("Bat Form!", 1.5f);
                SetSprite("bat");
                if (heroData.weapon != null) {
                    SetWeapon(heroData.weapon.BattleImageName(), heroData.weapon.ImageName(), Color.clear);
                }
                amountDouble = Math.Max(0, amountDouble - heroData.MaxHealth().toDouble() / 4);
                heroData.CalculateStats();
            }
        }

        string text = string.Empty;
        Color c = Color.white;
        // Damage below 1 after all the steps shows as Blocked in cyan with the dodge sound instead
        // of a red number.
        if (amountDouble >= 1) {
            text = new IdleNumber(amountDouble).StringVersionC();
            c = Color.red;
            GraphicFunctions.ShowDamageAnimation2(transform, Color.red, new Vector2(160f, 160f));
            SoundEffectScript.PlayHitEnemy();
        } else {
            text = "Blocked!";
            c = Color.cyan;
            SoundEffectScript.PlayDodge();
        }
        if (!Settings.HideDamage && !PrimaryData.dataMode) {
            TextScript.ShowDamage(text, c, transform);
        }
        // The CHEAT_INVUL switch still shows the damage but skips the subtraction.
        if (!PrimaryData.CHEAT_INVUL) {
            heroData.currentHealth.SubtractNumber(new IdleNumber(amountDouble));
        }
        SetHealthText();
        // On death, if no hero is alive, each equipped type 7 wizard power that is ready may
        // revive someone on its own PercentPower roll. If none does, the battle moves to state 7
        // unless it is already in state 8.
        if (!heroData.IsAlive()) {
            hasDied = true;
            SoundEffectScript.PlayHeroDeath();
            gameObject.transform.GetComponent<Animator>().SetTrigger("Death");
            bool vivified = false;
            if (Battle.heroes.Where(x => x.heroData.IsAlive()).Count() == 0) {
                foreach (WizardPower w in WizardPower.EquippedPowers()) {
                    if (w.powerType == 7 && w.SecondsUntilReady <= 0 && PrimaryData.Rand.NextDouble() < w.PowerPercent()) {
                        TextScript.ShowTempLabel("Vivify!", 2.5f);
                        w.ReviveRandom();
                        vivified = true;
                        HideButtons();
                        Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                        Battle.delayToNextAction = .5f;
                    }
                }
                if (!vivified) {
                    HideButtons();
                    if (Battle.CurrentState != 8) {
                        Battle.CurrentState = 7;
                    }
                    Battle.delayToNextAction = .5f;

                    // When the last hero falls under the butterfly timeline, the butterfly value
                    // goes up by 0.3.
                    if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
                        PrimaryData.ButterflyEffectValue += 0.3;
                        TextScript.ShowTempLabel("Enemies have grown stronger.", 1.5f);
                    }
                }
            } else {
                // If others are still alive and it was this hero's turn, the turn is closed here
                // so the battle loop moves on.
                if (Battle.turnOrder[Battle.currentTurnIndex].h != null) {
                    if (Battle.turnOrder[Battle.currentTurnIndex].h == this) {
                        HideButtons();
                        Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                        Battle.delayToNextAction = .5f;
                    }
                }
            }
            // Party stats are recalculated after any death, so passives that depend on living
            // heroes update.
            PrimaryData.CalculateAllPartyStats();
        } else {
            // Multi-Headed: at or below one third health and under 7 heads, a head is added and a
            // third of max is healed, even for undead. Example: max 900, health 250 is at most
            // 300, so the hero reaches 2 heads and 550 health.
            if (heroData.HasPassive("Multi-Headed") && hydraHeads < 7 && heroData.currentHealth.toDouble() <= heroData.MaxHealth().toDouble() / 3f) {
                hydraHeads++;
                HealHero(new IdleNumber(heroData.MaxHealth().toDouble() / 3.0), true);
                TextScript.ShowExclamText(hydraHeads + " Heads!", Color.green, transform, this);
            }
        }
    }
    /// <summary>
    /// Restarts the text animation from its first frame and resets the timer that Update uses to
    /// clear the text after two seconds.
    /// </summary>
    public void ShowExclamText(string text, Color c) {
        if (!PrimaryData.dataMode) {
            if (ExclamText != null) {
                ExclamText.text = text;
                ExclamText.color = c;
                secondsSinceExclamText = 0;
                ExclamTextAnimator.Play("ExclamText", -1, 0f);
            }
        }
    }
    /// <summary>
    /// Does two jobs depending on state. Outside state 0 it activates the gem skill. In state 0,
    /// while a target is being chosen, it cancels back to the full panel in state 2. The boss check
    /// looks only at the first living enemy.
    /// </summary>
    public void ClickGemSkill() {
        if (heroData.GemSkill.skillname == "Pickpocket" && (Battle.livingEnemies()[0].isMiniBoss || Battle.livingEnemies()[0].isMajorBoss)) {
            TextScript.ShowTempLabel("Cannot steal from bosses!", 1.25f);
            return;
        }
        if (Battle.CurrentState != 0) {
            heroData.GemSkill.Activate();
            SetHealthText();
        } else {
            ShowButtons();
            Battle.CurrentState = 2;
            Battle.usingSkill = false;
        }
    }
    /// <summary>
    /// Same toggle and boss rule as ClickGemSkill, applied to heroData.Skill.
    /// </summary>
    public void ClickSkill() {
        if (heroData.Skill.skillname == "Pickpocket" && (Battle.livingEnemies()[0].isMiniBoss || Battle.livingEnemies()[0].isMajorBoss)) {
            TextScript.ShowTempLabel("Cannot steal from bosses!", 1.25f);
            return;
        }
        if (Battle.CurrentState != 0) {
            heroData.Skill.Activate();
            SetHealthText();
        } else {
            ShowButtons();
            Battle.CurrentState = 2;
            Battle.usingSkill = false;
        }
    }
    /// <summary>
    /// Toggles the item list. The first press shows it and waits for an item. A second press, or
    /// one while choosing a hero target, returns to the full panel and clears usingItem.
    /// </summary>
    public void ClickItem() {
        if (Battle.CurrentState != Battle.WAITING_FOR_ITEM_USE && Battle.CurrentState != Battle.SELECTING_ITEM_HERO_TARGET) {
            HideNonItemButtons();
            Battle.CurrentState = Battle.WAITING_FOR_ITEM_USE;
        } else {
            ShowButtons();
            Battle.CurrentState = 2;
            Battle.usingItem = false;
        }
    }
    /// <summary>
    /// Health below 1 blanks the number and makes the health icon transparent instead of showing
    /// zero.
    /// </summary>
    public void SetHealthText() {
        gameObject.transform.Find("HealthText").transform.GetComponent<Text>().text = heroData.currentHealth.StringVersionC();
        gameObject.transform.Find("HealthImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        if (!heroData.currentHealth.IsGreaterThanOrEqualTo(1d)) {
            gameObject.transform.Find("HealthText").transform.GetComponent<Text>().text = string.Empty;
            gameObject.transform.Find("HealthImage").transform.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        }
    }
    /// <summary>
    /// Uses this hero's own SkillButton children rather than the shared panel. Icons are loaded by
    /// skill name from Skills/. This method turns the gem button on but never turns it off.
    /// </summary>
    public void SetSkillButton() {
        gameObject.transform.Find("SkillButton/Image (2)").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Skills/" + heroData.Skill.skillname);
        if (heroData.GemSkill != null && heroData.GemSkill.isActiveSkill()) {
            gameObject.transform.Find("SkillGemButton").gameObject.SetActive(true);
            gameObject.transform.Find("SkillGemButton/Image (1)").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Skills/" + heroData.GemSkill.skillname);
        }
    }
    /// <summary>
    /// Swings per enemy are 1, plus 1 for a Quick Strike suffix, plus 2 for Cerberus' Collar, plus
    /// one per extra head. Example: both items and 3 heads give 1+1+2+2 = 6. The branches cover a
    /// single enemy, every enemy with a Massive prefix, AI targeting for auto or one-time hires,
    /// and target selection otherwise.
    /// </summary>
    public void ClickAttack() {
        if (Battle.CurrentState != 0) {
            if (Battle.livingEnemies().Count == 1) {
                int attackNumber = 1;
                if (heroData.weapon != null && heroData.weapon._suffix.Contains("Quick Strike")) {
                    attackNumber++;
                }
                if (heroData.helmet != null && heroData.helmet.Name().Contains("Cerberus' Collar")) {
                    attackNumber += 2;
                }
                attackNumber += (hydraHeads - 1);
                for (int i = 0; i < attackNumber; i++) {
                    Attack(Battle.livingEnemies()[0]);
                }
                HideButtons();
            } else if ((heroData.weapon != null && heroData.weapon._prefix.StartsWith("Massive"))) {
                foreach (EnemyScript e in Battle.livingEnemies()) {
                    int attackNumber = 1;
                    if (heroData.weapon != null && heroData.weapon._suffix.Contains("Quick Strike")) {
                        attackNumber++;
                    }
                    if (heroData.helmet != null && heroData.helmet.Name().Contains("Cerberus' Collar")) {
                        attackNumber += 2;
                    }
                    attackNumber += (hydraHeads - 1);
                    for (int i = 0; i < attackNumber; i++) {
                        Attack(e);
                    }
                }
                HideButtons();
            } else if (PrimaryData.AUTO_ON || heroData.OneTimeHire) {
                HideButtons();
                if (Battle.livingEnemies().Count > 0) {
                    int attackNumber = 1;
                    if (heroData.weapon != null && heroData.weapon._suffix.Contains("Quick Strike")) {
                        attackNumber++;
                    }
                    if (heroData.helmet != null && heroData.helmet.Name().Contains("Cerberus' Collar")) {
                        attackNumber += 2;
                    }
                    attackNumber += (hydraHeads - 1);
                    for (int i = 0; i < attackNumber; i++) {
                        // DefaultTarget is asked again for each swing, so the AI can spread swings
                        // across targets if its choice changes.
                        Attack(heroData.ai.DefaultTarget(Battle.livingEnemies()));
                    }
                }
            } else {
                // State 0 with only the attack button shown. The target tap is then handled
                // elsewhere, and pressing attack again cancels.
                Battle.CurrentState = 0;
                HideNonAttackbuttons();
            }
        } else {
            ShowButtons();
            Battle.CurrentState = 2;
        }     
    }
    /// <summary>
    /// IsDefending halves incoming damage in DamageHero until StartTurn clears it. Self-Repairing
    /// heals but respects the undead block. Any living hero with Dark Meditation gives a 50% chance
    /// to take a turn off both cooldowns, since the level sum is used only as a greater-than-zero
    /// test.
    /// </summary>
    public void ClickDefend() {
        heroData.IsDefending = true;
        int DarkMeds = 0;
        foreach (HeroScript h in Battle.livingHeroes()) {
            if (h.heroData.HasPassive("Dark Meditation")) {
                DarkMeds += (int)Math.Pow(h.heroData.Level, 1.5);
            }
        }
        if (heroData.SkillB.skillname.Contains("Self-Repairing")) {
            HealHero(heroData.SkillB.SkillPower(), false);
        }
        if (heroData.GemSkillName().Contains("Self-Repairing")) {
            HealHero(heroData.GemSkill.SkillPower(), false);
        }
        if (DarkMeds > 0) {
            CooldownSkills(.5f, 1);
        }
        SetStatusSymbol();
        EndTurn();
        Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
    }
    public void RemoveStatusSymbol() {
        if (statusImage != null) {
            statusImage.color = new Color(1f, 1f, 1f, 0f);
        }
    }
    /// <summary>
    /// Cycles the icon through statusEffects.Count + 1 slots, the last slot being the defend icon
    /// when defending. Example: two effects while defending show effect 0, effect 1, defend, then
    /// effect 0 again. When not defending, the extra slot wraps to 0. Update calls this once a
    /// second.
    /// </summary>
    public void SetStatusSymbol() {
        if (statusImage == null) {
            statusImage = gameObject.transform.Find("StatusImage").transform.GetComponent<Image>();
        }
        if (heroData.IsDefending || heroData.statusEffects.Count() > 0) {
            currentStatusImageIndex++;
            if (currentStatusImageIndex > heroData.statusEffects.Count) {
                currentStatusImageIndex = 0;
            }
            if (currentStatusImageIndex == heroData.statusEffects.Count()) {
                if (heroData.IsDefending) {
                    if (defendSprite == null) {
                        defendSprite = Resources.Load<Sprite>("Icons/Defend");
                    }
                    statusImage.sprite = defendSprite;
                    statusImage.color = new Color(1f, 1f, 1f, 0.5f);
                    return;
                } else {
                    currentStatusImageIndex = 0;
                }
            }
            // Resets the index if effects were removed since the last call and it now points past
            // the list.
            if (currentStatusImageIndex >= heroData.statusEffects.Count()) {
                currentStatusImageIndex = 0;
            }
            statusImage.sprite = heroData.statusEffects[currentStatusImageIndex].Image();
            statusImage.color = heroData.statusEffects[currentStatusImageIndex].color();
        } else {
            statusImage.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    /// <summary>
    /// Shows a clock with the remaining turns on each shared skill button whose skill is not ready,
    /// and hides the clock when it is ready.
    /// </summary>
    void SetSkillTurnGraphic() {
        if (heroData.Skill.SkillIsReady()) {
            PrimaryData.instance.SkillButton.transform.Find("Clock").gameObject.SetActive(false);
        } else {
            PrimaryData.instance.SkillButton.transform.Find("Clock").gameObject.SetActive(true);
            PrimaryData.instance.SkillButton.transform.Find("Clock/Text").GetComponent<Text>().text = heroData.Skill.turnsToCooldown.ToString();
        }
        if (heroData.GemSkill != null) {
            if (heroData.GemSkill.SkillIsReady()) {
                PrimaryData.instance.SkillGemButton.transform.Find("Clock").gameObject.SetActive(false);
            } else {
                PrimaryData.instance.SkillGemButton.transform.Find("Clock").gameObject.SetActive(true);
                PrimaryData.instance.SkillGemButton.transform.Find("Clock/Text").GetComponent<Text>().text = heroData.GemSkill.turnsToCooldown.ToString();
            }
        }
    }

    /// <summary>
    /// The order matters here. Defending is cleared before StatusEffectCheck, so poison this turn
    /// is not halved. Effects run before the cooldown decrement, and a stun can end the turn inside
    /// StatusEffectCheck. A living, unstunned hero then gets its buttons after (0.5 + extraDelay) /
    /// SpeedMultiplier. Example: extra 0.5 at multiplier 2 gives 0.5 seconds.
    /// </summary>
    public void StartTurn(float extraDelay) {
        if (heroData.IsAlive()) {
            Battle.CurrentHero = this;
            heroData.IsDefending = false;
            SetStatusSymbol();
            StatusEffectCheck();
            EquipmentEffectCheck();
            heroData.Skill.turnsToCooldown--;
            if (heroData.GemSkill != null) {
                heroData.GemSkill.turnsToCooldown--;
            }
            if (heroData.IsAlive() && !hasStatusEffect(StatusEffect.STUN)) {
                if (!PrimaryData.dataMode) {
                    gameObject.transform.GetComponent<Animator>().SetTrigger("StartTurn");
                }
                StartCoroutine(ShowButtonsAfterX((0.5f + extraDelay) / PrimaryData.SpeedMultiplier));
            } else if (Battle.CurrentState == Battle.ANIMATING_ATTACK && !hasStatusEffect(StatusEffect.STUN)) {
                Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                EndTurn();
            }
        } else {
            Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
        }
    }

    /// <summary>
    /// Health and mana are clamped to their maximums first, since equipment changes may have
    /// lowered them. Regeneration is then summed and applied at the end.
    /// </summary>
    public void EquipmentEffectCheck() {
        if (heroData.currentHealth.toDouble() > heroData.MaxHealth().toDouble()) {
            heroData.currentHealth = new IdleNumber(heroData.MaxHealth());
        }
        if (heroData.currentMana.toDouble() > heroData.MaxMana().toDouble()) {
            heroData.currentMana = new IdleNumber(heroData.MaxMana());
        }

        IdleNumber hpRegen = new IdleNumber(0);
        IdleNumber mpRegen = new IdleNumber(0);
        if (heroData.accessory != null) {
            if (heroData.accessory.Name().Contains("Ring of the Green Shaman")) {
                hpRegen.AddNumber(1.0 + heroData.accessory.bonusLevel);
            }
        }
        if (heroData.weapon != null) {
            if (heroData.weapon.Name().Contains("Staff of Growth")) {
                hpRegen.AddNumber(1.0 + heroData.weapon.bonusLevel);
            }
        }

        // Percentage health regen on each item is at least 1 point. Example: 5% of 2000 max adds
        // 100. Mana regen on items is a percent chance per item to cut both cooldowns by one turn,
        // not an amount of mana.
        foreach (Item i in heroData.AllEquipment()) {
            if (i.PrefixHealthRegen() > 0) {
                hpRegen.AddNumber(Math.Max(1d, ((i.PrefixHealthRegen() / 100.0) * heroData.MaxHealth().toDouble())));
            }
            if (i.SuffixHealthRegenPercentage() > 0) {
                hpRegen.AddNumber(Math.Max(1d, ((i.SuffixHealthRegenPercentage() / 100.0) * heroData.MaxHealth().toDouble())));
            }
            if (i.PrefixMPRegen() > 0) {
                if (PrimaryData.Rand.NextDouble() < i.PrefixMPRegen() / 100.0) {
                    heroData.Skill.turnsToCooldown -= 1;
                    if (heroData.GemSkill != null) {
                        heroData.GemSkill.turnsToCooldown -= 1;
                    }
                }
            }
            if (i.SuffixMPRegenPercentage() > 0) {
                if (PrimaryData.Rand.NextDouble() < i.SuffixMPRegenPercentage() / 100.0) {
                    heroData.Skill.turnsToCooldown -= 1;
                    if (heroData.GemSkill != null) {
                        heroData.GemSkill.turnsToCooldown -= 1;
                    }
                }
            }
        }

        // Undead heroes regenerate a twenty-eighth of max health, at least 1. Example: 2800 max
        // gives 100. Ghostly Energy from any living hero adds its power to mpRegen.
        if (heroData.SkillB.skillname.StartsWith("Undead") || heroData.GemSkillName().StartsWith("Undead") || AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES)) {
            hpRegen.AddNumber(new IdleNumber(Math.Max(1, heroData.MaxHealth().toDouble() / 28f)));

            foreach (HeroScript h in Battle.livingHeroes()) {
                if (h.heroData.SkillB.skillname.Contains("Ghostly Energy")) {
                    mpRegen.AddNumber(h.heroData.SkillB.SkillPower());
                }
                if (h.heroData.GemSkillName().Contains("Ghostly Energy")) {
                    mpRegen.AddNumber(h.heroData.GemSkill.SkillPower());
                }
            }
        }
        // Heals every living hero with element trait 7, this one included if it qualifies. It uses
        // SkillB power when SkillB is named exactly Nature's Blessing, and the gem skill's power
        // otherwise. The label shows each turn the passive is held.
        if (heroData.HasPassive("Nature's Blessing")) { //Heal other plant heroes
            TextScript.ShowTempLabel("Nature's Blessing!", 1f);
            foreach (HeroScript h in Battle.livingHeroes()) {
                if (h.heroData.element.trait == 7) {
                    if (heroData.SkillB.skillname == "Nature's Blessing") {
                        h.HealHero(new IdleNumber((heroData.SkillB.SkillPower())), false);
                    } else {
                        h.HealHero(new IdleNumber((heroData.GemSkill.SkillPower())), false);
                    }
                }
            }
        }
        // Recharger held by any living hero adds that hero's SkillB power when this hero has
        // element trait 4. Natural Growth held by any living hero adds level squared over 2 on
        // level 0 and the listed forest and mushroom levels. Example: level 10 gives 50. Several
        // holders stack.
        foreach (HeroScript h in Battle.livingHeroes()) {
            if (h.heroData.SkillB.skillname.Contains("Recharger") || h.heroData.GemSkillName().Contains("Recharger")) {
                if (heroData.element.trait == 4) {
                    mpRegen.AddNumber((h.heroData.SkillB.SkillPower()));
                }
            }
            if (h.heroData.HasPassive("Natural Growth")) {
                if (Level.level == 0 || Level.level == Level.FOREST2 || Level.level == Level.FOREST_SUBBOSS || Level.level == Level.FOREST_SUBBOSS_2 || Level.level == Level.MUSHROOM || Level.level == Level.MUSHROOM_SUBBOSS || Level.level == Level.MUSHROOM_SUBBOSS_2) {
                    hpRegen.AddNumber(Math.Max(1d, ((heroData.Level * heroData.Level) / 2d)));
                }
            }

        }
        if (heroData.HasPassive("Chi")) {
            mpRegen.AddNumber((heroData.SkillB.SkillPower()));
        }

        // Regeneration heals even undead heroes. mpRegen is only tested for reaching 1, and
        // reaching it always cuts cooldowns by exactly one turn.
        if (hpRegen.IsGreaterThanOrEqualTo(1f)) {
            HealHero(hpRegen, true);
        }
        if (mpRegen.IsGreaterThanOrEqualTo(1f)) {
            CooldownSkills(1.0f, 1);
        }
    }
    /// <summary>
    /// Returns true on a 25% roll for heroes with the Reflective Scales passive, and false
    /// otherwise.
    /// </summary>
    public bool ReflectsDamage() {
        if (heroData.HasPassive("Reflective Scales") && PrimaryData.Rand.NextDouble() < 0.25) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Ends a morph. It resets the counter, redraws the saved sheet, restores the saved skills and
    /// the weapon colour, points the restored Skill back at this hero, and recalculates stats.
    /// </summary>
    public void SetToOriginalSprite() {
        turnsmorphed = -1;
        SetSprite(originalSprite);
        heroData.Skill = morphSkillA;
        heroData.SkillB = morphSkillB;
        if (heroData.weapon != null) {
            SetWeapon(heroData.weapon.BattleImageName(), heroData.weapon.ImageName(), heroData.weapon.SpriteColor());
        }
        heroData.Skill.setHeroObject(this);
        heroData.CalculateStats();
    }
    public bool hasStatusEffect(int number) {
        if (heroData.statusEffects.Where(x => x.effectNumber == number).Count() > 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Advances the morph counter and reverts after 5 turns only for class 12 or 108, or a
    /// Lycanthropy or Natural Morph gem. It then gives each status effect a turn and either removes
    /// it or applies it.
    /// </summary>
    public void StatusEffectCheck() {
        skipped = false;
        if (turnsmorphed > -1) {
            turnsmorphed++;
            if (heroData.classNum == 12 || heroData.classNum == 108 || heroData.GemSkillName().Contains("Lycanthropy") || heroData.GemSkillName().Contains("Natural Morph")) {
                if (turnsmorphed >= 5) {
                    SetToOriginalSprite();
                }
            }
        }
        // Each RemoveAt is followed by i-- so the element that slides into the freed slot is not
        // skipped.
        for (int i = 0; i < heroData.statusEffects.Count; i++) {
            heroData.statusEffects[i].AddTurn();
            // Under the poison timeline, a hero carrying more than one poison loses the current
            // one on a 20% roll before any other check.
            if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_POISON) && heroData.statusEffects[i].effectNumber == StatusEffect.POISON) {
                if (heroData.statusEffects.Where(x => x.effectNumber == StatusEffect.POISON).Count() > 1 && PrimaryData.Rand.NextDouble() < 0.2f) {
                    heroData.statusEffects.RemoveAt(i);
                    i--;
                    continue;
                }
            }
            // A stun removed by this roll does not skip the turn, because the stun check is an
            // else branch of the removal.
            if (PrimaryData.Rand.NextDouble() < heroData.statusEffects[i].RemovalChance()) {
                heroData.statusEffects.RemoveAt(i);
                heroData.CalculateStats();
                i--;
            } else if (heroData.statusEffects[i].effectNumber == StatusEffect.STUN) { //stun
                // The first stun ends the turn and schedules the next turn after 1 /
                // SpeedMultiplier seconds. Later stuns only keep skipped set.
                if (!skipped) {
                    EndTurn();
                    StartCoroutine(Battle.NextTurnAfterTime(1.0f / PrimaryData.SpeedMultiplier));
                    TextScript.ShowExclamText("STUNNED!", UnityEngine.Color.yellow, gameObject.transform, this);
                }
                skipped = true;
            } else if (heroData.statusEffects[i].effectNumber == StatusEffect.POISON) { //poison
                // Poison deals a fifteenth of max health, at least 1, as trait 7 damage through
                // DamageHero with normalAttack false, so the defense formula is skipped. Example:
                // 300 max takes 20.
                IdleNumber poisonDamage = new IdleNumber(heroData.MaxHealth().GetDividedBy(15d));
                if (!poisonDamage.IsGreaterThanOrEqualTo(1.0f)) {
                    poisonDamage = new IdleNumber(1f);
                }
                DamageHero(poisonDamage, new ElementalTrait(7), false);
                TextScript.ShowExclamText("POISONED!", UnityEngine.Color.green, transform, this);
            }
        }
    }
    /// <summary>
    /// The main strike. Blindness drops accuracy to 0.05 for the dodge roll and then adds its own
    /// 50% miss. A hit schedules base damage after 0.5 / SpeedMultiplier, and then layers on-hit
    /// effects, splash attacks, bonus elemental damage and a possible weapon skill proc.
    /// </summary>
    public void Attack(EnemyScript target) {
        if (!PrimaryData.dataMode) {
            string trigger = "Attack";
            if (heroData.weapon != null) {
                trigger = heroData.weapon.AttackTrigger();
            }
            gameObject.transform.GetComponent<Animator>().SetTrigger(trigger);
        }
        Battle.CurrentState = Battle.ANIMATING_ATTACK;
        float lessAccuracy = 1f;
        if (hasStatusEffect(StatusEffect.BLINDNESS)) { //blind
            lessAccuracy = 0.05f;
        }
        if (!target.Dodged(heroData.Agility(), lessAccuracy)) {
            if (!hasStatusEffect(StatusEffect.BLINDNESS) || PrimaryData.Rand.NextDouble() < 0.5) {
                double armorBreak = 1;
                // Brain Hungry raises damage by a third against enemies with element trait 7 or 1.
                // Life leech uses the same boosted attack value.
                if (heroData.HasPassive("Brain Hungry") && (target.element.trait == 7 || target.element.trait == 1)) {
                    armorBreak = 1.33;
                }
                StartCoroutine(DamageEnemyAfterDelay(new IdleNumber(heroData.CurrentBaseAttack().toDouble() * armorBreak), target, heroData.element, 0.5f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
                if (heroData.weapon != null && heroData.weapon.PrefixLifeLeachPercent() > 0f) {
                    // Life leech heals at once from base attack times the leech percent, before
                    // the delayed damage lands, and it ignores defense.
                    HealHero(new IdleNumber((heroData.CurrentBaseAttack().toDouble() * armorBreak) * heroData.weapon.PrefixLifeLeachPercent()), true);
                }
                if (heroData.HasPassive("Poisoned Fangs")) {
                    // Infliction chance starts at 0.66, is halved against mini bosses and
                    // quartered against major bosses, and then gains the cube root of spirit over
                    // 100. Example: spirit 1000 adds 0.1, giving 0.76 against a normal enemy.
                    float chance2 = 0.66f;
                    if (target.isMiniBoss) {
                        chance2 *= 0.5f;
                    }
                    if (target.isMajorBoss) {
                        chance2 *= 0.25f;
                    }
                    chance2 += (float)(Math.Pow(heroData.Spirit().toDouble(), 0.333) / 100d);
                    if (!target.StatusEffectResisted(2, chance2)) {
                        target.AddStatusEffect(2);
                    }
                } else if ((heroData.SkillB.skillname.Contains("Ethereal Touch") || heroData.GemSkillName().Contains("Ethereal Touch")) && heroData.weapon == null) {
                    float chance2 = 0.66f;
                    if (target.isMiniBoss) {
                        chance2 *= 0.5f;
                    }
                    if (target.isMajorBoss) {
                        chance2 *= 0.25f;
                    }
                    chance2 += (float)(Math.Pow(heroData.Spirit().toDouble(), 0.333) / 100d);
                    if (!target.StatusEffectResisted(1, chance2)) {
                        target.AddStatusEffect(1);
                    }
                }
                // Weapon prefix and suffix ailments use the weapon's own base chance with the same
                // boss and spirit adjustments.
                if (heroData.weapon != null && heroData.weapon.PrefixStatusInflictChance() > 0f) {
                    float chance2 = heroData.weapon.PrefixStatusInflictChance();
                    if (target.isMiniBoss) {
                        chance2 *= 0.5f;
                    }
                    if (target.isMajorBoss) {
                        chance2 *= 0.25f;
                    }
                    chance2 += (float)(Math.Pow(heroData.Spirit().toDouble(), 0.333) / 100d);
                    if (!target.StatusEffectResisted(heroData.weapon.PrefixStatusAilment().effectNumber, chance2)) {
                        target.AddStatusEffect(heroData.weapon.PrefixStatusAilment().effectNumber);
                    }
                }
                if (heroData.weapon != null && heroData.weapon.SuffixStatusInflictChance() > 0f) {
                    float chance2 = heroData.weapon.SuffixStatusInflictChance();
                    if (target.isMiniBoss) {
                        chance2 *= 0.5f;
                    }
                    if (target.isMajorBoss) {
                        chance2 *= 0.25f;
                    }
                    chance2 += (float)(Math.Pow(heroData.Spirit().toDouble(), 0.333) / 100d);
                    if (!target.StatusEffectResisted(heroData.weapon.SuffixStatusAilment().effectNumber, chance2)) {
                        target.AddStatusEffect(heroData.weapon.SuffixStatusAilment().effectNumber);
                    }
                }
                // Each Firey Breath level held adds a splash swing at every other living enemy
                // through the three-argument Attack. The levels use damage and accuracy
                // multipliers of 0.33/0.75, 0.66/0.8 and 1/0.85, and they stack if several are
                // held.
                if (heroData.HasPassive("Firey Breath")) {
                    foreach (EnemyScript enemy in Battle.livingEnemies()) {
                        if (enemy != target) {
                            Attack(enemy, .33f, .75f);
                        }
                    }
                }
                if (heroData.HasPassive("Firey Breath II")) {
                    foreach (EnemyScript enemy in Battle.livingEnemies()) {
                        if (enemy != target) {
                            Attack(enemy, .66f, .8f);
                        }
                    }
                }
                if (heroData.HasPassive("Firey Breath III")) {
                    foreach (EnemyScript enemy in Battle.livingEnemies()) {
                        if (enemy != target) {
                            Attack(enemy, 1f, .85f);
                        }
                    }
                }
                    // Adds trait 2 damage equal to the square root of intelligence, landing
                    // slightly after the main hit.
                    if (heroData.HasPassive("Undead, Eye of the Beholder")) {
                    StartCoroutine(DamageEnemyAfterDelay(new IdleNumber(Math.Pow(heroData.Intelligence().toDouble(), .5)), target, new ElementalTrait(2), 0.55f / PrimaryData.SpeedMultiplier, false));
                    }
                // Each equipped item's bonus damage is a percent of base attack. Example: base 200
                // with a 15 bonus gives 30 in that item's element. Gemstones add their
                // DamagePercent the same way.
                foreach (Item i in heroData.AllEquipment()) {
                    if (i.PrefixBonusDamage().IsGreaterThanOrEqualTo(1d)) {
                        StartCoroutine(DamageEnemyAfterDelay(new IdleNumber(heroData.CurrentBaseAttack().toDouble() / 100d * i.PrefixBonusDamage().toDouble()), target, i.PrefixBonusDamageElement(), 0.55f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
                    }
                    if (i.SuffixBonusDamage().IsGreaterThanOrEqualTo(1d)) {
                        StartCoroutine(DamageEnemyAfterDelay(new IdleNumber(heroData.CurrentBaseAttack().toDouble() / 100d  *  i.SuffixBonusDamage().toDouble()), target, i.SuffixBonusDamageElement(), 0.6f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
                    }
                    if (i.gemstone != null) {
                        StartCoroutine(DamageEnemyAfterDelay(new IdleNumber(heroData.CurrentBaseAttack().toDouble() / 100d * i.gemstone.DamagePercent()), target, i.gemstone.DamageType(), 0.6f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
                    }
                }
                if (heroData.WeaponSkill != null && heroData.weapon != null) {
                    // On a proc roll from the weapon's SkillGemProcChance, the weapon skill fires
                    // right after the attack, with its hero object bound to this hero if it had
                    // none.
                    if (PrimaryData.Rand.NextDouble() < heroData.weapon.SkillGemProcChance()) {
                        if (heroData.WeaponSkill.heroobject == null) {
                            heroData.WeaponSkill.heroobject = this;
                        }
                        heroData.Skill.setHeroObject(this);
                        heroData.WeaponSkill.Activate();
                        SetHealthText();
                    }
                }
            } else {
                SoundEffectScript.PlayDodge();
                if (!target.HasStatusEffect(StatusEffect.STUN)) {
                    TextScript.ShowExclamText("Dodged!", Color.white, target.transform, null, target);
                } else {
                    TextScript.ShowExclamText("Miss!", Color.white, target.transform, null, target);
                }
                // A miss still returns control to the battle loop, after a 0.66 / SpeedMultiplier
                // delay.
                Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
                Battle.delayToNextAction = 0.66f / PrimaryData.SpeedMultiplier;
            }
        } else {
            SoundEffectScript.PlayDodge();
            if (!target.HasStatusEffect(StatusEffect.STUN)) {
                TextScript.ShowExclamText("Dodged!", Color.white, target.transform, null,  target);
            } else {
                TextScript.ShowExclamText("Miss!", Color.white, target.transform, null, target);
            }
            Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
            Battle.delayToNextAction = 0.66f / PrimaryData.SpeedMultiplier;
        }
    }
    /// <summary>
    /// A secondary or splash swing. The damage is base attack times multiplier, and the dodge check
    /// uses chanceMultiplier, cut to a fifth when blind. Class 305 triples its critical chance.
    /// Returns true on a hit and false on a dodge.
    /// </summary>
    public bool Attack(EnemyScript target, float multiplier, float chanceMultiplier) {
        float newChance = chanceMultiplier;
        if (hasStatusEffect(StatusEffect.BLINDNESS)) {
            newChance = chanceMultiplier * .2f;
        }
        if (!target.Dodged(heroData.Agility(), newChance)) {
            if (!PrimaryData.dataMode) {
                string trigger = "Attack";
                if (heroData.weapon != null) {
                    trigger = heroData.weapon.AttackTrigger();
                }
                gameObject.transform.GetComponent<Animator>().SetTrigger(trigger);
            }
            Battle.CurrentState = Battle.ANIMATING_ATTACK;
            float crit = 1f;
            if (heroData.classNum == 305) {
                crit = 3;
            }
            StartCoroutine(DamageEnemyAfterDelay(heroData.CurrentBaseAttack().GetMultipliedBy(multiplier), target, heroData.element, 0.5f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance() * crit));
            if (heroData.weapon != null && heroData.weapon.PrefixLifeLeachPercent() > 0f) {
                HealHero(new IdleNumber((heroData.CurrentBaseAttack().toDouble() * multiplier) * heroData.weapon.PrefixLifeLeachPercent()), true);
            }
            // Unlike the main Attack, bonus damage here is the item's flat bonus value, not a
            // percent of base attack, and only the weapon and accessory are checked. The
            // gemstone's DamagePercent is also passed as a flat amount.
            if (heroData.weapon != null && heroData.weapon.PrefixBonusDamage().IsGreaterThanOrEqualTo(1d)) {
                StartCoroutine(DamageEnemyAfterDelay(heroData.weapon.PrefixBonusDamage(), target, heroData.weapon.PrefixBonusDamageElement(), 0.55f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
            }
            if (heroData.weapon != null && heroData.weapon.SuffixBonusDamage().IsGreaterThanOrEqualTo(1d)) {
                StartCoroutine(DamageEnemyAfterDelay(heroData.weapon.SuffixBonusDamage(), target, heroData.weapon.SuffixBonusDamageElement(), 0.6f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
            }
            if (heroData.accessory != null && heroData.accessory.PrefixBonusDamage().IsGreaterThanOrEqualTo(1d)) {
                StartCoroutine(DamageEnemyAfterDelay(heroData.accessory.PrefixBonusDamage(), target, heroData.accessory.PrefixBonusDamageElement(), 0.55f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
            }
            if (heroData.accessory != null && heroData.accessory.SuffixBonusDamage().IsGreaterThanOrEqualTo(1d)) {
                StartCoroutine(DamageEnemyAfterDelay(heroData.accessory.SuffixBonusDamage(), target, heroData.accessory.SuffixBonusDamageElement(), 0.6f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
            }
            if (heroData.weapon != null && heroData.weapon.gemstone != null) {
                StartCoroutine(DamageEnemyAfterDelay(new IdleNumber(heroData.weapon.gemstone.DamagePercent()), target, heroData.weapon.gemstone.DamageType(), 0.55f / PrimaryData.SpeedMultiplier, PrimaryData.Rand.NextDouble() < heroData.CriticalHitChance()));
            }
            return true;
        }
        SoundEffectScript.PlayDodge();
        if (!PrimaryData.dataMode) {
            string trigger = "Attack";
            if (heroData.weapon != null) {
                trigger = heroData.weapon.AttackTrigger();
            }
            gameObject.transform.GetComponent<Animator>().SetTrigger(trigger);
        }
        if (!target.HasStatusEffect(StatusEffect.STUN)) {
            TextScript.ShowExclamText("Dodged!", Color.white, target.transform, null, target);
        } else {
            TextScript.ShowExclamText("Miss!", Color.white, target.transform, null, target);
        }
        Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
        Battle.delayToNextAction = 0.66f / PrimaryData.SpeedMultiplier;
        return false;
    }
    /// <summary>
    /// Plays the EndTurn animation only when it is this hero's turn and the battle is waiting for
    /// the player. The buttons are hidden whenever the turn index is in range. Any exception is
    /// logged and not rethrown, so callers such as ClickDefend still set their state afterwards.
    /// </summary>
    public void EndTurn() {
        try {
            if (Battle.turnOrder.Count > Battle.currentTurnIndex) {
                if (Battle.turnOrder[Battle.currentTurnIndex].h == this && Battle.WaitingForPlayerAction()) {
                    gameObject.transform.GetComponent<Animator>().SetTrigger("EndTurn");
                }
                HideButtons();
            }
        } catch (Exception e) {
            Debug.Log("Exception ending turn: " + e);
        }
    }
    /// <summary>
    /// Waits, then deals damage unless the enemy has been destroyed, which Unity's null comparison
    /// reports. The amount varies randomly between 0.8 and 1.2 times, has a minimum of 1, doubles
    /// on a critical hit, and rises by half against MARKED targets. Example: 100 at ×1.0, critical
    /// and marked, deals 300.
    /// </summary>
    IEnumerator DamageEnemyAfterDelay(IdleNumber amount, EnemyScript enemy, ElementalTrait e, float time, bool crit) {
        yield return new WaitForSeconds(time);
        if (enemy != null) {
            SoundEffectScript.PlayEnemyHit();
            IdleNumber magnitude = new IdleNumber(amount.toDouble() * (0.8 + PrimaryData.Rand.NextDouble() * 0.4));
            if (!magnitude.IsGreaterThanOrEqualTo(1f)) {
                magnitude = new IdleNumber(1f);
            }
            if (crit) {
                magnitude.MultiplyBy(2f);
                TextScript.ShowExclamText("CRITICAL HIT!", Color.yellow, enemy.transform, null, enemy);
            }
            if (enemy.HasStatusEffect(StatusEffect.MARKED)) {
                magnitude.MultiplyBy(1.5f);
            }
            enemy.DamageEnemy(magnitude, e, this);
            Color c = Color.red;
            // Weapons of equipment family 5 show the hit flash in cyan. Unarmed wolf, bear and
            // lion classes, and class type 5, use animation 2, while other unarmed heroes use 1.
            if (heroData.weapon != null && heroData.weapon.equipmentFamily == 5) {
                c = Color.cyan;
            }
            if (heroData.weapon != null) {
                GraphicFunctions.ShowDamageAnimation(enemy.transform, c, heroData.weapon.animationType, new Vector2(110f, 110f));
            } else {
                if (heroData.characterClass == "Wolf" || heroData.characterClass == "Arctic Wolf" || heroData.characterClass == "Bear" || heroData.characterClass == "Lion" || HeroData.ClassType(heroData.classNum) == 5) {
                    GraphicFunctions.ShowDamageAnimation(enemy.transform, Color.red, 2, new Vector2(110f, 110f));
                } else {
                    GraphicFunctions.ShowDamageAnimation(enemy.transform, Color.red, 1, new Vector2(110f, 110f));
                }
            }
        }
        // The state is left alone if it has become 7. Since several of these coroutines can run
        // for one swing, the last to finish sets the final delay.
        if (Battle.CurrentState != 7) {
            Battle.CurrentState = Battle.WAITINGFORNEXTTURN;
        }
        Battle.delayToNextAction = time;
    }
    /// <summary>
    /// Must be called before any other member, since nearly all of them read heroData. It links
    /// heroData and this component both ways, draws the sprite, binds both skills to this hero and
    /// starts with the buttons hidden.
    /// </summary>
    public void init(HeroData hdata) {
        heroData = hdata;
        hdata.heroScript = this;
        SetSprite(heroData.spriteSheetName);
        if (heroData.Skill != null) {
            heroData.Skill.setHeroObject(this);
        }
        if (heroData.GemSkill != null) {
            heroData.GemSkill.setHeroObject(this);
        }
        HideButtons();
    }
    private void Update() {
        // this == null uses Unity's equality for destroyed objects. Nothing runs before init has
        // set heroData or after the hero has died.
        if (!(this == null || heroData == null || hasDied)) {
            if (!Battle.fightIsOver && Battle.CurrentState != 8) {
                secondsSinceStatusImageUpdate += Time.deltaTime;
                if (secondsSinceStatusImageUpdate >= 1) {
                    secondsSinceStatusImageUpdate -= 1;
                    SetStatusSymbol();
                }
            }
            secondsSinceExclamText += Time.deltaTime;
            // -1 marks the text as already cleared. The timer then counts up from -1, so a later
            // ShowExclamText must reset it for another clear to happen.
            if (secondsSinceExclamText >= 0f && secondsSinceExclamText > 2f) {
                ExclamText.text = string.Empty;
                secondsSinceExclamText = -1f;
            }
        }
    }
    /// <summary>
    /// Caches the child objects that ShowExclamText, Update and the exclamation helpers use, so it
    /// has to run before they are used.
    /// </summary>
    void Start() {
        ExclamText = transform.Find("ExclamText").transform.GetComponent<Text>();
        ExclamTextAnimator = transform.Find("ExclamText").transform.GetComponent<Animator>();
        StatusImageTransform = transform.Find("StatusImage").transform;
    }
}
