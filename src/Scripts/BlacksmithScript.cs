/*
 * Drives the blacksmith popup in town. Start lists every upgradeable item from the inventory and
 * from all heroes' equipment, with the gold cost of the chosen step, shows the building level and
 * its upgrade price, and highlights the active interval button. The step size lives in the static
 * interval and survives CloseOpen, which destroys the current popup clone and loads a fresh one
 * whose Start reads it again. Upgrading the building spends gold, raises BlacksmithLevel, saves
 * and reopens, so costs and the cap from MaxUpgradeLevel are redrawn. The static cost helpers
 * price an item's next bonus levels from Item.ValueAtBonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlacksmithScript : MonoBehaviour {
   /// <summary>
   /// Bonus levels bought per click: 1, 5 or 10, or 0 meaning every level up to the cap; static so
   /// it carries over when the popup is rebuilt.
   /// </summary>
   public static int interval = 1;
   /// <summary>
   /// Set by SetItems when at least one row is listed; Start uses it to choose the description
   /// text.
   /// </summary>
   bool hasItems = false;
   /// <summary>
   /// Row template created on first use in AddItem, so later rows clone it instead of loading it
   /// again.
   /// </summary>
   private GameObject liPrefab = null;
   public void ClickInterval(int num) {
      interval = num;
      CloseOpen();
   }
   /// <summary>
   /// Gold is checked and spent before the level rises; with too little gold nothing changes and
   /// the popup stays open.
   /// </summary>
   public void ClickUpgrade() {
      IdleNumber upgradeCost = UpgradeCost(BuilderScript.BlacksmithLevel + 1);
      if(PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost)){
         PrimaryData._gold.SubtractNumber(upgradeCost);
         TownScript.SetResourceTextGlobal();
      }else{
         TextScript.ShowTempLabel("Not enough gold!", 1.5f);
         return;
      }
      BuilderScript.BlacksmithLevel += 1;
      new SaveData().Save();
      CloseOpen();
   }
   public void SetGoldText() {
      transform.Find("GoldText/Text").GetComponent<Text>().text = PrimaryData._gold.StringVersionC();
   }
   /// <summary>
   /// Levels 2 to 5 have fixed prices; any other level costs 5^(level+5), so level 6 costs 5^11 =
   /// 48,828,125.
   /// </summary>
   IdleNumber UpgradeCost(int level) {
      if(level == 2){
         return new IdleNumber(25000);
      }else if(level == 3){
         return new IdleNumber(150000);
      }else if(level == 4){
         return new IdleNumber(1000000);
      }else if(level == 5){
         return new IdleNumber(10000000);
      }else{
         return new IdleNumber(System.Math.Pow(5, level + 5));
      }
      
   }
   /// <summary>
   /// The cap grows with building level: level 1 gives 2 + 1 = 3, level 3 gives 6 + (int)5.80 = 11.
   /// </summary>
   public static int MaxUpgradeLevel() {
      return BuilderScript.BlacksmithLevel * 2 + (int) System.Math.Pow(BuilderScript.BlacksmithLevel, 1.6f);
   }
   /// <summary>
   /// Rebuilds the popup so Start recomputes every row and label from the current state.
   /// </summary>
   public static void CloseOpen() {
      Destroy(GameObject.Find("BlacksmithPrefab(Clone)").gameObject);
      TownScript.objectClicked = true;
      GameObject popup = (GameObject)Instantiate(Resources.Load("BlacksmithPrefab"));
      popup.transform.SetParent(GameObject.Find("Canvas").transform, false);
   }
   /// <summary>
   /// Rows alternate between two grids: numLoops starts at -1, so the first eligible item goes to
   /// the first grid. An item is listed when one more step fits under the cap; with cap 11 and
   /// interval 5, bonus 6 is listed and bonus 7 is not, and with interval 0 only items below the
   /// cap are listed.
   /// </summary>
   void SetItems() {
      Transform listGrid = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
      Transform listGrid2 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View2").transform.Find("Grid").transform;
      int numLoops = -1;
      foreach(Item item in InventoryScript.inventory) {
         if(item.type != Item.CONSUMABLE && item.type != Item.GEMSTONE && item.type != Item.ACCESSORY && item.type != Item.TABLET && item.type != Item.SKILL_GEM && item.type != Item.MISC) {
            if(item.bonusLevel + interval <= MaxUpgradeLevel()) {
               if(interval != 0 || item.bonusLevel != MaxUpgradeLevel()) {
                  hasItems = true;
                  numLoops++;
                  if(numLoops % 2 == 0) {
                     AddItem(item, listGrid, false);
                  }else{
                     AddItem(item, listGrid2, false);
                  }
               }
            }
         }
      }
      // Equipped items use the same filter except that GEMSTONE is not excluded, and they are
      // added with the (E) marker.
      foreach(HeroData hero in PrimaryData.AllHeroesList()) {
         foreach(Item item in hero.AllEquipment()){
            if(item.type != Item.CONSUMABLE && item.type != Item.TABLET && item.type != Item.SKILL_GEM && item.type != Item.ACCESSORY && item.type != Item.MISC) {
               if(item.bonusLevel + interval <= MaxUpgradeLevel()) {
                  if(interval != 0 || item.bonusLevel != MaxUpgradeLevel()) {
                     hasItems = true;
                     numLoops++;
                     if(numLoops % 2 == 0) {
                        AddItem(item, listGrid, true);
                     }else{
                        AddItem(item, listGrid2, true);
                     }
                  }
               }
            }
         }
      }
   }
   public static void SetGoldTextGlobal() {
      GameObject.Find("BlacksmithPrefab(Clone)").transform.GetComponent<BlacksmithScript>().SetGoldText();
   }
   /// <summary>
   /// Refreshes one row after an upgrade; if another step would pass the cap, the whole popup is
   /// rebuilt so the row disappears.
   /// </summary>
   public static void SetItem(bool Equipped, Item i, Transform ListItemPrefab) {
      if(i.bonusLevel + interval > MaxUpgradeLevel()) {
         CloseOpen();
         return;
      }
      if(Equipped){
         ListItemPrefab.Find("Text").transform.GetComponent<TMPro.TextMeshProUGUI>().text = i.Name()+ "(E) ~ " + intervalCost(i, interval).StringVersionC();
      }else{
         ListItemPrefab.Find("Text").transform.GetComponent<TMPro.TextMeshProUGUI>().text = i.Name()+ " ~ " + intervalCost(i, interval).StringVersionC();
      }
      

      ListItemPrefab.Find("Image").transform.GetComponent<Image>().sprite = i.Image();
      ListItemPrefab.Find("Image").transform.GetComponent<Image>().color = i.SpriteColor();

      ListItemPrefab.GetComponent<ListItemScript>().SetItem(i, 3);
   }
   /// <summary>
   /// Counts how many consecutive levels the current gold covers, summing costs as it goes and
   /// stopping at the cap. Example: gold 100 and costs 30, 40, 50 give sums 30 and 70, then 120
   /// fails, so the result is 2.
   /// </summary>
   public static double maxUpgradeNumber(Item item) {
      if(!PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(item.ValueAtBonus(item.bonusLevel)))) {
         return 0;
      }
      double count = 0;
      for(double n = 0; item.bonusLevel + count < MaxUpgradeLevel(); count++) {
         n += item.ValueAtBonus(item.bonusLevel + count);
         if(!PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(n))) {
            break;
         }
      }
      return count;
   }
   /// <summary>
   /// With interval 0 the cost sums every level from the current bonus to one below the cap;
   /// otherwise it sums interval levels starting at the current bonus, so bonus 4 and interval 5
   /// add the values at 4 through 8.
   /// </summary>
   public static IdleNumber intervalCost(Item item, int interval) {
      double cost = 0;
      if(interval == 0) {
         for(double num = 0; item.bonusLevel + num < MaxUpgradeLevel(); num++) {
            cost += item.ValueAtBonus(item.bonusLevel + num);
         }
      } else {
         for(int num = interval; num > 0; num--) {
            cost += item.ValueAtBonus(item.bonusLevel + num - 1);
         }
      }
      return new IdleNumber(cost);
   }
   /// <summary>
   /// Builds one row with the item's name, the cost of the current interval, its sprite and tint,
   /// then places it in the given grid.
   /// </summary>
   private void AddItem(Item i, Transform grid, bool Equipped) {
      if(liPrefab == null){
         liPrefab = (GameObject) Instantiate(ItemListScript.ListItemObject());
      }
      GameObject clone = (GameObject) Instantiate(liPrefab);

      if(Equipped){
         clone.transform.Find("Text").transform.GetComponent<TMPro.TextMeshProUGUI>().text = i.Name()+ "(E) ~ " + intervalCost(i, interval).StringVersionC();
      }else{
         clone.transform.Find("Text").transform.GetComponent<TMPro.TextMeshProUGUI>().text = i.Name()+ " ~ " + intervalCost(i, interval).StringVersionC();
      }
      

      clone.transform.Find("Image").transform.GetComponent<Image>().sprite = i.Image();
      clone.transform.Find("Image").transform.GetComponent<Image>().color = i.SpriteColor();

      clone.transform.GetComponent<ListItemScript>().SetItem(i, 3);
      clone.transform.SetParent(grid, false);
   }
   void Start () {
      SetItems();
      SetGoldText();
      // The description shows the cap either way; only the wording changes when no item qualifies.
      if(hasItems) {
         transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Bonus Level: +" + MaxUpgradeLevel();
      } else {
         transform.Find("TextDescription").transform.GetComponent<Text>().text = "No eligible upgrades in inventory! (Max: + " + MaxUpgradeLevel() + ")";
      }
      transform.Find("TitleText/Text").transform.GetComponent<Text>().text = "Blacksmith, Lv. " + BuilderScript.BlacksmithLevel;
      transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "Upgrade: " + UpgradeCost(BuilderScript.BlacksmithLevel + 1).StringVersionC() + " GP";
      // All four interval buttons are greyed first, then the one matching interval is tinted
      // green; an interval outside 0, 1, 5 and 10 leaves all of them grey.
      transform.Find("IntervalButton").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
      transform.Find("IntervalButton5").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
      transform.Find("IntervalButton10").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
      transform.Find("IntervalButtonMax").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
      switch(interval) {
      case 0:
         transform.Find("IntervalButtonMax").transform.GetComponent<Image>().color = new Color(.5f, 1f, .5f);
         break;
      case 1:
         transform.Find("IntervalButton").transform.GetComponent<Image>().color = new Color(.5f, 1f, .5f);
         break;
      case 5:
         transform.Find("IntervalButton5").transform.GetComponent<Image>().color = new Color(.5f, 1f, .5f);
         break;
      case 10:
         transform.Find("IntervalButton10").transform.GetComponent<Image>().color = new Color(.5f, 1f, .5f);
         break;
      }
	}
   void Update() {
   }
}
