/*
 * Wires the upgrade screen. Two buttons leave through the Transition scene after setting
 * TransitionManager.nextScene. Three buttons each spend fish to buy one level of the health, speed
 * or hungry upgrade kept in Persistence. One button opens AddFishAd. Each subscription ends when
 * the view's object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;
using DG.Tweening;

namespace CacingBesarAlaska
{
    public class UpgradeMenuManager : MonoBehaviour
    {
        public UpgradeMenuView upgradeMenuView;

        /// <summary>
        /// Rows are health, speed and hungry. The column is the current level and the cell is the
        /// price of the next level. The trailing zeros in the first two rows lie past their caps
        /// and are never read.
        /// </summary>
        public int[,] prices = new int[,]
        {
            {50, 200, 500, 1000, 1750, 0, 0},
            {50, 200, 500, 1000, 1750, 0, 0},
            {30, 70, 190, 430, 830, 1430, 2270}
        };
        /// <summary>
        /// Level caps for each row. The checks below keep the level index between 0 and cap-1, so
        /// lookups into prices stay in range.
        /// </summary>
        public int[] upgradeNumbers = new int[] {5, 5, 7};

        private static UpgradeMenuManager instance;
        public static UpgradeMenuManager Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<UpgradeMenuManager>();
                }
                return instance;
            }
        }


        void Start()
        {
            upgradeMenuView.mainkanBtn
            .OnClickAsObservable()
            .TakeUntilDisable(upgradeMenuView.gameObject)
            .Subscribe(_ =>
            {
                // nextScene must be set before the Transition scene loads, because its
                // TransitionManager reads it when its wait ends.
                TransitionManager.nextScene = "Main Game";
                SceneManager.LoadScene("Transition");
            });


            upgradeMenuView.balikBtn
            .OnClickAsObservable()
            .TakeUntilDisable(upgradeMenuView.gameObject)
            .Subscribe(_ =>
            {
                TransitionManager.nextScene = "Main Menu";
                SceneManager.LoadScene("Transition");
            });


            upgradeMenuView.healthBtn
            .OnClickAsObservable()
            .TakeUntilDisable(upgradeMenuView.gameObject)
            .Subscribe(_ =>
            {
                // At health level 2 with 600 fish, the purchase costs prices[0,2] = 500 and leaves
                // 100 fish at level 3. With 400 fish nothing happens. At level 5 the button does
                // nothing.
                if(Persistence.health.Value < upgradeNumbers[0])
                {
                    if(Persistence.fish.Value >= prices[0, Persistence.health.Value])
                    {
                        Persistence.fish.Value -= prices[0, Persistence.health.Value];

                        Persistence.health.Value += 1;
                    }
                }
            });


            upgradeMenuView.speedBtn
            .OnClickAsObservable()
            .TakeUntilDisable(upgradeMenuView.gameObject)
            .Subscribe(_ =>
            {
                if(Persistence.speed.Value < upgradeNumbers[1])
                {
                    if(Persistence.fish.Value >= prices[1, Persistence.speed.Value])
                    {
                        Persistence.fish.Value -= prices[1, Persistence.speed.Value];

                        Persistence.speed.Value += 1;
                    }
                }
            });


            upgradeMenuView.hungryBtn
            .OnClickAsObservable()
            .TakeUntilDisable(upgradeMenuView.gameObject)
            .Subscribe(_ =>
            {
                if(Persistence.hungry.Value < upgradeNumbers[2])
                {
                    // The hungry upgrade allows seven levels, and level 6 costs 2270.
                    if(Persistence.fish.Value >= prices[2, Persistence.hungry.Value])
                    {
                        Persistence.fish.Value -= prices[2, Persistence.hungry.Value];

                        Persistence.hungry.Value += 1;
                    }
                }
            });


            upgradeMenuView.tambahIkanBtn
            .OnClickAsObservable()
            .TakeUntilDisable(upgradeMenuView.gameObject)
            .Subscribe(_ =>
            {
                AddFishAd.Instance.Show();
            });
        }
    }
}
