/*
 * Destroys its GameObject after 60 Update calls, not necessarily in a row, that find the attached
 * ParticleSystem with no live particles.
 */
using UnityEngine;

public class ParticleCommon : MonoBehaviour {

	ParticleSystem myParticleSystem;

	public Camera psCamera;

	int pcount = 0;

	private void Awake()
	{
		myParticleSystem =GetComponent<ParticleSystem> ();
	}
	private void Start()
	{
	}
	private void Update()
	{
		if(null != myParticleSystem && myParticleSystem.particleCount == 0)
		{
			pcount++;
		}

		if(60 <= pcount)
		{
			pcount = 0;
			Destroy(gameObject);
		}
	}
}
