/*
 * Spawns title blocks at random shot points once LogicStart has been called. Update counts time
 * and, when it reaches the current interval, instantiates a TitleBlock at one of the points.
 * BlockMoveController then attaches the block there, and the next interval is drawn between 1 and
 * 2 seconds.
 */
using UnityEngine;

public class ShotController : MonoBehaviour
{
  public GameObject[] shotPointList;

  private float _intVal;
  /// <summary>
  /// Starts at 0, so the first block appears on the first frame after LogicStart.
  /// </summary>
  private float _maxVal;

  private bool _logicStartFlag;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start ()
    {
        _logicStartFlag = false;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update ()
    {
        if(!_logicStartFlag)
        {
            return;
        }

        _intVal += Time.deltaTime;
        if(_intVal >= _maxVal) 
        {
            
            GameObject go = shotPointList[Random.Range(0,shotPointList.Length)];
            GameObject instanceGameObject = (GameObject)Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.TitleBlock, go.transform.position, Quaternion.identity);
            instanceGameObject.GetComponent<BlockMoveController>().Initialize(go);
            _maxVal = Random.Range(1f, 2f);
            _intVal = 0;
        }
    }
    public void LogicStart ()
    {
        _logicStartFlag = true;
    }
}
