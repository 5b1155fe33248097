// Stand-in for the TypefaceAnimator text effect: no drawing; Play() fires onComplete after `duration` scaled seconds.
using UnityEngine;
using UnityEngine.Events;

public class TypefaceAnimator : MonoBehaviour
{
    public float duration = 1f;
    public UnityEvent onComplete = new UnityEvent();
    public bool isPlaying;
    float elapsed;

    public void Play() { isPlaying = true; elapsed = 0; }

    void Update()
    {
        if (!isPlaying || (elapsed += Time.deltaTime) < duration) return;
        isPlaying = false;
        onComplete.Invoke();
    }
}
