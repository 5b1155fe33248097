/*
 * Fires the Animator's IsPlay trigger at random intervals between _maxMinVal and _maxMaxVal
 * seconds.
 */
using UnityEngine;

public class KyojinController : MonoBehaviour
{
    Animator _anm;

    [SerializeField]
    float _maxMinVal = 5.0f;
    [SerializeField]
    float _maxMaxVal = 5.0f;
    float _intVal = 0.0f;
    float _maxVal = 5.0f;

    // Use this for initialization
    void Start()
    {
        _anm = GetComponent<Animator>();

        _maxVal = UnityEngine.Random.Range(_maxMinVal, _maxMaxVal);

    }
	
    // Update is called once per frame
    void Update()
    {
        _intVal += Time.deltaTime;

        if (_intVal >= _maxVal)
        {
            _anm.SetTrigger("IsPlay");

            // With both defaults at 5, the interval is always 5 seconds. Each trigger draws a new
            // interval and resets the counter.
            _maxVal = UnityEngine.Random.Range(_maxMinVal, _maxMaxVal);

            _intVal = 0.0f;
        }
    }
}
