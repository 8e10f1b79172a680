/*
 * Shows Unity rewarded video ads and pays 20 through RewardManager.AddKr when one is watched to
 * the end. Start initializes the SDK with the Android game id. Update enables the button once ads
 * are ready and the timer is active, and the Changed latch stops it from redoing this every frame.
 * A finished ad clears the latch and resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class AdManager : MonoBehaviour
{
    public Button Adbutton;
    public Text AdText;
    public Timer timer;
    public Button Button;
    public string zoneId;
    bool Changed;

    private RewardManager rewardmanager;

    private string placementId;

    [SerializeField] private bool testMode;

    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";

    [SerializeField]
    private string iosGameId = string.Empty;
    /// Initialize the Unity Ads SDK.

    // Use this for initialization
    private void Start()
    {
        string gameId = androidGameId;
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }
        rewardmanager = GetComponent<RewardManager>();
    }

    private void Update()
    {

        if (Advertisement.isInitialized && Advertisement.IsReady() == true && timer.Active == true && Changed == false)
        {
            Changed = true;

            AdText.text = GameObject.Find("Language").GetComponent<Lang>().getString("FreePoints");
            Button.interactable = true;
        }

    }

    /// Show a rewarded video ad.
    public void StartAd()
    {
        // Does nothing while the rewardedVideo placement is not ready.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions()
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);


        }
    }

    // Handle the result of a completed ad.
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view pays; skipped and failed views leave the button enabled and the
            // timer running.
            case ShowResult.Finished:

                Changed = false;
                Button.interactable = false;
                timer.Reset();
                rewardmanager.AddKr(20);

                break;
            case ShowResult.Skipped:

                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
}
