/*
 * Destroys its own game object when Death is called; nothing else.
 */
using UnityEngine;

public class BombExplosionEffectController : BaseControllerMonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void Death()
    {
        Destroy(gameObject);
    }
}
