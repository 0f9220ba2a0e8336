/*
 * A tappable wizard that draws one of four reward kinds when it spawns, grants that reward on its
 * first tap, and otherwise plays an exit animation and removes itself after 5.5 seconds. The
 * static taken array is shared by every instance, so draws cycle through all four kinds without
 * repeats across spawns before starting over. Each spawn also resets SecondsSinceDW to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DWPrefabScript : MonoBehaviour
{
    public static float SecondsSinceDW = 0;
    private bool tapped = false;
    private bool exiting = false;
    private float seconds = 0f;
    private int rewardType = 0;
    /// <summary>
    /// Indexed by reward type minus one.
    /// </summary>
    static bool[] taken = new bool[4];
    /* 1 - GP, 2 - TM, 3 - FREE GEM, 4 - AD GEM */

    private const int GP = 1, TM = 2, FREE_GEM = 3, AD_GEMS = 4;

    public void Tap()
    {
        // Setting tapped also stops Update from starting the timeout exit.
        if (this.tapped) return;

        this.tapped = true;
        Stats.WizardTaps++;
        AccoladesScript.AchievementCheck(50); //Wizard Trick-or-Treat Acc.
        switch (rewardType)
        {
            case GP: //gold
                // Gold is DWGold scaled by the gold statue multiplier, plus one sixteenth of the
                // current run's gold.
                IdleNumber temp1 = new IdleNumber((PrimaryData.DWGold * TempleTimeScript.StatueGoldMultiplier(PrimaryData.StatueLevelGold)) + PrimaryData._currentRunGold.toDouble() / 16.0f);
                PrimaryData.AddBattleGold(temp1);
                TextScript.ShowTempLabelOnBottom("Dimensional Wizard found " + temp1.StringVersionC() + " GP!", 2.5f);
                break;
            case TM: //tm
                double tmAmt1 = 3 + (PrimaryData.timesDimensionWarped * 3 * TempleTimeScript.TMMultiplier(PrimaryData.StatueLevelGPM)) + PrimaryData._currentRunTimeMana.toDouble() / 16.0f;
                // Later levels scale the amount, e.g. 10 Time Mana on the volcano becomes 16.6.
                if (Level.level == Level.GRAVEYARD) tmAmt1 *= 1.2;
                else if (Level.level == Level.FACTORY) tmAmt1 *= 1.33;
                else if (Level.level == Level.MUSHROOM) tmAmt1 *= 1.5;
                else if (Level.level == Level.VOLCANO) tmAmt1 *= 1.66;
                IdleNumber temp2 = new IdleNumber(tmAmt1);
                PrimaryData._currentRunTimeMana.AddNumber(temp2);
                PrimaryData.SetResourceText();
                TextScript.ShowTempLabelOnBottom("Dimensional Wizard grants " + temp2.StringVersionC() + " Time Mana!", 2.5f);
                break;
            case FREE_GEM: //free gem
                PrimaryData.AddBattleGems(new IdleNumber(1));
                TextScript.ShowTempLabelOnBottom("Dimensional Wizard gifts 1 free Gem!", 2.5f);
                break;
            case AD_GEMS: //ad gem
                AdConfirmScript.AddPrefab("DWGems", PrimaryData.instance.transform);
                break;
        }
        transform.GetComponent<Animator>().SetTrigger("Click");
        Destroy(this.gameObject, 1.95f);
    }

    // Use this for initialization
    void Start()
    {
        // Once all four kinds are marked, clear them so the next draw can succeed.
        if (taken[0] && taken[1] && taken[2] && taken[3])
        {
            for (int i = 0; i < 4; i++) taken[i] = false;
        }
        bool decided = false;
        // Redraw until an unmarked kind comes up; the reset above guarantees at least one is free.
        while (!decided)
        {
            rewardType = PrimaryData.Rand.Next(4) + 1;
            if (taken[rewardType - 1]) continue;
            taken[rewardType - 1] = true;
            decided = true;
        }
        // These substitutions happen after marking, so the kind originally drawn stays marked even
        // if another reward is given.
        if (rewardType == AD_GEMS && !AdScript.AdReady()) rewardType = FREE_GEM;
        if (PrimaryData.timesRebirthed < 1 && rewardType == TM) rewardType = GP;
        SecondsSinceDW = 0;
    }

    // Update is called once per frame
    void Update()
    {
        seconds += Time.deltaTime;
        if (!exiting && !tapped && seconds >= 5.5f)
        {
            exiting = true;
            transform.GetComponent<Animator>().SetTrigger("Exit");
            Destroy(this.gameObject, 0.95f);
        }
    }
}
