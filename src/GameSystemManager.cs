/*
 * Sets up process-wide game settings once. It keeps the selected character ID in memory, loads the
 * button sound effect, registers and shows a bottom-centred inline banner ad through
 * IMobileSdkAdsUnityPlugin, and sets the target frame rate to 60 in Start. Only the surviving
 * singleton object does this work, and it persists across scene loads.
 */
using UnityEngine;


public class GameSystemManager : SingletonMonoBehaviourFast<GameSystemManager> {
    private const string ANDROID_IMOBILE_BANNER_PID = "YOUR_IMOBILE_PUBLISHER_ID";
    private const string ANDROID_IMOBILE_BANNER_MID = "YOUR_IMOBILE_ANDROID_MEDIA_ID";
    private const string ANDROID_IMOBILE_BANNER_SID = "YOUR_IMOBILE_ANDROID_SPOT_ID";

    private const string IPHONE_IMOBILE_BANNER_PID = "YOUR_IMOBILE_PUBLISHER_ID";
    private const string IPHONE_IMOBILE_BANNER_MID = "YOUR_IMOBILE_IPHONE_MEDIA_ID";
    private const string IPHONE_IMOBILE_BANNER_SID = "YOUR_IMOBILE_IPHONE_SPOT_ID";

    /// <summary>
    /// Starts at 4 and lives only in this field, so each run begins at 4 unless other code assigns
    /// it.
    /// </summary>
    private int _selectCharacterId = 4;

    public int SelectCharacterId
    {
        get
        {
            return _selectCharacterId;
        }
        set
        {
            _selectCharacterId = value;
        }
    }

    protected override void Awake() {
        base.Awake();
        // Duplicates are destroyed before any setup, so the sound load and ad calls below run on
        // one object only.
        if(this != Instance) {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad (this.gameObject);

        // seのロード
        SoundSystemManager.LoadSe("button", "Se/SeDecision");

        // 広告
        string PUBLISHER_ID = ANDROID_IMOBILE_BANNER_PID;
        string MEDIA_ID = ANDROID_IMOBILE_BANNER_MID;
        string INLINE_SPOT_ID = ANDROID_IMOBILE_BANNER_SID;

        // Registration, start and show all use the same INLINE_SPOT_ID, taken with the publisher
        // and media IDs from the ANDROID_ constants.
        IMobileSdkAdsUnityPlugin.registerInline(PUBLISHER_ID, MEDIA_ID, INLINE_SPOT_ID);

        IMobileSdkAdsUnityPlugin.start(INLINE_SPOT_ID);

        // The landscape orientation is set on the plugin before show is called with the static ad
        // type.
        IMobileSdkAdsUnityPlugin.inlinieAdOrientation = IMobileSdkAdsUnityPlugin.ImobileSdkAdsInlineAdOrientation.Landscape;

        IMobileSdkAdsUnityPlugin.show(INLINE_SPOT_ID,
            IMobileSdkAdsUnityPlugin.AdType.Static,
            IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
            IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom
        );
    }

    // Use this for initialization
    void Start () {
        // Sets a target of 60 frames per second for the whole application.
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update () {
        
    }
}
