using UnityEngine;

/// <summary>
/// OnOpen and OnClose need Start to have run first, because _anm is fetched there.
/// </summary>
public class DialogController : BaseMonoBehaviour {
  private Animator _anm;

	// Use this for initialization
  void Start () {
    _anm = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

  public void OnOpen() {
    _anm.SetTrigger("IsOpen");
  }

  public void OnClose() {
    _anm.SetTrigger("IsClose");
  }
}
