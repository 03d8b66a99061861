using System.Collections.Generic;
using UnityEngine;
using SDK.Scripts.App;
using SDK.Scripts.Plat;
using FrameWork.Scripts.Module;

public enum RenderingMode {
    Opaque,
    Cutout,
    Fade,
    Transparent,
}

public static class Utils {
    /// <summary>
    /// The sandbox build hides the ad buttons; nothing sets it here.
    /// </summary>
    public static bool isSandbox = false;

    static List<ToastHandler> toasts = new List<ToastHandler> ();

    public static void Log (string msg) {
        Logger.Log (msg);
    }

    /// <summary>
    /// From min up to max, max left out.
    /// </summary>
    public static int RandomNum (int min, int max) {
        return Random.Range (min, max);
    }

    /// <summary>
    /// "#RRGGBB" or "RRGGBB", with an optional alpha pair at the end.
    /// </summary>
    public static Color TransformHexToRGB (string hex) {
        hex = hex.TrimStart ('#');
        float r = System.Convert.ToInt32 (hex.Substring (0, 2), 16) / 255f;
        float g = System.Convert.ToInt32 (hex.Substring (2, 2), 16) / 255f;
        float b = System.Convert.ToInt32 (hex.Substring (4, 2), 16) / 255f;
        float a = hex.Length >= 8 ? System.Convert.ToInt32 (hex.Substring (6, 2), 16) / 255f : 1f;
        return new Color (r, g, b, a);
    }

    public static T LoadCfg<T> (string path) {
        TextAsset text = Resources.Load<TextAsset> (path);
        return JsonUtility.FromJson<T> (text.text);
    }

    public static T LoadObject<T> (string key) where T : new() {
        string json = PlayerPrefs.GetString (key, string.Empty);
        if (string.IsNullOrEmpty (json)) {
            return new T ();
        }
        return JsonUtility.FromJson<T> (json);
    }

    public static void SaveObject<T> (string key, T obj) {
        PlayerPrefs.SetString (key, JsonUtility.ToJson (obj));
    }

    /// <summary>
    /// count points along the quadratic Bezier curve from start through control to end; the last
    /// point is end.
    /// </summary>
    public static Vector3[] GetBeizerList (Vector3 start, Vector3 control, Vector3 end, int count) {
        Vector3[] points = new Vector3[count];
        for (int i = 1; i <= count; i++) {
            float t = i / (float) count;
            points[i - 1] = (1 - t) * (1 - t) * start + 2 * t * (1 - t) * control + t * t * end;
        }
        return points;
    }

    public static void SetMaterialRenderingMode (Material material, RenderingMode mode) {
        switch (mode) {
            case RenderingMode.Opaque:
                material.SetInt ("_SrcBlend", 1);
                material.SetInt ("_DstBlend", 0);
                material.SetInt ("_ZWrite", 1);
                material.DisableKeyword ("_ALPHATEST_ON");
                material.DisableKeyword ("_ALPHABLEND_ON");
                material.DisableKeyword ("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = -1;
                break;
            case RenderingMode.Cutout:
                material.SetInt ("_SrcBlend", 1);
                material.SetInt ("_DstBlend", 0);
                material.SetInt ("_ZWrite", 1);
                material.EnableKeyword ("_ALPHATEST_ON");
                material.DisableKeyword ("_ALPHABLEND_ON");
                material.DisableKeyword ("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = 2450;
                break;
            case RenderingMode.Fade:
                material.SetInt ("_SrcBlend", 5);
                material.SetInt ("_DstBlend", 10);
                material.SetInt ("_ZWrite", 0);
                material.DisableKeyword ("_ALPHATEST_ON");
                material.EnableKeyword ("_ALPHABLEND_ON");
                material.DisableKeyword ("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = 3000;
                break;
            case RenderingMode.Transparent:
                material.SetInt ("_SrcBlend", 1);
                material.SetInt ("_DstBlend", 10);
                material.SetInt ("_ZWrite", 0);
                material.DisableKeyword ("_ALPHATEST_ON");
                material.DisableKeyword ("_ALPHABLEND_ON");
                material.EnableKeyword ("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = 3000;
                break;
        }
    }

    /// <summary>
    /// A copy of the material in the fade mode, so that its alpha can be tweened.
    /// </summary>
    public static Material ChangeMaterail (Material material) {
        Material copy = new Material (material);
        SetMaterialRenderingMode (copy, RenderingMode.Fade);
        return copy;
    }

    public static void Shake (int ms) {
        GameSDK.GamePlat.DoAction (platActionID.actionShockPhone, ms.ToString ());
    }

    /// <summary>
    /// Shows the text in a toast under the canvas; the toasts already shown move up one place.
    /// </summary>
    public static void Toast (string text) {
        GameObject canvas = GameObject.Find ("Canvas");
        GameObject obj = GameObject.Instantiate (Resources.Load<GameObject> ("UI/Toast"));
        obj.transform.SetParent (canvas.transform, false);
        for (int i = 0; i < toasts.Count; i++) {
            toasts[i].Move (0.2f, toasts.Count - i);
        }
        ToastHandler toast = obj.GetComponent<ToastHandler> ();
        toasts.Add (toast);
        toast.InitToast (text, () => {
            toasts.Remove (toast);
        });
    }

    /// <summary>
    /// Creates the ad and shows it; cb gets the show results, or 2 when the ad could not be made.
    /// </summary>
    public static void PlayAdvert (string placementId, string adType, GFW_Advert.ShowAdvertFunc cb) {
        GameSDK.ModuleMgr.Module<GFW_Advert> ().CreateAdvert (placementId, (bool ret, string adId, string type, string extra, SimpleJson.JsonObject obj) => {
            if (ret) {
                GameSDK.ModuleMgr.Module<GFW_Advert> ().ShowAdvert (adId, null, cb);
            } else {
                cb (2, adId, obj);
            }
        }, adType);
    }

    /// <summary>
    /// Starts the kit: the App object, its log routing and the modules.
    /// </summary>
    public static void InitEnv () {
        _ = GameSDK.ModuleMgr;
    }

    public static void InitSDK () {
        InitEnv ();
        SDKPlatCfg cfg = new SDKPlatCfg (35059, 101100);
        GameSDK.GamePlat.Init (cfg);
    }

    public static void ExitGame () {
        Application.Quit ();
    }
}
