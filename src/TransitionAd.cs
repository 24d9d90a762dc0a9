/*
 * Shows a plain ad at the placement named in placementId and does not wait for or act on its
 * result. The instance is found in the scene on first use and then kept.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace CacingBesarAlaska
{
    /// <summary>
    /// The ad shown on the way to the upgrade menu.
    /// </summary>
    public class TransitionAd : MonoBehaviour
    {
        public string placementId = "video";

        private static TransitionAd instance;
        public static TransitionAd Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<TransitionAd>();
                }

                return instance;
            }
        }


        public void Show()
        {
            Advertisement.Show(placementId);
        }
    }
}
