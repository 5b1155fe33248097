// Stand-in for the EMTransition screen transition: no drawing; Play() fires onTransitionComplete after `duration` scaled seconds.
using UnityEngine;
using UnityEngine.Events;

public class EMTransition : MonoBehaviour
{
    public float duration = 1f;
    public UnityEvent onTransitionComplete = new UnityEvent();
    public bool isPlaying;
    float elapsed;

    public void Play() { isPlaying = true; elapsed = 0; }

    void Update()
    {
        if (!isPlaying || (elapsed += Time.deltaTime) < duration) return;
        isPlaying = false;
        onTransitionComplete.Invoke();
    }
}
