/*
 * Shows a rewarded ad at the placement named in placementId and, only when the ad service reports
 * the show as Finished, adds reward to the saved fish count in Persistence. A skipped or failed
 * show adds nothing. Instance looks up the scene object on first use and keeps it until that
 * object is destroyed.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace CacingBesarAlaska
{
    /// <summary>
    /// Reward ad: the fish are added only when the ad was watched to the end.
    /// </summary>
    public class AddFishAd : MonoBehaviour
    {
        public string placementId = "rewardedVideo";
        public int reward = 50;

        private static AddFishAd instance;
        public static AddFishAd Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<AddFishAd>();
                }

                return instance;
            }
        }


        public void Show()
        {
            Advertisement.Show(placementId, new ShowOptions { resultCallback = HandleShowResult });
        }


        private void HandleShowResult(ShowResult result)
        {
            if(result == ShowResult.Finished)
            {
                // Persistence.fish writes itself to PlayerPrefs on every change, so the reward is
                // saved the moment it is added.
                Persistence.fish.Value += reward;
            }
        }
    }
}
