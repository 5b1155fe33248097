using System;

/// <summary>
/// サウンドシステム管理
/// </summary>
public class SoundSystemManager : SingletonMonoBehaviourFast<SoundSystemManager>
{

    /// <summary>
    /// BGM/SE.
    /// </summary>
    private enum eType
    {
        Bgm,
        Se,
    };

    /// <summary>
    /// SE は同時再生を行うため、チャンネル数を指定して管理できるようにしておく.
    /// </summary>
    private const int SE_CHANNEL = 6;

    /// <summary>
    /// Handle returned by the native Android audio load in Start; PlayChain plays this sound and
    /// ignores the "chain" entry in the SE pool.
    /// </summary>
    int _vanishSoundId;

    /// <summary>
    /// BGM/SE 再生用ゲームオブジェクト.
    /// </summary>
    private UnityEngine.GameObject _object;


    /// <summary>
    /// BGM 再生用.
    /// </summary>
    private UnityEngine.AudioSource _sourceBgm;

    /// <summary>
    /// SE チャンネルの指定なし(おまかせ)の場合の SE 再生用.
    /// </summary>
    private UnityEngine.AudioSource _sourceSeDefault;

    /// <summary>
    /// SE チャンネル指定用.
    /// </summary>
    private UnityEngine.AudioSource[] _sourceSeArray;

    /// <summary>
    /// BGM 用のデータを保持する辞書.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, _Data> _poolBgm = new System.Collections.Generic.Dictionary<string, _Data>();

    /// <summary>
    /// SE 用のデータを保持する辞書.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, _Data> _poolSe = new System.Collections.Generic.Dictionary<string, _Data>();

    /// <summary>
    /// One loaded sound: the key it is registered under, its path relative to Resources, and the
    /// clip. Clip is null when nothing is found at that path.
    /// </summary>
    private class _Data
    {
        public string Key;
        public string ResName;
        public UnityEngine.AudioClip Clip;

        public _Data(string key, string res)
        {
            this.Key = key;
            // Every resource name is prefixed with "Sounds/", so "Se/SeVanish" loads
            // "Sounds/Se/SeVanish".
            this.ResName = "Sounds/" + res;
            this.Clip = UnityEngine.Resources.Load(this.ResName) as UnityEngine.AudioClip;
        }
    }

    /// <summary>
    /// Static, so it is shared by all instances and survives scene loads. It is set only after Play
    /// has been called and is never cleared by StopBgm.
    /// </summary>
    private static string _activeBgmKey = null;

    protected override void Awake()
    {
        base.Awake();
        // A duplicate created by loading a scene again destroys itself here and returns before the
        // channel array is replaced.
        if (this != SingletonMonoBehaviourFast<SoundSystemManager>.Instance)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        // The channel array is allocated before any AudioSource is created, because
        // _GetAudioSource fills it the first time it is called.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        // チェンネル数を指定
        _sourceSeArray = new UnityEngine.AudioSource[SE_CHANNEL];
    }

    /// <summary>
    /// プール及びSEロード
    /// </summary>
    private void Start()
    {
        // The native pool is made with a single stream, so the vanish sound cannot overlap with
        // itself.
        AndroidNativeAudio.makePool(1);
        _vanishSoundId = AndroidNativeAudio.load("Talnobex/SeVanish.wav");
        LoadSe ("chain", "Se/SeVanish");
    }
    /// <summary>
    /// 現在再生中の BGM のキーを返す.
    /// </summary>
    /// <returns>The active bgm key.</returns>
    public static string GetActiveBgmKey()
    {
        return _activeBgmKey;
    }

