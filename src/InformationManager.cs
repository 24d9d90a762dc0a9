/*
 * Start checks three runtime permissions. If all three are already granted, it loads Main Menu at
 * once. Otherwise it waits for maenlahBtn, asks for the permissions and then loads Main Menu.
 */
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CacingBesarAlaska
{
    public class InformationManager : MonoBehaviour
    {
        public InformationView informationView;
        // Start is called before the first frame update
        void Start()
        {
            RuntimePermissionManager manager = new RuntimePermissionManager();
            manager.setCallbackHandlerName(gameObject.name);

            string[] perms = 
            {                
                Permissions.RECORD_AUDIO,
                Permissions.WRITE_EXTERNAL_STORAGE,
                Permissions.ACCESS_FINE_LOCATION
            };

            //if already has all required permissions
            if(manager.hasPermission(perms[0]) && manager.hasPermission(perms[1]) && manager.hasPermission(perms[2]))
            {
                SceneManager.LoadScene("Main Menu");
            }else{
                informationView.maenlahBtn.OnClickAsObservable().TakeUntilDisable(informationView).Subscribe(_ => {
                    // The scene loads right after the request call, without a step here that waits
                    // for the user's answers.
                    manager.askPermissions(perms);
                    SceneManager.LoadScene("Main Menu");
                });
            }

        }
    }
}
