/*
 * Controls the in-game menu view. Start shows the game menu, and the other methods forward
 * dead-menu, ngamukjir and hungry-effect requests to GameMenuView. ButtonFunction routes each
 * end-screen button through the Transition scene.
 */
using UniRx;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CacingBesarAlaska
{
    public class GameMenuManager : MonoBehaviour
    {
        public GameMenuView gameMenuView;

        private static GameMenuManager instance = null;

        public float[] itemFishValue = { 1f, 1.5f, 2f, 2f, 250, 100 };

        // Start is called before the first frame update
        void Start()
        {
            gameMenuView.ShowGameMenu();
        }

        /// <summary>
        /// Metode untuk menampilkan tampilan menu kalah
        /// </summary>
        public void ShowDeadMenu()
        {
            gameMenuView.ShowDeadMenu();
        }

        /// <summary>
        /// Fungsi tombol
        /// </summary>
        public void ButtonFunction()
        {
            // Each scene change stores the target in TransitionManager.nextScene and then loads
            // "Transition". TakeUntilDisable ends these subscriptions when the view is disabled.
            // Each call adds new handlers, so calling it twice while the view is enabled would run
            // every handler twice for one click.
            gameMenuView.cobaLagiBtn.OnClickAsObservable().TakeUntilDisable(gameMenuView).Subscribe(_ => { TransitionManager.nextScene = "Main Game"; SceneManager.LoadScene("Transition");});
            // The upgrade route shows a transition ad before it changes scene.
            gameMenuView.bagusinCacingnyaBtn.OnClickAsObservable().TakeUntilDisable(gameMenuView).Subscribe(_ => {TransitionAd.Instance.Show(); TransitionManager.nextScene = "Upgrade Menu"; SceneManager.LoadScene("Transition"); });
            gameMenuView.balikBtn.OnClickAsObservable().TakeUntilDisable(gameMenuView).Subscribe(_ => { TransitionManager.nextScene = "Main Menu"; SceneManager.LoadScene("Transition");});
        }

        public void NgamukjirShow()
        {
            gameMenuView.NgamukjirShow();
        }

        public void HungryEffect()
        {
            // The view's coroutine runs on this manager, so it depends on the manager staying
            // active rather than the view.
            StartCoroutine(gameMenuView.HungryEffect());
        }

        /// <summary>
        /// Lazy singleton: the first access searches the scene and later accesses reuse the cached
        /// result.
        /// </summary>
        public static GameMenuManager Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<GameMenuManager>();
                }
                return instance;
            }
        }
    }
}