    /// <summary>
    /// チャンネルを指定して、AudioSource を取得.
    /// </summary>
    /// <returns>The audio source.</returns>
    /// <param name="type">Type.</param>
    /// <param name="channel">Channel.</param>
    private UnityEngine.AudioSource _GetAudioSource(eType type, int channel = -1)
    {
        // The sources are created lazily on the first request and rebuilt if the "Sound" object
        // has been destroyed. The setup adds one source for BGM, one for default SE and SE_CHANNEL
        // more, eight in all.
        if (null == _object)
        {
            // UnityEngine.Object.DontDestroyOnLoad() を呼び出すので、
            // 毎回 new する
            _object = new UnityEngine.GameObject("Sound");
            UnityEngine.Object.DontDestroyOnLoad(_object);
            _sourceBgm = _object.AddComponent<UnityEngine.AudioSource>();
            _sourceSeDefault = _object.AddComponent<UnityEngine.AudioSource>();
            // SE チャンネル指定用も使えるように
            for(int i = 0; i < SE_CHANNEL; i++)
            {
                _sourceSeArray[i] = _object.AddComponent<UnityEngine.AudioSource>();
            }
        }
        // Bgm または Se のデフォルトの場合は、共通処理で返す
        if (eType.Bgm == type)
        {
            return _sourceBgm;
        }
        else if (0 <= channel && channel < SE_CHANNEL)
        {
            // SE のチャンネルに関する処理
            return _sourceSeArray[channel];
        }
        else
        {
            // SE のデフォルトに関する処理
            return _sourceSeDefault;
        }
    }

    /// <summary>
    /// BGM のピッチを設定.
    /// </summary>
    /// <param name="pitch">Pitch.</param>
    public static void SetPitchBgm(float pitch)
    {
        // _GetAudioSource creates the sources on demand, so in practice this check does not return
        // null.
        if (null == SoundSystemManager.Instance._GetAudioSource(eType.Bgm))
        {
            return;
        }
        SoundSystemManager.Instance._GetAudioSource(eType.Bgm).pitch = pitch;
    }

    /// <summary>
    /// BGM の音量を設定.
    /// </summary>
    /// <param name="volume">Volume.</param>
    public static void SetBgmVolume(float volume)
    {
        SoundSystemManager.Instance._GetAudioSource(eType.Bgm).volume = volume;
    }

    /// <summary>
    /// SE の音量を設定(デフォルト及び全チャンネル).
    /// </summary>
    /// <param name="volume">Volume.</param>
    public static void SetSeVolume(float volume)
    {
        UnityEngine.AudioSource as_ = SoundSystemManager.Instance._GetAudioSource(eType.Se, -1);
        if (null != as_)
        {
            as_.volume = volume;
        }
        for (int i = 0; i < SE_CHANNEL; i++)
        {
            as_ = SoundSystemManager.Instance._GetAudioSource(eType.Se, i);
            if (null != as_)
            {
                as_.volume = volume;
            }
        }
    }

    /// <summary>
    /// BGM の読み込み.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="resName">Res name.</param>
    public static void LoadBgm(string key, string resName)
    {
        SoundSystemManager.Instance._LoadBgm(key, resName);
    }
    
    /// <summary>
    /// SE の読み込み.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="resName">Res name.</param>
    public static void LoadSe(string key, string resName)
    {
        SoundSystemManager.Instance._LoadSe(key, resName);
    }
    
    /// <summary>
    /// BGM の読み込み.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="resName">Res name.</param>
    private void _LoadBgm(string key, string resName)
    {
        // 登録済みなら削除してリロード
        if (true == this._poolBgm.ContainsKey(key))
        {
            // Re-registering a key replaces its entry and loads the clip from Resources again, so
            // Add never throws on a duplicate key.
            this._poolBgm.Remove(key);
        }
        this._poolBgm.Add(key, new _Data(key, resName));
    }

    /// <summary>
    /// SE の読み込み.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="resName">Res name.</param>
    private void _LoadSe(string key, string resName)
    {
        // 登録済みなら削除してリロード
        if (true == this._poolSe.ContainsKey(key))
        {
            this._poolSe.Remove(key);
        }
        this._poolSe.Add(key, new _Data(key, resName));
    }
    
