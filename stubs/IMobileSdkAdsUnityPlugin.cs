// Stand-in for the i-mobile ads plugin: banner ads are not shown; every call does nothing.
using UnityEngine;

public class IMobileSdkAdsUnityPlugin : MonoBehaviour
{
    public enum AdType { Static }
    public enum AdAlignPosition { Center }
    public enum AdValignPosition { Bottom }
    public enum ImobileSdkAdsInlineAdOrientation { Landscape = 1 }

    public static ImobileSdkAdsInlineAdOrientation inlinieAdOrientation;
    static IMobileSdkAdsUnityPlugin() => EngineHost.OnReset += () => inlinieAdOrientation = default;

    public static void registerInline(string publisherId, string mediaId, string spotId) { }
    public static void start(string spotId) { }
    public static int show(string spotId, AdType adType, AdAlignPosition alignPosition, AdValignPosition valignPosition) => 0;
}
