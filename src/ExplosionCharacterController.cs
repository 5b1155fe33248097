/*
 * Removes its GameObject four seconds after Start, through a delayed Death call looked up by name.
 */
using UnityEngine;

public class ExplosionCharacterController : MonoBehaviour
{
    public ExplosionCharacterController()
	{
	}
    
	// Use this for initialization
	void Start ()
	{
        Invoke("Death", 4.0f);
	}

	private void Death()
	{
		GameObject.Destroy(this.gameObject);
    }

}
