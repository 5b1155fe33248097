/*
 * Keeps one persistent instance that changes scenes by one of two transitions. With TYPE_BLACK, a
 * coroutine fades a black RawImage in, loads the scene, waits until it is loaded and fades a new
 * image out, with the black field acting as a busy flag. With any other type, both canvases are
 * shown, the scene name is stored and startTransition plays. The OnTransition callbacks then load
 * the stored scene, play finishTransition and hide the canvases again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeController : SingletonMonoBehaviourFast<FadeController> {

	public const int TYPE_EMT = 1;
	public const int TYPE_BLACK = 2;

	public GameObject emtCanvas;
	public GameObject blackCanvas;

	public EMTransition startTransition;
	public EMTransition finishTransition;

	private GameObject black = null;

	/// <summary>
	/// Scene stored by _EMTLoadLevel and read when the start transition completes.
	/// </summary>
	public string sceneName = string.Empty;

	private float time = 1.1f;

	protected override void Awake()
	{
		//  他のシーンでもこのオブジェクトを呼び出したい時はAwakeではなくOnLevelWasLoadedと書いてもいいかも
		base.Awake();

		// Only the first instance is kept. A later copy removes its object, and the survivor
		// persists across scene loads.
		if(this != Instance)
		{
			Destroy (this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		// Both canvases stay hidden until a transition shows them.
		emtCanvas.SetActive(false);
		blackCanvas.SetActive(false);
	}

	void Update () {
	
	}

	public void OnTransitionStart()
	{
		startTransition.Play ();
	}

	/// <summary>
	/// Runs after startTransition finishes; it loads sceneName and waits for it before playing the
	/// closing transition.
	/// </summary>
	public void OnTransitionComplete()
	{
		StartCoroutine(_FadeOutPlay (sceneName));
	}

	private IEnumerator _FadeOutPlay(string scene)
	{
		Application.LoadLevel (scene);

		while(Application.loadedLevelName !=scene){
			yield return 0;
		}	

		finishTransition.Play ();
	}

	public void OnFinishTransitionComplete()
	{
		emtCanvas.SetActive(false);
		blackCanvas.SetActive(false);
	}

	private void _EMTLoadLevel(string scene)
	{
		emtCanvas.SetActive(true);
		blackCanvas.SetActive(true);
		sceneName = scene;

		startTransition.Play ();
	}

	public void LoadLevel(string scene,int type,float interval) {

		// Only the black fade checks the busy flag; any other type value, including TYPE_EMT,
		// takes the transition path.
		if (type == TYPE_BLACK) {
			if (null != black) {
				return;
			}

			StartCoroutine (_TransScene (scene,interval));
		} else {
			_EMTLoadLevel (scene);
		}

	}
	public void LoadLevel(string scene,int type) {

		if (type == TYPE_BLACK) {
			if (null != black) {
				return;
			}

			StartCoroutine (_TransScene (scene, time));
		} else {
			_EMTLoadLevel (scene);
		}
	}

	private IEnumerator _TransScene(string scene,float interval) {

		emtCanvas.SetActive(true);
		blackCanvas.SetActive(true);

		float time = 0.0f;

		RawImage raw = SetFadeObject();

		while(time <= interval) {
			raw.color = new Color (0.0f, 0.0f, 0.0f, Mathf.Lerp(0.0f, 1.0f, time / interval));
			time +=Time.deltaTime;
			yield return 0;
		}

		Application.LoadLevel (scene);
		while(Application.loadedLevelName !=scene){
			yield return 0;
		}

		time = 0f;

		// The first fade image is removed, and a new one is built under the canvas for the
		// fade-out.
		Destroy (black);

		raw = SetFadeObject();

		while(time <= interval) {
			raw.color = new Color (0.0f, 0.0f, 0.0f, Mathf.Lerp(1.0f, 0.0f, time / interval));
			time +=Time.deltaTime;
			yield return 0;
		}

		Destroy (black);
		black = null;

		emtCanvas.SetActive(false);
		blackCanvas.SetActive(false);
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
