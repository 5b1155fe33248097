using UnityEngine;

public class AnimtionCharacter : MonoBehaviour {
	public GameObject characterOne;
	public float characterOneInterVal;
	public float characterOneMaxVal = 10f;

	// Use this for initialization
	void Start () {
		characterOne.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// The first appearance comes after characterOneMaxVal, 10 s by default, and later ones
		// every 10 to 15 s. This code never hides characterOne again.
		characterOneInterVal += Time.deltaTime;
		if (characterOneMaxVal <= characterOneInterVal) {
			characterOne.SetActive (true);
			characterOneMaxVal = Random.Range (10f, 15f);
			characterOneInterVal = 0;
		}
	}
}
