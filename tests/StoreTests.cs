/*
 * Drives the in-game store through scripted clicks and checks the player state those clicks leave
 * behind. Real-money products go through UnpaidStore, which refuses a purchase unless a test calls
 * ApproveNextPurchase first. Gem-priced items are paid from PrimaryData._gems. The store is
 * reopened between purchases so each one starts from a freshly opened store panel.
 */
using UnityEngine.Purchasing.Extension;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Prefix that addresses the opened store panel; a button name is appended to it, as in Store +
    /// "Gem75Click".
    /// </summary>
    const string Store = "send Canvas/IAPStorePrefab(Clone) ";

    // the tabs; real-money products go to billing, which answers unpaid; the offerwall shows and its balance adds nothing
    [Fact]
    public void TheStoreRefusesUnpaidPurchasesAndShowsTheOfferwall()
    {
        Game.Run(() =>
        {
            // Visits every tab, then tries a gem pack and the permanent boost; without approval
            // neither may change gems or set PermBoostPurchased.
            Game.Do("send Canvas ClickPlay", "send Canvas ClickIAPStore", Store + "ClickGemShop", Store + "ClickTimeShop", Store + "ClickJewelShop",
                Store + "Gem75Click", "wait 1.1", "send Canvas ClickIAPStore", Store + "Boost50Click", "wait 1.1");
            Assert.Equal(0, PrimaryData._gems.toDouble());
            Assert.False(Settings.PermBoostPurchased);

            // Gems still at 0 after the Tapjoy click show that opening the offerwall credits
            // nothing.
            string offers = Game.Do("send Canvas ClickIAPStore", Store + "ClickTJ", "wait 1");
            Assert.Contains("[Tapjoy: Offerwall]", offers);
            Assert.Equal(0, PrimaryData._gems.toDouble());
        });
    }

    // only the test's own approval lets one purchase through; ProcessPurchase grants the 100 gems and saves them
    [Fact]
    public void AnApprovedPurchaseGrantsWhatItSaysOnce()
    {
        // The second action is a later start that reads only what the first saved, so 100 gems
        // there proves the grant was written to the save.
        Game.Run(new System.Action[] {
            () =>
            {
                Game.Do("send Canvas ClickPlay", "send Canvas ClickIAPStore");
                UnpaidStore.ApproveNextPurchase();
                // The first Gem75Click uses the approval; the second is refused, so gems end at
                // 100 rather than 200.
                Game.Do(Store + "Gem75Click", "wait 1.1", "send Canvas ClickIAPStore", Store + "Gem75Click");
                Assert.Equal(100, PrimaryData._gems.toDouble());
            },
            () =>
            {
                Game.Do("send Canvas ClickPlay");
                Assert.Equal(100, PrimaryData._gems.toDouble());
            } });
    }

    // gem-priced buys: refused without the gems, granted with them
    [Fact]
    public void GemPricedBuys()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay", "send Canvas ClickIAPStore");
            // Pending Time Mana, so the paid insta-claim can be seen moving 40 into _timeMana.
            PrimaryData._timeManaWaiting = new IdleNumber(40);
            string refused = Game.Do(Store + "ClickAutoNext", Store + "Inventory25Click", Store + "MegaBoostClick", Store + "InstaClaimScript", "show");
            Assert.Contains("Not enough gems!", refused);
            Assert.False(Settings.AutoNextArea);
            Assert.Equal(15, InventoryScript.maxInventorySize);
            Assert.Equal(0, IAPScript.MegaBoostJewelCount());
            Assert.Equal(0, PrimaryData._timeMana.toDouble());

            // 750 gems, exactly the five prices together, so gems end at 0 only if each price is
            // charged once.
            PrimaryData._gems = new IdleNumber(500 + 50 + 150 + 25 + 25);
            Game.Do(Store + "ClickAutoNext", Store + "Inventory25Click", "wait 1", "send Canvas ClickIAPStore", Store + "Inventory50Click", "wait 1",
                "send Canvas ClickIAPStore", Store + "MegaBoostClick", "wait 1.1", "send Canvas ClickIAPStore", Store + "InstaClaimScript");
            Assert.True(Settings.AutoNextArea);
            Assert.Equal(50, InventoryScript.maxInventorySize);
            Assert.Equal(5, IAPScript.MegaBoostJewelCount());
            Assert.Equal(40, PrimaryData._timeMana.toDouble());
            Assert.Equal(0, PrimaryData._gems.toDouble());
        });
    }
}
