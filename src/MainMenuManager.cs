/*
 * Connects every main-menu button in Start. Each subscription ends when mainMenuView is disabled.
 * The play button goes through the Transition scene, and the other buttons quit, open external
 * pages or switch panels on MainMenuView.
 */
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CacingBesarAlaska
{
    public class MainMenuManager : MonoBehaviour
    {
        public MainMenuView mainMenuView;

        // Start is called before the first frame update
        void Start()
        {
            // The target scene must be stored in the static nextScene before "Transition" loads.
            mainMenuView.mainkanBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => {                 
                TransitionManager.nextScene = "Main Game";
                SceneManager.LoadScene("Transition");
            });

            // Application.Quit has no effect inside the Unity editor.
            mainMenuView.keluarBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => Application.Quit());
            mainMenuView.facebookBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => Application.OpenURL("https://www.facebook.com/ExampleGameStudio/"));
            mainMenuView.rateBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cacingbesaralaska"));
            mainMenuView.creditBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => mainMenuView.ShowCredit());
            // The reset is split into two steps: this button only opens the ulang-data panel.
            mainMenuView.ulangDataBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => mainMenuView.ShowUlangData());
            mainMenuView.backCreditBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => mainMenuView.ShowMain());
            // Only the iya button clears data through Persistence.ResetData. Both choices return
            // to the main panel.
            mainMenuView.ulangDataIyaBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => { Persistence.Instance.ResetData(); mainMenuView.ShowMain(); });
            mainMenuView.ulangDataKagaBtn.OnClickAsObservable().TakeUntilDisable(mainMenuView).Subscribe(_ => mainMenuView.ShowMain());
        }
    }
}
