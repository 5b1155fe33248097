/*
 * Keeps one persistent set of effect and block prefabs that survives scene loads. Each property
 * returns the inspector-assigned prefab if one is set. Otherwise it loads the prefab from
 * Resources and caches it in the backing field, so later reads skip the load. PointObjectNormal
 * has no such fallback. Awake keeps only the first instance alive and warms two effect prefabs
 * early.
 */
using UnityEngine;

/// <summary>
/// プレハブの管理する.
/// </summary>
public class PrefabsManager : SingletonMonoBehaviourFast<PrefabsManager>
{

    /// <summary>
    /// NormalBlockが消えた時のエフェクトのプレハブ.
    /// </summary>
    [SerializeField]
    private GameObject _airExplosionPrefab = null;

    /// <summary>
    /// BombBlockが消えた時のエフェクトのプレハブ.
    /// </summary>
    [SerializeField]
    private GameObject _bombExplosionPrefab = null;
    
    /// <summary>
    /// BigBlockが消えた時のエフェクトのプレハブ.
    /// </summary>
    [SerializeField]
    private GameObject _bigExplosionPrefab;

    /// <summary>
    /// RainbowBlockが消えた時のエフェクトのプレハブ.
    /// </summary>
    [SerializeField]
    private GameObject _rainbowExplosionPrefab;

    /// <summary>
    /// ChangeColorBlockが消えた時のエフェクトのプレハブ.
    /// </summary>
    [SerializeField]
    private GameObject _changeColorExplosionPrefab;

    /// <summary>
    /// BombBlockが画面外に出た時のエフェクトのプレハブ.
    /// </summary>
    private GameObject _bombSkillPrefab;

    /// <summary>
    /// These fields, like _rainbowBlock, have no SerializeField and start out null. BombBlock,
    /// BigBlock and RainbowBlock therefore load from Resources on first access.
    /// </summary>
    private GameObject _bombBlock;
    
    private GameObject _bigBlock;

	private GameObject _rainbowBlock;

    /// <summary>
    /// Set only in the inspector. PointObjectNormal returns it unchanged, so it is null when
    /// unassigned.
    /// </summary>
    [SerializeField]
    private GameObject _pointObjectNormal;
    
	[SerializeField]
	private GameObject _titleBlock = null;
    
    /// <summary>
    /// 制限時間が0になったときに出るエフェクトのプレハブ
    /// </summary>
    [SerializeField]
    private GameObject _lastExplosionPrefab = null;

	/// <summary>
	/// Any later copy destroys its own object and returns before preloading, so the surviving
	/// instance holds the only cache.
	/// </summary>
	protected override void Awake()
	{
		base.Awake ();
		
		// シーンを跨いでも削除されないようにする
		// 基底クラスの定義
		if (this != SingletonMonoBehaviourFast<PrefabsManager>.Instance)
		{
			Destroy (this.gameObject);
			return;
		}
		
		DontDestroyOnLoad (this.gameObject);

        // 初回ロードではスキルのエフェクト音がなるのでここで読み込む
        GameObject preloadedPrefab = this.LastExplosionPrefab;
        // Reading these properties triggers their lazy loads. The local is only a target for the
        // reads, and it puts both explosion prefabs in memory before first use.
        preloadedPrefab = this.AirExplosionPrefab;
	}

	public GameObject AirExplosionPrefab {
		get {
			// Unity's overloaded == also treats a destroyed object as null. If Resources.Load
			// finds nothing, or the asset is not a GameObject, "as" yields null and the load runs
			// again on the next read.
			if (null == this._airExplosionPrefab) {
				this._airExplosionPrefab = Resources.Load ("Prefabs/Effect/NormalExplosionEffect") as GameObject;
			}
			return this._airExplosionPrefab;
		}
	}
	
	public GameObject BombExplosionPrefab {
		get {
			if (null == this._bombExplosionPrefab) {
				this._bombExplosionPrefab = Resources.Load ("Prefabs/Effect/BombExplosionEffect") as GameObject;
			}
			return this._bombExplosionPrefab;
		}
	}
	
	public GameObject BigExplosionPrefab {
		get {
			if (null == this._bigExplosionPrefab)
			{
				this._bigExplosionPrefab = Resources.Load("Prefabs/3710Effect/Damage/EffectRoot") as GameObject;
			}
			return this._bigExplosionPrefab;
		}
	}

	public GameObject RainbowExplosionPrefab {
		get {
			if (null == this._rainbowExplosionPrefab) {
				this._rainbowExplosionPrefab = Resources.Load ("Prefabs/Effect/RainbowExplosionEffect") as GameObject;
			}
			return this._rainbowExplosionPrefab;
		}
	}

    public GameObject ChangeColorExplosionPrefab {
		get {
			if (null == this._changeColorExplosionPrefab) {
				this._changeColorExplosionPrefab = Resources.Load ("Prefabs/Effect/ChangeColorExplosionEffect") as GameObject;
			}
			return this._changeColorExplosionPrefab;
		}
	}
	public GameObject BombSkillPrefab {
        get {
            if (null == this._bombSkillPrefab) {
                this._bombSkillPrefab = Resources.Load ("Prefabs/Skill/Bomb") as GameObject;
            }
            return this._bombSkillPrefab;
        }
    }
	
	public GameObject BombBlock {
		get {
			if (null == this._bombBlock) {
				this._bombBlock = Resources.Load ("Prefabs/Block/BombBlock") as GameObject;
			}
			return this._bombBlock;
		}
	}
	
	public GameObject BigBlock {
		get {
			if (null == this._bigBlock) {
				this._bigBlock = Resources.Load ("Prefabs/Block/BigBlock") as GameObject;
			}
			return this._bigBlock;
		}
	}

	public GameObject RainbowBlock {
		get {
			if (null == this._rainbowBlock) {
				this._rainbowBlock = Resources.Load ("Prefabs/Block/RainbowBlock") as GameObject;
			}
			return this._rainbowBlock;
		}
	}

    public GameObject PointObjectNormal {
        get {
            return _pointObjectNormal;
        }
    }
    
	public GameObject TitleBlock {
		get {
			if (null == this._titleBlock)
			{
				this._titleBlock = Resources.Load("Prefabs/Title/Block") as GameObject;
				// Logs the loaded result, which is null when the path holds no GameObject prefab.
				LogUtil.Log(_titleBlock);
			}
			return this._titleBlock;
		}
	}
    
	public GameObject LastExplosionPrefab
    {
        get {
            if (null == this._lastExplosionPrefab)
            {
                this._lastExplosionPrefab = Resources.Load("Prefabs/3710Effect/LastEffectRoot") as GameObject;
            }
            return this._lastExplosionPrefab;
        }
    }
}