    /// <summary>
    /// BGM の再生.
    /// </summary>
    /// <returns>The bgm.</returns>
    /// <param name="key">Key.</param>
    public static bool PlayBgm(string key)
    {
        return SoundSystemManager.Instance._PlayBgm(key);
    }
    
    /// <summary>
    /// BGM の再生.
    /// </summary>
    /// <returns>The bgm.</returns>
    /// <param name="key">Key.</param>
    private bool _PlayBgm(string key)
    {
        if (false == this._poolBgm.ContainsKey(key)){
            // 登録なし
            return false;
        }

        // 再生前にまず停止
        _StopBgm();
        
        // BGM ループを毎回設定
        _Data data = this._poolBgm[key];
        UnityEngine.AudioSource as_ = _GetAudioSource(eType.Bgm);
        as_.loop = true;
        as_.clip = data.Clip;
        as_.pitch = 1.0f;
        // The volume is read from the user config on every call, so a value set with SetBgmVolume
        // lasts only until the next PlayBgm.
        as_.volume = BaseModel<UserModel>.Instance.GetUserConfigDto().bgmVolume;

        as_.Play();
        _activeBgmKey = key;
        return true;
    }
    
    /// <summary>
    /// BGM の停止.
    /// </summary>
    /// <returns>The bgm.</returns>
    public static bool StopBgm()
    {
        return SoundSystemManager.Instance._StopBgm();
    }
    
    /// <summary>
    /// BGM の停止.
    /// </summary>
    /// <returns>The bgm.</returns>
    private bool _StopBgm()
    {
        UnityEngine.AudioSource as_ = _GetAudioSource(eType.Bgm);
        as_.Stop();
        // This always returns true, even when nothing was playing.
        return true;
    }

    /// <summary>
    /// SE の再生(channel 未指定).
    /// </summary>
    /// <returns>The se.</returns>
    /// <param name="key">Key.</param>
    public static bool PlaySe(string key, int channel = -1)
    {
        return SoundSystemManager.Instance._PlaySe(key, channel);
    }


    /// <summary>
    /// SE の再生(channel 未指定).
    /// </summary>
    /// <returns>The se.</returns>
    /// <param name="key">Key.</param>
    /// <param name="channel">Channel.</param>
    private bool _PlaySe(string key, int channel = -1)
    {
        if (false == this._poolSe.ContainsKey(key)){
            // 登録なし
            return false;
        }
        _Data data = this._poolSe[key];

        // A channel source plays one clip at a time, and a new call on the same channel cuts off
        // the previous sound.
        if (0 <= channel && channel < SE_CHANNEL)
        {
            // SE チャンネル指定
            UnityEngine.AudioSource as_ = _GetAudioSource(eType.Se, channel);
            as_.clip = data.Clip;
            as_.volume = BaseModel<UserModel>.Instance.GetUserConfigDto().seVolume;
            as_.Play();
        }
        else
        {
            // SE デフォルト
            UnityEngine.AudioSource as_ = _GetAudioSource(eType.Se, -1); // 引数チャンネルに -1 を設定しないと上書きされてしまう
            as_.volume = BaseModel<UserModel>.Instance.GetUserConfigDto().seVolume;
            // PlayOneShot lets several sounds overlap on the default source. Setting the volume
            // changes it for all of them, including sounds that are already playing.
            as_.PlayOneShot(data.Clip);
        }
        return true;
    }

    /// <summary>
    /// セルが消える時の音.
    /// </summary>
    public static void PlayChain()
    {
        SoundSystemManager.Instance._PlayChain();
    }

    private void _PlayChain()
    {
        // The native call takes the handle loaded in Start and the user's effect volume. The other
        // values are passed through as they are.
        AndroidNativeAudio.play(_vanishSoundId, BaseModel<UserModel>.Instance.GetUserConfigDto().seVolume, -1f, 1, 0, 1f);
    }
}
