/*
 * Reveals a character image and fades it to a new sprite. Play activates the hidden animation
 * object; FadeOut stores the next path and fires the Animator's IsFadeOut trigger, and
 * OnFadeAnimationFinish then loads that stored path through GameResourceManager into img.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterAnimationRootController : BaseSingletonEventControllerMonoBehaviour<CharacterAnimationRootController> {
  private Animator _anm = null;

  public Image img = null;

  [SerializeField]
  private GameObject _animationGameObject = null;

  private string _nextImagePath = null;

  /// <summary>
  /// Becomes true on the first SetSprite call and is never reset; read through IsSetSprite.
  /// </summary>
  private bool _setFlag = false;

  // Use this for initialization
  void Start () {
    _animationGameObject.SetActive(false);
    _anm = GetComponent<Animator>();
  }
	
	// Update is called once per frame
	void Update () {
	
	}

  public void Play() {
    _animationGameObject.SetActive(true);
  }

  public void FadeOut(string nextImagePath) {
    _nextImagePath = nextImagePath;
    _anm.SetTrigger("IsFadeOut");
  }

  public void OnFadeAnimationFinish() {
    SetSprite(_nextImagePath);
  }

  public void SetSprite(string imagePath) {
    _setFlag = true;
    img.sprite = SingletonMonoBehaviourFast<GameResourceManager>.Instance.GetResource(imagePath);
  }

  public bool IsSetSprite {
    get {
      return _setFlag;
    }
  }
}
