using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns copies of _characterHome at a random child point: the first after 8 seconds, then every
/// 10 seconds.
/// </summary>
public class HomeShotPointController : MonoBehaviour
{
	// キャラ
	[SerializeField]
	private GameObject _characterHome;

	// 発射時間
	private float _intVal;
	// 発射間隔
	private float _maxVal = 8.0f;

	// 生成位置の配列
	private List<GameObject> _shotPointList = new List<GameObject>();

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start ()
	{
		// 子供のゲームオブジェクトを追加
		foreach (Transform child in this.gameObject.transform)
		{
			// Spawn points are the children present at Start; children added later are never used.
			_shotPointList.Add(child.gameObject);
		}
	}
    
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update ()
	{
		// タイムカウント
		_intVal += Time.deltaTime;
	
		if (_maxVal <= _intVal)
		{
			// 時間ぴったり
			// クローン生成
			Instantiate(this._characterHome, this._shotPointList[Random.Range(0, this._shotPointList.Count)].transform.position, Quaternion.identity);

			// カウント初期化
			_maxVal = 10f;
			// Resets to zero instead of subtracting, so any time over the interval is dropped.
			_intVal = 0f;
		}
	}

	/// <summary>
	/// Anything that collides with this object is destroyed.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D col)
	{
		Destroy(col.gameObject);
	}

}
