/*
 * Drives the title screen: on start it connects Tapjoy, restores the saved language choice, starts
 * Google Play Games sign-in and initialises AppsFlyer. The sign-in button toggles between signing
 * in and signing out. Each frame it spins the title wheel and quits on Escape. The language
 * dropdown's index is the language ID, and SetLanguage applies it to the localization manager and
 * the translated title.
 */
using UnityEngine;
using UnityEngine.UI;
using TapjoyUnity;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class TitleScript : MonoBehaviour
{
    Transform wheelTransform;
    bool clickedOnce = false;

    // Use this for initialization
    void Start()
    {
        // The failure handler simply reconnects, so a failing connection is retried after each
        // failure.
        Tapjoy.OnConnectFailure += HandleConnectFailure;
        Tapjoy.Connect("YOUR_TAPJOY_SDK_KEY");

        if (PrimaryData.BACKGROUND_MODE)
            Application.runInBackground = true;

        // Set before the BinaryFormatter use below; it tells Mono to use its reflection-based
        // serializer.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        string dir = Application.persistentDataPath;
        string fileName = "/language.binary";
        // Without a saved file, or if reading it throws, the default language stays in place; the
        // exception is only logged.
        if (System.IO.File.Exists(dir + fileName))
        {
            try
            {
                LanguageSave ls;

                System.IO.FileStream stream = null;
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                stream = System.IO.File.Open(dir + fileName, System.IO.FileMode.Open);

                ls = (LanguageSave)bformatter.Deserialize(stream);

                LocalizationManager.instance.LoadLocalizedText(LocalizationManager.LanguageName(ls.Language));
                transform.Find("Image").transform.Find("LanguageDropdown").transform.GetComponent<Dropdown>().value = ls.Language;
                SetLanguage();

                if (stream != null)
                    stream.Close();
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // Runs sign-in automatically at launch; this also sets clickedOnce, so a later click on an
        // authenticated user signs out.
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
            ClickGoogle();

        AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID ("YOUR_APPSFLYER_APP_ID");
        AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY","AppsFlyerTrackerCallbacks");
    }

    public void SignInCallback(bool success)
    {
        if (success)
        {
            Debug.Log("User Signed in!");
            TextScript.ShowTempLabel("Signed in as: " + Social.localUser.userName, 1.5f);
        }
        else
            TextScript.ShowTempLabel("Signed in failed!  Check the options...", 1.5f);
    }

    public void ClickGoogle()
    {
        // The first call always tries to authenticate. After that a click signs out when a user is
        // signed in and tries to sign in again when none is, e.g. launch (sign in), then click
        // (sign out), then click (sign in).
        if (!PlayGamesPlatform.Instance.localUser.authenticated || !clickedOnce)
        {
            clickedOnce = true;
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
        }
        else
        {
            PlayGamesPlatform.Instance.SignOut();
            TextScript.ShowTempLabel("Successfully signed out.", 1.5f);
            transform.Find("Image").transform.Find("GoogleButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sign in!";
        }
    }

    /// <summary>
    /// Adds the reported balance as gems and thanks the player.
    /// </summary>
    private void HandleAwardCurrencyResponse(string currency, int balance)
    {
        Debug.Log("Currency awarded.");

        PrimaryData._gems.AddNumber(balance);
        TextScript.ShowText("Thank you!", "Thank you for your support.  " + balance + " Gems awarded!");
    }

    private void HandleConnectFailure()
    {
        Debug.Log("C#: Handle Connect Failure");
        Tapjoy.Connect();
    }

    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();

        // The wheel transform is looked up once and then reused.
        if (wheelTransform == null)
            wheelTransform = transform.Find("Image").transform.Find("Image").transform;

        // Spins the wheel 50 degrees per second clockwise, independent of frame rate.
        wheelTransform.Rotate(0, 0, -50 * Time.deltaTime);    
    }

    public void SetLanguage()
    {
        LocalizationManager.instance.currentLanguageID = transform.Find("Image").transform.Find("LanguageDropdown").transform.GetComponent<Dropdown>().value;
        LocalizationManager.instance.LoadLocalizedText(LocalizationManager.LanguageName(LocalizationManager.instance.currentLanguageID));

        // ID 0 leaves the translated title empty; any other language shows the localized
        // MAIN_TITLE text.
        if (LocalizationManager.instance.currentLanguageID != 0)
        {
            transform.Find("Image").transform.Find("TitleTranslated").transform.GetComponent<Text>().text = LocalizationManager.instance.GetText("MAIN_TITLE");
        }
        else
        {
            transform.Find("Image").transform.Find("TitleTranslated").transform.GetComponent<Text>().text = string.Empty;
        }
    }
}
