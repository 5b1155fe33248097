/*
 * Keeps one persistent instance that changes scenes behind a black fade. LoadLevel starts
 * TransScene, which fades a black image in, loads the scene, waits until it is loaded, then fades
 * a new image out and removes it. The black field holds the current image and acts as a busy flag,
 * so LoadLevel calls made during a fade are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
public class BlackFadeController : SingletonMonoBehaviourFast<BlackFadeController> {

	private GameObject black = null;

	/// <summary>
	/// Default fade length in seconds, used by the one-argument LoadLevel for each half of the
	/// transition.
	/// </summary>
	private float time = 1.1f;

	protected override void Awake()
	{
		//  他のシーンでもこのオブジェクトを呼び出したい時はAwakeではなくOnLevelWasLoadedと書いてもいいかも
		base.Awake();

		// A duplicate removes only this component and leaves its GameObject in place.
		if(this != Instance)
		{
			Destroy (this);
			return;
		}

		DontDestroyOnLoad(this.gameObject);
	}

	public void LoadLevel(string scene,float interval) {

		if (null != black) {
			return;
		}

		StartCoroutine (TransScene (scene,interval));

	}
	public void LoadLevel(string scene) {

		if (null != black) {
			return;
		}

		StartCoroutine (TransScene (scene, time));

	}

	private IEnumerator TransScene(string scene,float interval) {

		float time = 0.0f;

		RawImage raw = SetFadeObject();

		while(time <= interval) {
			// Alpha follows elapsed time over interval: with interval 1.1 and time 0.55, alpha is
			// 0.5.
			raw.color = new Color (0.0f, 0.0f, 0.0f, Mathf.Lerp(0.0f, 1.0f, time / interval));
			time +=Time.deltaTime;
			yield return 0;
		}

		Application.LoadLevel (scene);
		while(Application.loadedLevelName !=scene){
			yield return 0;
		}

		time = 0f;

		Destroy (black);

		raw = SetFadeObject();

		while(time <= interval) {
			raw.color = new Color (0.0f, 0.0f, 0.0f, Mathf.Lerp(1.0f, 0.0f, time / interval));
			time +=Time.deltaTime;
			yield return 0;
		}

		Destroy (black);
		black = null;
	}
	private RawImage SetFadeObject() {
		black = new GameObject ();
		black.name = "FadeObject";
		black.transform.SetParent(GameObject.Find ("FadeController/BlackCanvas").transform);
		RectTransform rec = black.AddComponent<RectTransform> ();
		rec.anchorMax = new Vector2 (1, 1);
		rec.anchorMin = new Vector2 (0, 0);
		rec.anchoredPosition = new Vector2 (0, 0);
		rec.localScale = new Vector3 (100, 100);
		RawImage image = black.AddComponent<RawImage> ();

		return image;
	}
}
