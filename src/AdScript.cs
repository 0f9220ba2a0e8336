using UnityEngine;
using TapjoyUnity;

/// <summary>
/// Popup behaviour that shows a rewarded video and then grants the reward named by sourceName to
/// sourceObject.
/// </summary>
public class AdScript : MonoBehaviour
{
    private const float SECONDS_BETWEEN_ADS = 60f;
    /// <summary>
    /// Static, so one cooldown is shared by every AdScript. It starts at 0, so an ad is available
    /// before the first one is shown.
    /// </summary>
    private static float secondsToNextAd;

    public string sourceName;
    public GameObject sourceObject;
    private TJPlacement placement;

    public static bool AdReady()
    {
        return secondsToNextAd <= 0;
    }

    /// <summary>
    /// Counts down only while positive, so the value can finish slightly below zero. AdReady treats
    /// anything at or below zero as ready.
    /// </summary>
    public static void UpdateAdTimer(float dt)
    {
        if (secondsToNextAd > 0)
            secondsToNextAd -= dt;
    }

    // watch-ad button of a popup whose sourceName and sourceObject were set by its opener
    public void ClickWatchAd()
    {
        ShowAd(sourceName, sourceObject);
        // The popup is destroyed right away. The reward arrives later through the static Tapjoy
        // events that ShowAd subscribed to this instance.
        Destroy(gameObject);
    }

    public void ShowAd(string sourceName, GameObject sourceObject)
    {
        if (!AdReady())
        {
            TextScript.ShowTempLabel("Sorry, but no ad is available!", 1.25f);
            return;
        }

        this.sourceName = sourceName;
        this.sourceObject = sourceObject;

        // Buyers of the ad remover are rewarded at once, but the 60 s cooldown still applies.
        if (Settings.AdRemoverPurchased)
        {
            secondsToNextAd = SECONDS_BETWEEN_ADS;
            GiveReward();
            return;
        }

        if (!Tapjoy.IsConnected)
        {
            TextScript.ShowTempLabel("Sorry, but no ad is available!", 1.25f);
            return;
        }

        // The cooldown starts when content is requested, not when the video completes. A request
        // that never shows content still uses up the 60 s.
        secondsToNextAd = SECONDS_BETWEEN_ADS;
        placement = TJPlacement.CreatePlacement("RewardedVideo");
        // Removing before adding keeps a repeated ShowAd from subscribing twice. Removing a
        // delegate that is not subscribed does nothing.
        TJPlacement.OnContentReady -= HandleContentReady;
        TJPlacement.OnContentReady += HandleContentReady;
        TJPlacement.OnVideoComplete -= HandleVideoComplete;
        TJPlacement.OnVideoComplete += HandleVideoComplete;
        placement.RequestContent();
    }

    /// <summary>
    /// OnContentReady is static and fires for every placement, so results from other requests are
    /// ignored.
    /// </summary>
    void HandleContentReady(TJPlacement tjp)
    {
        if (tjp != placement)
            return;

        // Unsubscribes on the first ready event so this placement's content is shown only once.
        TJPlacement.OnContentReady -= HandleContentReady;
        tjp.ShowContent();
    }

    void HandleVideoComplete(TJPlacement tjp)
    {
        if (tjp != placement)
            return;

        TJPlacement.OnVideoComplete -= HandleVideoComplete;
        // Clearing placement makes any later completion event fail the check above, so the reward
        // is granted once.
        placement = null;
        GiveReward();
    }

    void GiveReward()
    {
        // Unity's overloaded == also reports a destroyed object as null. A source that closed
        // before the video finished gets nothing.
        if (sourceObject == null)
            return;

        // A sourceName matching no case grants nothing, even though the cooldown has already been
        // spent.
        switch (sourceName)
        {
            case "BattleBoost":
                sourceObject.GetComponent<PrimaryData>().StartBoost();
                break;
            case "IdleBonus":
                sourceObject.GetComponent<TextScript>().AddIdleBonus();
                break;
            case "DWGems":
                PrimaryData.AddBattleGems(new IdleNumber(5));
                TextScript.ShowTempLabelOnBottom("Dimensional Wizard gifts 5 free Gems!", 2.5f);
                break;
            case "Timeline":
                sourceObject.GetComponent<StoryScript>().SetNewRandomTimeline();
                break;
            case "WeaponShop":
            case "ArmorShop":
            case "PotionShop":
            case "AccessoryShop":
                RestockShop(sourceObject.GetComponent<ShopScript>());
                break;
            case "TavernHeroes":
            case "TavernVisitingHeroes":
            case "ForestVisitingHeroes":
            case "FactoryVisitingHeroes":
            case "GraveyardVisitingHeroes":
            case "NestVisitingHeroes":
            case "MagicVisitingHeroes":
                NewVisitors(sourceObject.GetComponent<RecruitmentBuildingScript>());
                break;
            case "BattleGold":
                TextScript.ShowTempLabel("+100% GP Rewarded!", 3);
                // Pays the run gold again, then doubles the run total to match. For example, run
                // gold 300 adds 300 to _gold, and the run shows 600.
                PrimaryData._gold.AddNumber(new IdleNumber(PrimaryData._currentRunGold.toDouble()));
                Stats.totalGPEarned += PrimaryData._currentRunGold.toDouble();
                AccoladesScript.AchievementCheck((int)Enums.GoldChecks.Gold);
                PrimaryData._currentRunGold.MultiplyBy(2f);
                sourceObject.GetComponent<CompleteRunScript>().SetGoldText();
                break;
        }
    }

    // as ShopScript.TryGem, without the gems
    void RestockShop(ShopScript shop)
    {
        TextScript.ShowTempLabel("Thank you!  New Inventory has arrived.", 2);
        switch (shop.Type)
        {
            case ShopScript.TYPE_WEAPON_SHOP:
                ShopScript.secondsToWeaponShopUpdate = 0;
                break;
            case ShopScript.TYPE_ARMOR_SHOP:
                ShopScript.secondsToArmorShopUpdate = 0;
                break;
            case ShopScript.TYPE_POTION_SHOP:
                ShopScript.secondsToPotionShopUpdate = 0;
                break;
            case ShopScript.TYPE_ACCESSORY_SHOP:
                ShopScript.secondsToAccessoryShopUpdate = 0;
                break;
        }
        shop.init(shop.Type);
        new SaveData().Save();
    }

    // as RecruitmentBuildingScript.TryGem, without the gems
    void NewVisitors(RecruitmentBuildingScript building)
    {
        TextScript.ShowTempLabel("Thank you!  New Heroes have arrived.", 2);
        // The order matters: new heroes are generated for the building type before the building
        // refreshes its hero and bed display.
        RecruitmentBuildingScript.SetNewHeroes(building.recruitType);
        building.SetOldHeroes();
        building.SetBeds();
        new SaveData().Save();
    }
}
