// Stand-ins for the Android runtime-permission plugin and the Zapr data SDK's Unity plugin, which can't be
// had here. The permission manager plays the device and a user who accepts: the grants are kept in the
// data folder, as a device remembers them.
using System.IO;
using System.Linq;
using UnityEngine;

public static class Permissions
{
    public const string RECORD_AUDIO = "android.permission.RECORD_AUDIO";
    public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
    public const string ACCESS_FINE_LOCATION = "android.permission.ACCESS_FINE_LOCATION";
}

public class RuntimePermissionManager
{
    private string callbackHandlerName;

    private static string GrantsPath => Path.Combine(Application.persistentDataPath, "permissions.txt");

    public void setCallbackHandlerName(string name)
    {
        callbackHandlerName = name;
    }

    public bool hasPermission(string permission) => File.Exists(GrantsPath) && File.ReadAllLines(GrantsPath).Contains(permission);

    public void askPermissions(string[] permissions)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.AppendAllLines(GrantsPath, permissions.Where(p => !hasPermission(p)));
        Debug.Log("Permissions granted to " + callbackHandlerName + ": " + string.Join(", ", permissions));
    }
}

public class ZaprDataSdkPlugin : MonoBehaviour
{
    private bool runtimePermissionRequest = true;

    public void enableRuntimePermissionRequest(bool enable)
    {
        runtimePermissionRequest = enable;
    }

    public void startZaprService()
    {
        Debug.Log("Zapr service started, runtime permission request " + (runtimePermissionRequest ? "on" : "off"));
    }
}
