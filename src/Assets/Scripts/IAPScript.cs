/*
 * Runs an in-game shop screen with four tabs, gem-priced unlocks, real-money purchases through
 * Unity IAP, and a Tapjoy offer wall. Each tab handler activates one of four panels under Frame
 * and swaps the tab button sprites. Gem-priced buttons check and deduct PrimaryData._gems, change
 * game state and save at once. Real-money buttons go through BuyProductID, and the store later
 * calls ProcessPurchase, which grants rewards by product ID, saves, and reports revenue to
 * AppsFlyer. The store controller and extension provider are static fields filled by
 * OnInitialized, so they are shared by every instance and outlive a destroyed shop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


/// <summary>
/// Implements IStoreListener so Unity IAP calls OnInitialized, OnInitializeFailed, ProcessPurchase
/// and OnPurchaseFailed on whichever instance passed itself to UnityPurchasing.Initialize.
/// </summary>
public class IAPScript : MonoBehaviour, IStoreListener {

	// Unity IAP objects 
	private static IStoreController m_StoreController;
	/// <summary>
	/// Static, so once OnInitialized sets it, later shop instances see it too; IsInitialized
	/// requires both this and the controller to be non-null.
	/// </summary>
	private static IExtensionProvider m_StoreExtensionProvider; 
	/// <summary>
	/// Starts at 1. ClickLeft hides the left arrow at or below 1, and ClickRight hides the right
	/// arrow at or above 3.
	/// </summary>
	private int currentIndex = 1;

    //Product Titles
    private const string GEMS100 = "gems100";
    /// <summary>
    /// Each product ID constant is registered in InitializePurchasing and matched in
    /// ProcessPurchase with ordinal, case-sensitive comparison, so all three uses must agree
    /// exactly.
    /// </summary>
    private const string GEMS250 = "gems250";
    private const string GEMS600 = "gems600";
	private const string BOOST50 = "boost50";
	private const string ADREMOVER = "adremover";
	private const string GOLD50 = "gold50";
	private const string WHEELUPGRADE = "wheelupgrade";
	private const string BUNDLE = "bundle";
	
	//STORE INTERFACE
	 public void ClickTimeShop() {
		// Each tab handler turns exactly one of the four panels on and the other three off, then
		// gives one tab button the light sprite and the rest the dark one; here the time shop
		// panel pairs with BoostStoreButton. Every path must name an existing child, because Find
		// returns null and the following member access would then throw.
		transform.Find("Frame/TimeShopPanel").gameObject.SetActive(true);
		transform.Find("Frame/GemStorePanel").gameObject.SetActive(false);
		transform.Find("Frame/TJPanel").gameObject.SetActive(false);
		transform.Find("Frame/JewelPanel").gameObject.SetActive(false);
		// Resources.Load looks the sprite up by path under a Resources folder on every click.
		transform.Find("Frame/GemStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/BoostStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Light Green Button 6x6");
		transform.Find("Frame/TJButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/JewelStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
    }
	
	
    /// <summary>
    /// Subscribed to TJPlacement.OnContentReady by TapjoyConnected. It shows the placement only
    /// when its content reports ready; otherwise it just logs.
    /// </summary>
    public void ShowContent(TJPlacement tjp)
    {
        if (tjp.IsContentReady())
        {
			tjp.ShowContent();
			Debug.Log("got here");
		}
		else {
			Debug.Log("just here, oh no");
		}
    } 
	 void OnEnable()
		{
		}
		void OnDisable()
        {
        }
    
	/// <summary>
	/// Reached in two ways: ClickTJ calls it directly when Tapjoy is already connected, or
	/// Tapjoy.OnConnectSuccess calls it after Connect. The placement content is requested here and
	/// arrives later through OnContentReady.
	/// </summary>
	public void TapjoyConnected()
    {
        Debug.Log("Connected.");

        TJPlacement newPlacement = TJPlacement.CreatePlacement("Offerwall");

        if (newPlacement != null)
        {
            newPlacement.RequestContent();
        }

        // Removing before adding keeps ShowContent subscribed once, even though this method runs
        // on every Tapjoy tab click, so ready content is not shown twice.
        TJPlacement.OnContentReady -= ShowContent;
        TJPlacement.OnContentReady += ShowContent;
    }
	
	/// <summary>
	/// Shows a temporary label, starts the offer request (connecting first if needed), and switches
	/// to the Tapjoy panel.
	/// </summary>
	public void ClickTJ() {
		TextScript.ShowTempLabel("Attemping to retrieve your offers...", 3f);
		
		if(Tapjoy.IsConnected){
			TapjoyConnected();
		} else {
			Debug.Log("TJ wasn't connected.");
			Tapjoy.Connect("YOUR_TAPJOY_SDK_KEY");
			// The same remove-then-add pattern means repeated clicks while disconnected still
			// register TapjoyConnected only once.
			Tapjoy.OnConnectSuccess -= TapjoyConnected;
			Tapjoy.OnConnectSuccess += TapjoyConnected;
			
		}
		
			// The panel switch runs whether or not Tapjoy is connected, so the tab opens at once
			// while the offers are still being requested.
			transform.Find("Frame/TimeShopPanel").gameObject.SetActive(false);
		transform.Find("Frame/GemStorePanel").gameObject.SetActive(false);
		transform.Find("Frame/TJPanel").gameObject.SetActive(true);
		transform.Find("Frame/JewelPanel").gameObject.SetActive(false);
		transform.Find("Frame/GemStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/BoostStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/TJButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Light Green Button 6x6");
		transform.Find("Frame/JewelStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
	}
	
    /// <summary>
    /// Subscribed to TJPlacement.OnRewardRequest in InitTJ.
    /// </summary>
    public void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
    {
       
    }
	
	/// <summary>
	/// Called once from Start for each shop instance.
	/// </summary>
	void InitTJ() {
		
		TJPlacement.OnRewardRequest += HandleOnRewardRequest;
	}
	
    public void HandlePlacementRequestSuccess(TJPlacement placement)
    {
    }

    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
    }

    public void HandlePlacementContentReady(TJPlacement placement)
    {
	}

    public void HandlePlacementContentShow(TJPlacement placement)
    {
    }

    public void HandlePlacementContentDismiss(TJPlacement placement)
    {
    }
	
	
	
	 public void ClickJewelShop() {
		// This panel's jewel count is written only by setJewelCount in Start. The number shown
		// therefore reflects the inventory at the moment the shop opened.
		transform.Find("Frame/TimeShopPanel").gameObject.SetActive(false);
		transform.Find("Frame/GemStorePanel").gameObject.SetActive(false);
		transform.Find("Frame/TJPanel").gameObject.SetActive(false);
		transform.Find("Frame/JewelPanel").gameObject.SetActive(true);
		transform.Find("Frame/BoostStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/GemStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/TJButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/JewelStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Light Green Button 6x6");
	
    }
	
	
	public void ClickGemShop () {
		// The auto-proceed button on this panel is greyed out by SetPanel once it is owned.
		transform.Find("Frame/TimeShopPanel").gameObject.SetActive(false);
		transform.Find("Frame/GemStorePanel").gameObject.SetActive(true);
		transform.Find("Frame/TJPanel").gameObject.SetActive(false);
		transform.Find("Frame/JewelPanel").gameObject.SetActive(false);
		transform.Find("Frame/BoostStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/GemStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Light Green Button 6x6");
		transform.Find("Frame/TJButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
		transform.Find("Frame/JewelStoreButton").GetComponent<Image>().sprite =  Resources.Load<Sprite>("UI/Dark Green Button 6x6");
	}
	/// <summary>
	/// One-time unlock paid in gems. If it is already owned, the method returns silently. Below 500
	/// gems it shows a message and stops. Otherwise it deducts 500, sets the flag, saves, and
	/// refreshes both the button and the resource display.
	/// </summary>
	public void ClickAutoNext () {
		
		// SetPanel only recolours this button and does not disable it, so this early return is
		// what stops a second charge.
		if(Settings.AutoNextArea ){return;}
		
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(500)) {
			TextScript.ShowTempLabel("Not enough gems!", 2);
			return;
		}
		
		PrimaryData._gems.SubtractNumber(500);
		Settings.AutoNextArea = true;
		// Saves straight after both the deduction and the flag change, so the two are persisted
		// together.
		new SaveData().Save();
		SetPanel();
		TownScript.SetResourceTextGlobal();
		
		
		TextScript.ShowText("Auto-Proceed Unlocked!", "You'll now auto-proceed from one zone to the next, after a successful completion!\n\nTip:  Make sure that Auto-Battle is On, and Pause at Boss is Off in settings in order to use this to its fullest!");
	}
	
	/// <summary>
	/// Only greys the auto-proceed button and labels it OWNED. No branch restores the normal look,
	/// and it does not read currentIndex, so ClickLeft and ClickRight calling it just reapplies
	/// this state.
	/// </summary>
	void SetPanel() {
		if(Settings.AutoNextArea) {
			transform.Find("Frame/GemStorePanel/Scroll View/Grid/AutoProceedPanel/Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			transform.Find("Frame/GemStorePanel/Scroll View/Grid/AutoProceedPanel/Button/Text").transform.GetComponent<Text>().text = "OWNED";
		}
	}
	
	
	/// <summary>
	/// Shows both arrows first, then hides one at the edge. For example, from index 2 this gives 1
	/// and hides LeftButton.
	/// </summary>
	public void ClickLeft () {
		currentIndex--;
		
		transform.Find("RightButton").gameObject.SetActive(true);
		transform.Find("LeftButton").gameObject.SetActive(true);
		
		if(currentIndex <= 1) {
			transform.Find("LeftButton").gameObject.SetActive(false);
			transform.Find("RightButton").gameObject.SetActive(true);
		}
		SetPanel();
	}
	
	/// <summary>
	/// For example, from index 2 this gives 3 and hides RightButton while leaving LeftButton
	/// visible.
	/// </summary>
	public void ClickRight () {
		currentIndex++;
		
		transform.Find("RightButton").gameObject.SetActive(true);
		transform.Find("LeftButton").gameObject.SetActive(true);
		
		
		if(currentIndex >= 3) {
			transform.Find("RightButton").gameObject.SetActive(false);
			transform.Find("LeftButton").gameObject.SetActive(true);
		}
		SetPanel();
	}
	
	public void PrefabHelpClick () {
		TextScript.ShowText("Time Store", "Purchase gems instantly.  Gems are used for speeding along Construction and acquiring rare and powerful Heroes.");
	}
	
		/// <summary>
		/// Costs 25 gems. The gem check runs first, so a player with fewer than 25 gems gets the
		/// gem message even when nothing is waiting. With enough gems and at least 1 waiting, the
		/// waiting amount moves into _timeMana, the waiting value is reset to zero, and then the
		/// gems are taken.
		/// </summary>
		public void InstaClaimScript() {
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(25)) {
			TextScript.ShowTempLabel("Not enough gems available!", 1.5f);
			return;
		}
	
		if(PrimaryData._timeManaWaiting.IsGreaterThanOrEqualTo(1)) {
			// The message is built before the reset below, so it shows the amount being claimed
			// rather than zero.
			TextScript.ShowText("THANK YOU!", "You have just instantly claimed " + PrimaryData._timeManaWaiting.StringVersionC() + " Time Mana!");
			PrimaryData._timeMana.AddNumber(PrimaryData._timeManaWaiting);
			PrimaryData._timeManaWaiting = new IdleNumber(0);
			PrimaryData._gems.SubtractNumber(25);
			TownScript.SetResourceTextGlobal();
			new SaveData().Save();
			// Requires a CloseButtonScript on this same GameObject; GetComponent returns null
			// otherwise.
			transform.GetComponent<CloseButtonScript>().ClickClose();
		} else {
			TextScript.ShowTempLabel("You have no Time Mana reserved!", 1.25f);	
		}
	}
	
	/// <summary>
	/// Does nothing once capacity is already 25 or more, so it never shrinks a larger inventory,
	/// for example after the 50 upgrade.
	/// </summary>
	public void Inventory25Click () {
		if(InventoryScript.maxInventorySize >= 25) {return;}
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(50)) {
			TextScript.ShowTempLabel("Not enough gems available!", 1.25f);
			return;
		}
		PrimaryData._gems.SubtractNumber(new IdleNumber(50));
		InventoryScript.maxInventorySize = 25;
		BuilderScript.setTownMap();
		TextScript.ShowText("THANK YOU!", "Your maximum inventory size has increased to 25!");
		TownScript.SetResourceTextGlobal();
		new SaveData().Save();
		// Reset before CloseClick destroys this object.
		TownScript.objectClicked = false;
		// Unlike the other handlers, this one destroys the whole object through CloseClick instead
		// of calling CloseButtonScript.ClickClose.
		CloseClick();
	}
	
	/// <summary>
	/// The owned check only guards the button. GoldBoostPurchased is set in ProcessPurchase after
	/// the store confirms, not here.
	/// </summary>
	public void GoldBoostClick() {
		if(Settings.GoldBoostPurchased) {
			TextScript.ShowTempLabel("Your already own that!", 2f);
			return;
		}
		BuyProductID(GOLD50);
		// ClickClose runs right after the purchase is requested, before its result is known; the
		// thank-you text comes later from ProcessPurchase.
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	/// <summary>
	/// 25 gems buy 5 jewels. MegaBoostJewelCount and SpendMegaBoostJewels find these items by the
	/// exact name "Mega-Boost Jewel", so that string must match everywhere.
	/// </summary>
	public void MegaBoostClick () {
		
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(25)) {
			TextScript.ShowTempLabel("Not enough gems available!", 1.5f);
			return;
		}

		
		PrimaryData._gems.SubtractNumber(25);
		TownScript.SetResourceTextGlobal();
		
		TextScript.ShowText("THANK YOU!", "5 Mega-Boost Jewels obtained!");
		
		for(int i = 0; i < 5; i++) {
			InventoryScript.inventory.Add(new Item("Mega-Boost Jewel", "", "", Color.white, 600, 0, 1));
		}
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	/// <summary>
	/// A WheelLevel above 1 counts as owned, which matches the increment applied by ProcessPurchase
	/// for both the wheel and the bundle.
	/// </summary>
	public void WheelClick() {
		if (PrimaryData.WheelLevel > 1) {
			TextScript.ShowTempLabel("Your Wheel is already upgraded!", 2f);
			return;
		}
		BuyProductID(WHEELUPGRADE);
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	/// <summary>
	/// Same flow as Inventory25Click at 150 gems. It works from any size below 50, so the 25 tier
	/// can be skipped.
	/// </summary>
	public void Inventory50Click () {
		if(InventoryScript.maxInventorySize >= 50) {return;}
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(150)) {
			TextScript.ShowTempLabel("Not enough gems available!", 1.25f);
			return;
		}
		PrimaryData._gems.SubtractNumber(new IdleNumber(150));
		InventoryScript.maxInventorySize = 50;
		TextScript.ShowText("THANK YOU!", "Your maximum inventory size has increased to 50!");
		TownScript.SetResourceTextGlobal();
		
		BuilderScript.setTownMap();
		new SaveData().Save();
		TownScript.objectClicked = false;
		CloseClick();
	}
	
	/// <summary>
	/// Buys the GEMS100 product, which ProcessPurchase turns into 100 gems.
	/// </summary>
	public void Gem75Click() {
		
		BuyProductID(GEMS100);
		transform.GetComponent<CloseButtonScript>().ClickClose();
		
	}
	
	/// <summary>
	/// Buys the GEMS250 product, which ProcessPurchase turns into 250 gems.
	/// </summary>
	public void Gem450Click() {
		BuyProductID(GEMS250);
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	/// <summary>
	/// Buys the GEMS600 product, which ProcessPurchase turns into 600 gems.
	/// </summary>
	public void Gem1000Click() {
		
		BuyProductID(GEMS600);
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	/// <summary>
	/// PermBoostPurchased is set by ProcessPurchase for BOOST50 or BUNDLE, not by this click.
	/// </summary>
	public void Boost50Click () {
		if(Settings.PermBoostPurchased) {
			TextScript.ShowTempLabel("Your already own that!", 2f);
			return;
		}
		BuyProductID(BOOST50);
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	/// <summary>
	/// AdRemoverPurchased is set by ProcessPurchase for ADREMOVER or BUNDLE.
	/// </summary>
	public void ClickAdRemover() {
		if(Settings.AdRemoverPurchased) {
			TextScript.ShowTempLabel("Your already own that!", 2f);
			return;
		}
		
		BuyProductID(ADREMOVER);
		
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	/// <summary>
	/// Has no owned check of its own. Start disables the bundle button once all four boosts are
	/// owned.
	/// </summary>
	public void ClickBundle() {
		BuyProductID(BUNDLE);
		transform.GetComponent<CloseButtonScript>().ClickClose();
	}
	
	
	/// <summary>
	/// Destroys this shop object. The static store fields survive, so the next instance's Start
	/// skips InitializePurchasing.
	/// </summary>
	public void CloseClick() {
		Destroy(gameObject);
	}
	//---These are helper methods for jewels (also see Item.cs) -----
	
	public static int MegaBoostJewelCount() {
		// Counts jewels by exact name in both InventoryScript.inventory and
		// StorageScript.inventory. For example, 2 in the inventory and 3 in storage gives 5.
		return (from x in InventoryScript.inventory where x._name == "Mega-Boost Jewel" select x).ToList().Count
			+ (from x in StorageScript.inventory where x._name == "Mega-Boost Jewel" select x).ToList().Count;
	}
	
	/// <summary>
	/// Removes up to num jewels one at a time, emptying storage before the main inventory. For
	/// example, num 4 with 1 in storage and 5 in the inventory removes the stored one, then 3 from
	/// the inventory. If fewer jewels exist than requested, the extra iterations remove nothing and
	/// no error is raised.
	/// </summary>
	public static void SpendMegaBoostJewels(int num) {
		for(int i = 0; i < num; i++) {
			if((from x in StorageScript.inventory where x._name == "Mega-Boost Jewel" select x).ToList().Count > 0) {
				StorageScript.inventory.Remove((from x in StorageScript.inventory where x._name == "Mega-Boost Jewel" select x).First());
			} else if((from x in InventoryScript.inventory where x._name == "Mega-Boost Jewel" select x).ToList().Count > 0) {
				InventoryScript.inventory.Remove((from x in InventoryScript.inventory where x._name == "Mega-Boost Jewel" select x).First());
			}
		}
	}
	
	void setJewelCount() {
		// Called only from Start, so later jewel changes while the shop is open are not reflected
		// here.
		transform.Find("Frame/JewelPanel/Scroll View/Grid/JewelCount/Text").GetComponent<Text>().text = "Available Jewels: " + MegaBoostJewelCount();
	}
    // Start is called before the first frame update
    void Start()
    {
	// Start runs in this order: subscribe the Tapjoy reward handler, fill the jewel count, set up
	// IAP if no controller exists yet, then mark owned items.
	InitTJ();
	setJewelCount();
	
	// UnityPurchasing.Initialize completes asynchronously. A shop opened before OnInitialized has
	// stored the controller will still see null here and call InitializePurchasing.
	if(m_StoreController == null)
        {
            InitializePurchasing();
        }
        
	// The bundle counts as owned only when all four flags hold. Disabling the Button component
	// stops clicks; the grey colour and the label only change the look.
	if(Settings.PermBoostPurchased && Settings.GoldBoostPurchased && PrimaryData.WheelLevel > 1 && Settings.AdRemoverPurchased) {
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/BundlePanel").transform.Find("Button").transform.Find("Text").transform.GetComponent<Text>().text = "Owned!";
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/BundlePanel").transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/BundlePanel").transform.Find("Button").transform.GetComponent<Button>().enabled = false;
        }
		
		// Each single boost is marked owned independently, with the same label and grey colour as
		// the bundle.
		if(Settings.PermBoostPurchased) {
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/SpeedPanel").transform.Find("Button").transform.Find("Text").transform.GetComponent<Text>().text = "Owned!";
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/SpeedPanel").transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/SpeedPanel").transform.Find("Button").transform.GetComponent<Button>().enabled = false;	
			
		}
		if(Settings.GoldBoostPurchased) {
			transform.Find("Frame/TimeShopPanel/Scroll View/Grid/GoldPanel").transform.Find("Button").transform.Find("Text").transform.GetComponent<Text>().text = "Owned!";
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/GoldPanel").transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/GoldPanel").transform.Find("Button").transform.GetComponent<Button>().enabled = false;	
		}
		if (PrimaryData.WheelLevel > 1) {
			transform.Find("Frame/TimeShopPanel/Scroll View/Grid/WheelPanel").transform.Find("Button").transform.Find("Text").transform.GetComponent<Text>().text = "Owned!";
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/WheelPanel").transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/WheelPanel").transform.Find("Button").transform.GetComponent<Button>().enabled = false;	
		}
		if (Settings.AdRemoverPurchased) {
			transform.Find("Frame/TimeShopPanel/Scroll View/Grid/AdPanel").transform.Find("Button").transform.Find("Text").transform.GetComponent<Text>().text = "Owned!";
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/AdPanel").transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            transform.Find("Frame/TimeShopPanel/Scroll View/Grid/AdPanel").transform.Find("Button").transform.GetComponent<Button>().enabled = false;	
		}
		SetPanel();
		
    }

    //BEGIN IAP FUNCTIONS

    //Initializes the Unity purchasing utility
    public void InitializePurchasing()
    {
        //if the purchasing has already been initialized, return
        if (IsInitialized())
        {
            return;
        }
        // StandardPurchasingModule selects the store backend for the platform the game runs on.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        //Add products to the builder
		
		builder.AddProduct(GEMS100, ProductType.Consumable);
		builder.AddProduct(GEMS250, ProductType.Consumable);
		builder.AddProduct(GEMS600, ProductType.Consumable); 
		// Every product, including the one-time boosts, is registered as Consumable. Whether a
		// boost is owned is tracked by the game's own Settings flags and WheelLevel, which the
		// click handlers and Start read.
		builder.AddProduct(BOOST50, ProductType.Consumable);
		builder.AddProduct(GOLD50, ProductType.Consumable);
		builder.AddProduct(ADREMOVER, ProductType.Consumable);
        builder.AddProduct(WHEELUPGRADE, ProductType.Consumable);
        builder.AddProduct(BUNDLE, ProductType.Consumable);

        // The outcome arrives asynchronously in OnInitialized or OnInitializeFailed on this
        // component.
        UnityPurchasing.Initialize(this, builder);
        
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //Called by IAP event triggers to purchase an item
    public void BuyConsumable(string type)
    {
        // Accepts any product ID string. An ID not registered above is not found by WithID, so it
        // takes the unavailable-product branch of BuyProductID.
        BuyProductID(type);
    }
    //Called by IAP event triggers to purchase an item
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized successfully
        if (IsInitialized())
        {
            //Find the specified product
            Product product = m_StoreController.products.WithID(productId);
            //If the product has been found and it's available to purchase
            if (product != null && product.availableToPurchase)
            {
                // InitiatePurchase only starts the flow. The result comes back through
                // ProcessPurchase or OnPurchaseFailed.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                //Begin the buying process
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                //Let the player know it did not buy
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase [" + productId + "]");
                // Only this branch shows the player a message. When the store is not initialized,
                // the request just logs, and the caller still runs its close step.
                TextScript.ShowText("Product Unavailable", "The product you have requested is not currently available.  You have not been charged.  Please try again, soon!");
            }
        }
        //Otherwise ...
        else
        {
            //Let the player know that purchasing is not initialized
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    //Iap Callback Functions
    //Called when Unity IAP is ready to make purchases
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        //Set the Unity IAP variables
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    //Called when Unity IAP encounters an unrecoverable initialization error.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logs. The static fields stay null, so every later BuyProductID logs "not
        // initialized" until a new instance's Start calls InitializePurchasing again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    // Called to complete the process of purchasing.
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Test which product was purchased and obtain that IAP
        
        if (String.Equals(args.purchasedProduct.definition.id, GEMS100, StringComparison.Ordinal))
        {
            // Every branch grants its reward, refreshes the resource text, shows a thank-you
            // message, saves, and sends an af_revenue event to AppsFlyer with the product ID and a
            // fixed USD price string; only the order of the first few steps varies between
            // branches.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // For example, a player with 40 gems has 140 after this grant.
            PrimaryData._gems.AddNumber(100);
            
            TextScript.ShowText("THANK YOU!", "100 Gems obtained!\n\nThank you, and spend them wisely, Time Wizard!");
            TownScript.SetResourceTextGlobal();
			
            new SaveData().Save();
			
			// The revenue reported is a hard-coded string for each product, not a price read from
			// the store's product metadata.
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", GEMS100);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "4.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GEMS250, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PrimaryData._gems.AddNumber(250);
            
            TextScript.ShowText("THANK YOU!", "250 Gems obtained!\n\nThank you, and spend them wisely, Time Wizard!");
            TownScript.SetResourceTextGlobal();
            new SaveData().Save();
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", GEMS250);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "9.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GEMS600, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PrimaryData._gems.AddNumber(600);
            TextScript.ShowText("THANK YOU!", "600 Gems obtained!!\n\nThank you, and spend them wisely, Time Wizard!");
            TownScript.SetResourceTextGlobal();
            new SaveData().Save();
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", GEMS600);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "19.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, BOOST50, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // BOOST50, GOLD50, WHEELUPGRADE and ADREMOVER each also give 3 jewels and 20 gems on
            // top of their main effect.
            Settings.PermBoostPurchased = true;
			for(int i = 0; i < 3; i++) {
				InventoryScript.inventory.Add(new Item("Mega-Boost Jewel", "", "", Color.white, 600, 0, 1));
			}
			PrimaryData._gems.AddNumber(20);
			TownScript.SetResourceTextGlobal();
            TextScript.ShowText("THANK YOU!", "Perma-Boost obtained!\n\nYou may toggle the boost in Settings.  You've also gained 3 Mega-Boost Jewels and 20 Gems!  Onward, Time Wizard!");
            new SaveData().Save();
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", BOOST50);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "6.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
		
		else if (String.Equals(args.purchasedProduct.definition.id, GOLD50, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Settings.GoldBoostPurchased = true;
			for(int i = 0; i < 3; i++) {
				InventoryScript.inventory.Add(new Item("Mega-Boost Jewel", "", "", Color.white, 600, 0, 1));
			}
			PrimaryData._gems.AddNumber(20);
			TownScript.SetResourceTextGlobal();
            TextScript.ShowText("THANK YOU!", "Permanent 50% Gold-Boost obtained!  You've also gained 3 Mega-Boost Jewels and 20 Gems!\n\nGo, and claim your riches, Time Wizard!");
            new SaveData().Save();
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", GOLD50);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "6.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, WHEELUPGRADE, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Incremented rather than set to a fixed value, so each wheel or bundle purchase
            // raises the level by one; for example, 1 becomes 2, which WheelClick and Start then
            // treat as owned.
            PrimaryData.WheelLevel = PrimaryData.WheelLevel + 1;
			for(int i = 0; i < 3; i++) {
				InventoryScript.inventory.Add(new Item("Mega-Boost Jewel", "", "", Color.white, 600, 0, 1));
			}
			PrimaryData._gems.AddNumber(20);
			TownScript.SetResourceTextGlobal();
            TextScript.ShowText("THANK YOU!", "Your Boost Wheel has been upgraded!  You've also gained 3 Mega-Boost Jewels and 20 Gems!");
            new SaveData().Save();
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", WHEELUPGRADE);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "6.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
		else if (String.Equals(args.purchasedProduct.definition.id, ADREMOVER, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            for(int i = 0; i < 3; i++) {
				InventoryScript.inventory.Add(new Item("Mega-Boost Jewel", "", "", Color.white, 600, 0, 1));
			}
			PrimaryData._gems.AddNumber(20);
			Settings.AdRemoverPurchased = true;
			TextScript.ShowText("THANK YOU!", "Ad-Remover has been applied, and you've gained 3 Mega-Boost Jewels and 20 Gems!");
			TownScript.SetResourceTextGlobal();
            new SaveData().Save();
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", ADREMOVER);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "7.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
		else if (String.Equals(args.purchasedProduct.definition.id, BUNDLE, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The bundle gives 12 jewels and 80 gems, which is four times the 3 jewels and 20 gems
            // of a single boost, and it sets all four boost effects at once.
            for(int i = 0; i < 12; i++) {
				InventoryScript.inventory.Add(new Item("Mega-Boost Jewel", "", "", Color.white, 600, 0, 1));
			}
			
			PrimaryData._gems.AddNumber(80);
			TownScript.SetResourceTextGlobal();
			Settings.AdRemoverPurchased = true;
            PrimaryData.WheelLevel = PrimaryData.WheelLevel + 1;
			Settings.GoldBoostPurchased = true;
            Settings.PermBoostPurchased = true;
            TextScript.ShowText("THANK YOU!", "You've just gained all 4 boosts, along with 12 Mega-Boost Jewels and 80 Gems!\n\nUse them wisely, master of Time!");
			new SaveData().Save();
			string eventName = "af_revenue";
			Dictionary<string, string> eventValues = new Dictionary<string,string> ();
			        eventValues.Add ("af_content_id", BUNDLE);
			        eventValues.Add ("af_content_type", "category_a");
			        eventValues.Add ("af_revenue", "19.99");
			        eventValues.Add ("af_currency", "USD");
			        AppsFlyer.trackRichEvent(eventName, eventValues);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // The method still returns Complete below, so the store treats this purchase as
            // delivered and will not send it again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }
    //Called when a purchase fails.
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Only logs the store-specific ID and the reason; no message is shown to the player here.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
