/*
 * Launches firework shells from its child points once OnPlay has been called. Start records every
 * child as a launch point. Update then counts time and, every four seconds, instantiates
 * _character at a randomly chosen point.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 花火セットポイント
/// </summary>
public class HanabiPointController : MonoBehaviour
{
  /// <summary>
  /// 上げ玉セットする機体
  /// </summary>
  [SerializeField]
  private GameObject _character;

  /// <summary>
  /// MAX時間
  /// </summary>
  private float _maxVal = 4f;

  /// <summary>
  /// 現在時間
  /// </summary>
  private float _intVal;

  /// <summary>
  /// 上げ玉セットポイントリスト
  /// </summary>
  private List<GameObject> _shotPointList = new List<GameObject>();

  private bool _play;

  void Start ()
  {
    // 上げるポイントを取得してListに突っ込む
    foreach(Transform child in gameObject.transform)
    {
      _shotPointList.Add(child.gameObject);
    }
  }
  void Update ()
  {
    if(!_play)
    {
      return;
    }

    _intVal += Time.deltaTime;
    if(_maxVal <= _intVal)
    {
      Instantiate(_character, _shotPointList[Random.Range(0, _shotPointList.Count)].transform.position, Quaternion.identity);
      // Resetting to zero rather than subtracting drops any overshoot, so launches are always at
      // least four seconds apart.
      _intVal = 0;
    }
  }
  /// <summary>
  /// アニメーション終了
  /// </summary>
  public void OnPlay () 
  {
    _play = true;
  }
}
