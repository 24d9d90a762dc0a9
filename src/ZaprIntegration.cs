/*
 * Adds the data SDK plugin component at Start and starts its service with runtime permission
 * requests turned off. showToast shows an Android toast on Unity's current activity through JNI.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace CacingBesarAlaska
{
    public class ZaprIntegration : MonoBehaviour
    {
        private static AndroidJavaClass unityPlayer;
        private static AndroidJavaObject activity;

        private ZaprDataSdkPlugin zaprDataPlugin;


        private static ZaprIntegration instance;
        public static ZaprIntegration Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<ZaprIntegration>();
                }

                return instance;
            }
        }


        void Start()
        {
            // The plugin is added at runtime, so StartService depends on Start having created it.
            zaprDataPlugin = gameObject.AddComponent<ZaprDataSdkPlugin>();
            StartService();
        }


    public void StartService()
    {
        zaprDataPlugin.enableRuntimePermissionRequest(false);
        zaprDataPlugin.startZaprService();
    }


    private void showToast(string message)
    {
        // Looks up the current activity on every call and keeps it in the static fields. Nothing
        // is shown when it is null.
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        if (activity != null)
        {
            Debug.Log("Showing toast : " + message);
            AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");

            // makeText returns the Toast object, and show is called on it. The 0 is Android's
            // short toast duration.
            AndroidJavaObject javaString = toast.CallStatic<AndroidJavaObject>("makeText", activity, message, 0);
            javaString.Call("show");
        }
    }
}
}
