/*
 * Builds and manages the game's pop-up UI: modal text dialogs, timed labels, the speaker box, the
 * idle-reward dialog, the rating prompt, tutorial arrows and floating combat numbers. Static Show
 * methods each load a prefab from Resources, parent it to the scene's "Canvas" object and fill its
 * Text children. The TextScript component on that prefab then serves as the button handler for the
 * dialog it sits on. Some context is held in static fields between the static show call and the
 * later button click, so only one pending time-sync and one tutorial can be tracked at once.
 * Damage numbers come from a fixed pool that is reused in a circle rather than instantiated per
 * hit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GooglePlayGames;

public class TextScript : MonoBehaviour
{
    /// <summary>
    /// The arrow, its target and the tutorial dialog are static so RemoveTutorialTarget can tear
    /// them down without holding an instance.
    /// </summary>
    static GameObject ArrowObject;
    public static GameObject ArrowTarget;
    static GameObject TutorialTextObject;


    public static UnityEngine.Object ExclamTextObject;
    public static UnityEngine.Object TempLabelObject;
    public static UnityEngine.Object DamagePrefab;

    /// <summary>
    /// Context saved by ShowTimeSyncPrefab and used later by RetrySystemTime on the dialog
    /// instance; a second call before the retry succeeds overwrites it.
    /// </summary>
    static DateTime loadTime;
    static bool BypassLoadTimeSync, LoadedInBattle;
    static GameObject TimeSyncGameObject; 

    /// <summary>
    /// Per-dialog idle gains, written by ShowIdleText onto the new dialog's own component so
    /// AddIdleBonus can read them.
    /// </summary>
    public bool idleInBattle;
    public double idleGP, idleTM;

    /// <summary>
    /// On a successful time set, the dialog closes and away-time processing runs only if the load
    /// time was already synced or the caller asked to bypass that check. On failure the dialog
    /// stays open with a warning, so the player can press retry again.
    /// </summary>
    public void RetrySystemTime()
    {
        if (IdleTime.SetTime())
        {
            ClickClose();
            ShowTempLabel("Dimensional System time successfully set!", 2);

            if (TownScript.LoadTimeSynced || BypassLoadTimeSync)
                PrimaryData.ProcessAwayTime(LoadedInBattle, loadTime, TimeSyncGameObject);
        }
        else
            transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Unable to connect.  You may continue trying, or play off-line.\n\n  WARNING: You will not be awarded Idle Progress for your away time, unless Dimensional Time is synced!";
    }

    /// <summary>
    /// Parameters are copied into statics first because the instantiated prefab's own TextScript is
    /// a separate object that reads them later.
    /// </summary>
    public static void ShowTimeSyncPrefab(DateTime loadTime, bool loadedinbattle, bool byPassLoadTimeSync, GameObject gameobject)
    {
        TimeSyncGameObject = gameobject;
        BypassLoadTimeSync = byPassLoadTimeSync;
        LoadedInBattle = loadedinbattle;
        TextScript.loadTime = loadTime;
        GameObject temp = (GameObject)Instantiate(Resources.Load("TimeSyncPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// Lazily caches the three prefabs so pooled and repeated label creation does not reload them;
    /// each is loaded only while its field is null.
    /// </summary>
    public static void PrefabObjectCheck()
    {
        if (ExclamTextObject == null)
            ExclamTextObject = Resources.Load("ExclamText");
        if (TempLabelObject == null)
            TempLabelObject = Resources.Load("TempLabelPrefab");
        if (DamagePrefab == null)
            DamagePrefab = Resources.Load("DamagePrefab");
    }

    public static void ShowText(string title, string body)
    {
        GameObject temp = (GameObject)Instantiate(Resources.Load("StaticTextPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);

        temp.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = title;
        temp.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = body;
    }

    /// <summary>
    /// Same as ShowText but the body sits inside a scroll view, for text too long for the fixed
    /// frame.
    /// </summary>
    public static void ShowScrollText(string title, string body)
    {
        GameObject temp = (GameObject)Instantiate(Resources.Load("ScrollTextPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);

        temp.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = title;
        temp.transform.Find("Frame").transform.Find("Scroll View").transform.Find("Grid").transform.Find("TextBody").transform.GetComponent<Text>().text = body;
    }

    public static void ShowSpeakerText(string text, HeroData character, float time)
    {
        GameObject temp = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);

        temp.transform.Find("Frame/TextBody").GetComponent<Text>().text = text;
        // Uses the hero's second sprite (index 1); the box removes itself after time seconds.
        temp.transform.Find("Frame/SpeakerImage").GetComponent<Image>().sprite = character.sprites[1];

        Destroy(temp, time);
    }

    public static void ShowIdleText(string title, string body, double gp, double tm, bool inBattle)
    {
        GameObject temp = (GameObject)Instantiate(Resources.Load("IdleTextPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);

        temp.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = title;
        temp.transform.Find("Frame").transform.Find("Scroll View").transform.Find("Grid").transform.Find("TextBody").transform.GetComponent<Text>().text = body;
        // With no ad ready the bonus button is hidden, so ClickIdleBoost cannot be reached.
        if (!AdScript.AdReady())
            temp.transform.Find("IdleBonusButton").gameObject.SetActive(false);

        temp.transform.GetComponent<TextScript>().idleGP = gp;
        temp.transform.GetComponent<TextScript>().idleTM = tm;
        temp.transform.GetComponent<TextScript>().idleInBattle = inBattle;
    }

    public void ClickIdleBoost()
    {
        transform.GetComponent<AdScript>().ShowAd("IdleBonus", gameObject);
    }

    /// <summary>
    /// Grants half of the idle gains again, e.g. idleGP 1000 adds 500 gold. In battle the bonus
    /// goes to the current run's gold and time mana; in town it goes to the stored totals and the
    /// resource display is refreshed.
    /// </summary>
    public void AddIdleBonus()
    {
        ClickClose();

        if (idleInBattle)
        {
            PrimaryData._currentRunGold.AddNumber(idleGP / 2);
            PrimaryData._currentRunTimeMana.AddNumber(idleTM / 2);
        }
        else
        {
            PrimaryData._gold.AddNumber(idleGP / 2);
            PrimaryData._timeMana.AddNumber(idleTM / 2);
            TownScript.SetResourceTextGlobal();
        }
    }

    /// <summary>
    /// Variant that also moves the dialog to a named sorting layer and depth, so it can appear
    /// above other canvases.
    /// </summary>
    public static void ShowText(string title, string body, string sortingLayer, float sortingZ)
    {
        GameObject temp = (GameObject)Instantiate(Resources.Load("StaticTextPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);

        temp.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = title;
        temp.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = body;

        temp.transform.GetComponent<Canvas>().sortingLayerName = sortingLayer;
        temp.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, sortingZ);
    }

    /// <summary>
    /// Awards 25 gems and marks the rating as clicked, then saves so the prompt is not offered
    /// again after a restart.
    /// </summary>
    public void ClickRatingYes()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.SysaRen.WizardsWheel2");
        ShowText("Thank you!", "+25 Gems Rewarded!\n\nWe hope you continue to enjoy Wizard's Wheel.");
        PrimaryData._gems.AddNumber(25);
        TownScript.SetResourceTextGlobal();
        TownScript.ratingShownThisSession = true;
        Stats.RatingClicked = true;
        new SaveData().Save();
        ClickClose();
    }
    /// <summary>
    /// Declining also sets the saved flag, so the prompt is suppressed permanently, but grants
    /// nothing.
    /// </summary>
    public void ClickRatingNo()
    {
        TownScript.ratingShownThisSession = true;
        Stats.RatingClicked = true;
        new SaveData().Save();
        ClickClose();
    }
    /// <summary>
    /// Only the session flag is set and nothing is saved, so the prompt can return in a later
    /// session.
    /// </summary>
    public void ClickRatingLater()
    {
        TownScript.ratingShownThisSession = true;
        ClickClose();
    }

    public static void ShowTempLabel(string text, float time)
    {
        // Labels are suppressed while PrimaryData.dataMode is set; ShowTempLabelOnBottom has no
        // such check.
        if (!PrimaryData.dataMode)
        {
            PrefabObjectCheck();
            GameObject temp = (GameObject)Instantiate(TempLabelObject);
            temp.transform.SetParent(GameObject.Find("Canvas").transform, false);

            temp.transform.Find("Text").transform.GetComponent<Text>().text = text;
            Destroy(temp, time);
        }
    }

    public static void ShowTempLabelOnBottom(string text, float time)
    {
        PrefabObjectCheck();
        GameObject temp = (GameObject)Instantiate(TempLabelObject);

        // Places the label 300 units below the anchor instead of in the middle.
        temp.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -300);

        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);

        temp.transform.Find("Text").transform.GetComponent<Text>().text = text;
        Destroy(temp, time);
    }

    public static void ShowExclamText(string text, Color color, Transform parent, HeroScript hero, EnemyScript enemy=null)
    {
        // The hero takes priority; the enemy is used only when hero is null, and nothing is shown
        // if both are null.
        if (hero != null)
            hero.ShowExclamText(text, color);
        else if (enemy != null)
            enemy.ShowExclamText(text, color);
    }

    public static void ShowDamage(string text, Color color, Transform parent)
    {
        // The pool is built on first use with 40 entries, so at most 40 damage numbers can be on
        // screen before the oldest is reused.
        if (DamageClass.DamageTexts == null)
        {
            DamageClass.DamageTexts = new List<DamageClass>();
            for (int i = 0; i < 40; i++)
                DamageClass.DamageTexts.Add(new DamageClass());
        }

        DamageClass.NextAvailableClass().Show(text, color, parent);
    }

    /// <summary>
    /// The 1 second delay gives the "Close" animation time to play before the object is removed.
    /// </summary>
    public void ClickClose()
    {
        gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
        Destroy(gameObject, 1f);
    }

    /// <summary>
    /// Only the most recent arrow and dialog are held in the statics. Clicks in town stay blocked
    /// until RemoveTutorialTarget clears the flag.
    /// </summary>
    public void SetTutorialText(string text, GameObject arrowObject)
    {
        transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = text;

        if (arrowObject != null)
        {
            ArrowObject = (GameObject)Instantiate(Resources.Load("TutorialArrow"));
            ArrowObject.transform.SetParent(arrowObject.transform, false);
            ArrowTarget = arrowObject;
        }
        TutorialTextObject = gameObject;
        TownScript.clickBlocked = true;
    }

    /// <summary>
    /// Undoes SetTutorialText: removes arrow and dialog, clears the target and unblocks town
    /// clicks.
    /// </summary>
    public static void RemoveTutorialTarget()
    {
        if (ArrowObject != null)
            Destroy(ArrowObject);
        ArrowTarget = null;

        Destroy(TutorialTextObject);
        TutorialTextObject = null;

        TownScript.clickBlocked = false;
    }

    /// <summary>
    /// The leaderboard opens only for an authenticated Google Play Games user; otherwise a short
    /// label points to Settings.
    /// </summary>
    public void ClickLeaderboards()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        else
            ShowTempLabel("Not signed in!  (Check Settings.)", 1.25f);
    }

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Pooled exclamation text: each entry owns one inactive instance that is re-parented and
    /// replayed on each Show.
    /// </summary>
    class ExclamTextClass
    {
        public static List<ExclamTextClass> ExclamTexts;

        static int nextNum = 0;
        public GameObject go;
        Animator animator;
        Text text;

        public ExclamTextClass()
        {
            PrefabObjectCheck();
            go = (GameObject)Instantiate(ExclamTextObject);
            animator = go.transform.GetComponent<Animator>();
            text = go.transform.GetComponent<Text>();
            go.SetActive(false);
        }

        /// <summary>
        /// If this entry's object was destroyed, for example with a former parent, every dead entry
        /// in the pool is rebuilt, this one included, before it is shown.
        /// </summary>
        public void Show(string text, Color color, Transform parent)
        {
            if (go == null)
            {
                foreach (var item in ExclamTexts)
                {
                    if (item.go == null)
                    {
                        item.go = (GameObject)Instantiate(ExclamTextObject);
                        item.animator = item.go.transform.GetComponent<Animator>();
                        item.text = item.go.transform.GetComponent<Text>();
                        item.go.SetActive(false);
                    }
                }
            }

            go.SetActive(true);
            go.transform.SetParent(parent, false);
            this.text.text = text;
            this.text.color = color;
            // Turning the object off and on restarts the Animator so Play starts the clip from its
            // first frame even mid-animation.
            animator.gameObject.SetActive(false);
            animator.gameObject.SetActive(true);
            animator.Play("ExclamText", 5, 0);
        }

        /// <summary>
        /// The index is advanced before reading, so the first call returns entry 1, and with 40
        /// entries the order is 1, 2 … 39, 0, 1.
        /// </summary>
        public static ExclamTextClass NextAvailableClass()
        {
            nextNum++;
            if (nextNum >= ExclamTexts.Count)
                nextNum = 0;
            return (ExclamTexts[nextNum]);
        }
    }
    /// <summary>
    /// Same pooling scheme as ExclamTextClass, with a random horizontal offset and speed scaling.
    /// </summary>
    class DamageClass
    {
        public static List<DamageClass> DamageTexts;

        static int nextNum = 0;
        public GameObject go;
        Animator animator;
        Text text;
        RectTransform rt;

        public DamageClass()
        {
            PrefabObjectCheck();
            go = (GameObject)Instantiate(DamagePrefab);
            animator = go.transform.GetComponent<Animator>();
            text = go.transform.Find("Text").transform.GetComponent<Text>();
            rt = go.transform.GetComponent<RectTransform>();
            go.SetActive(false);
        }

        public void Show(string text, Color color, Transform parent)
        {
            if (go == null)
            {
                foreach (var item in DamageTexts)
                {
                    if (item.go == null)
                    {
                        item.go = (GameObject)Instantiate(DamagePrefab);
                        item.animator = item.go.transform.GetComponent<Animator>();
                        item.text = item.go.transform.Find("Text").transform.GetComponent<Text>();
                        item.rt = item.go.transform.GetComponent<RectTransform>();
                        item.go.SetActive(false);
                    }
                }
            }
            go.SetActive(true);
            go.transform.SetParent(parent, false);
            // Random.Next(100) gives 0–99, so the number lands between -50 and 49 units from the
            // parent's centre, keeping repeated hits from overlapping exactly.
            rt.anchoredPosition = new Vector2(-50 + PrimaryData.Rand.Next(100), 0);
            // Equals SpeedMultiplier / 4; a multiplier of 2 plays the animation at half speed.
            animator.speed = 0.5f * PrimaryData.SpeedMultiplier / 2f;
            this.text.text = text;
            this.text.color = color;
            animator.gameObject.SetActive(false);
            animator.gameObject.SetActive(true);
            animator.Play("DamageAnimation", 6, 0);
        }

        public static DamageClass NextAvailableClass()
        {
            nextNum++;
            if (nextNum >= DamageTexts.Count)
                nextNum = 0;
            return (DamageTexts[nextNum]);
        }
    }
}
