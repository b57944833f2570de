/*
 * Keeps one copy of itself alive across scene loads and shows ads through Unity Ads. ShowAd plays
 * the default placement when it is ready. ShowRewardedAd plays the rewardedVideo placement with
 * HandleShowResult as the callback. If the placement is not ready, nothing is shown and no
 * callback runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    public void Awake()
    {
        DontDestroyOnLoad(this);

        // When a scene load brings a second copy, the copy running Awake destroys itself, so only
        // one survives.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // A finished rewarded video unlocks one more level. It needs a ManagerHome in the
                // current scene, saves the raised nivelActual and reloads scene 0 so the level
                // buttons are rebuilt.
                var manager = FindObjectOfType<ManagerHome>();
                manager.nivelActual++;
                PlayerPrefs.SetInt("nivelActual", manager.nivelActual);
                SceneManager.LoadScene(0);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
