/*
 * Shows the gacha result card. Play, allowed only from IDLE, reads the GachaPlayEventDto kept on
 * GachaAnimationController, fills in name, rarity frame, rarity markers and message, the new badge
 * and character image, then enters PLAY, whose callback moves GachaController to RESULT. Rotate
 * plays the jingle and, from PLAY, reveals the result and enters ROTATE, which spins the effect
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaResultAnimationController : BaseSingletonEventControllerMonoBehaviour<GachaResultAnimationController> {
  [SerializeField]
  private GameObject _forward = null;
  [SerializeField]
  private GameObject _result = null;
  [SerializeField]
  private GameObject _backButton = null;

  [SerializeField]
  private GameObject[] _rareList = null;
  [SerializeField]
  private Sprite[] _frameList = null;
  [SerializeField]
  private GameObject[] _rareMessageList = null;

  [SerializeField]
  private Image _characterImage = null;
  [SerializeField]
  private Image _frameImage = null;

  [SerializeField]
  private Text _name = null;

  [SerializeField]
  private GameObject _newMessageImageObject = null;

  [SerializeField]
  private GameObject _effect = null;

  enum State {
    IDLE,
    PLAY,
    ROTATE,
  }

  private readonly StateMachine<State> stateMachine = new StateMachine<State>();

  /// <summary>
  /// States are registered in Awake so they exist before Start sets IDLE and before Play is
  /// reached; PLAY gets InitializePlay and ROTATE gets UpdateRotate.
  /// </summary>
  protected override void Awake() {
    base.Awake();
    stateMachine.Add(State.IDLE);
    stateMachine.Add(State.PLAY, InitializePlay);
    stateMachine.Add(State.ROTATE, null, UpdateRotate);
  }

  // Use this for initialization
  void Start() {
    _forward.SetActive(false);
    _result.SetActive(false);
    _backButton.SetActive(false);

    stateMachine.SetState(State.IDLE);
  }

  // Update is called once per frame
  void Update() {
    stateMachine.Update();
  }

  private void UpdateRotate() {
    // Scaled by frame time, this turns 10 degrees per second around z; a 0.5 s frame adds 5
    // degrees.
    _effect.transform.Rotate(new Vector3(0f, 0f, 10f) * Time.deltaTime);
  }

  private void InitializePlay() {
    // Moves GachaController from PLAY to RESULT; its guard ignores the call in other states.
    BaseSingletonEventControllerMonoBehaviour<GachaController>.Instance.OnResult();
  }

  public void Play() {
    if (stateMachine.GetStateKey() != State.IDLE) {
      return;
    }
    _forward.SetActive(true);

    var gachaPlayEventDto  = BaseSingletonEventControllerMonoBehaviour<GachaAnimationController>.Instance.gachaPlayEventDto;
    var masterCharacterDto = BaseModel<CharacterModel>.Instance.GetMasterCharacterDtoById(gachaPlayEventDto.characterId);

    _name.text = masterCharacterDto.characterName;
    _SetFrame(masterCharacterDto.rarityId);
    _SetRare(masterCharacterDto.rarityId);

    // Hidden first so a duplicate result never keeps an earlier badge.
    _newMessageImageObject.SetActive(false);
    if (gachaPlayEventDto.status == Common.GACHA_GIVING_ITEM_STATUS_NEW) {
      _newMessageImageObject.SetActive(true);
    }

    _characterImage.sprite = SingletonMonoBehaviourFast<GameResourceManager>.Instance.GetResource(masterCharacterDto.middleSizeFilePath);

    stateMachine.SetState(State.PLAY);
  }

  /// <summary>
  /// For rareCount 3, hides all markers and messages, then shows _rareList[0..2] and
  /// _rareMessageList[2]; counts above _rareList's length throw, and only 1 to 5 show a message.
  /// </summary>
  private void _SetRare(int rareCount) {
    foreach (var rare in _rareList) {
      rare.SetActive(false);
    }
    foreach (var rareMessage in _rareMessageList) {
      rareMessage.SetActive(false);
    }

    for (int i = 0; i < rareCount; i++) {
      _rareList[i].SetActive(true);
    }
    switch (rareCount) {
    case 1: _rareMessageList[0].SetActive(true); break;
    case 2: _rareMessageList[1].SetActive(true); break;
    case 3: _rareMessageList[2].SetActive(true); break;
    case 4: _rareMessageList[3].SetActive(true); break;
    case 5: _rareMessageList[4].SetActive(true); break;
    }
  }

  /// <summary>
  /// Only rarity 1 to 5 picks frame index rare-1; any other value keeps the previous sprite.
  /// </summary>
  private void _SetFrame(int rare) {
    switch(rare) {
    case 1: _frameImage.sprite = _frameList[0]; break;
    case 2: _frameImage.sprite = _frameList[1]; break;
    case 3: _frameImage.sprite = _frameList[2]; break;
    case 4: _frameImage.sprite = _frameList[3]; break;
    case 5: _frameImage.sprite = _frameList[4]; break;
    }
  }

  public void Rotate() {
    SoundSystemManager.PlaySe("jingleGacha");
    // The jingle plays before the state check, so it sounds even when the call is ignored.
    if (stateMachine.GetStateKey() != State.PLAY) {
      return;
    }
    _result.SetActive(true);
    stateMachine.SetState(State.ROTATE);
  }
}
