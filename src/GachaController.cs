/*
 * Runs the gacha screen. Start sets up the gacha BGM and sound effects, shows the user's coins and
 * disables the play button when GachaModel says a pull is unaffordable. OnPlay draws a result,
 * records a new or duplicate character, deducts the cost and dispatches GACHA_PLAY; states then go
 * IDLE to PLAY, PLAY to RESULT in OnResult, and back to IDLE in OnIdle, each guard ignoring
 * out-of-order calls.
 */
using UnityEngine;

public class GachaController : BaseSingletonEventControllerMonoBehaviour<GachaController> {
  public const string GACHA_IDLE = "gachaIdle";
  public const string GACHA_PLAY = "gachaPlay";

  enum State {
    IDLE,
    PLAY,
    RESULT
  }

  private readonly StateMachine<State> stateMachine = new StateMachine<State>();

    // Use this for initialization
  void Start() {
    stateMachine.Add(State.IDLE);
    stateMachine.Add(State.PLAY);
    stateMachine.Add(State.RESULT);
    stateMachine.SetState(State.IDLE);

    // Loads and starts the gacha track only when it isn't already the active BGM, so a scene
    // reload keeps it playing without restarting.
    if (SoundSystemManager.GetActiveBgmKey() != "gacha") {
      SoundSystemManager.LoadBgm("gacha", "Bgm/famipop");
      SoundSystemManager.PlayBgm("gacha");
    }

    SoundSystemManager.LoadSe("gacha", "Se/SeGacha");
    SoundSystemManager.LoadSe("jingleGacha", "Se/JingleGacha");

    BaseView<GachaGameMoneyView>.Instance.SetGameMoney(BaseModel<UserModel>.Instance.GetUserDto().gameMoney);

    if (!BaseModel<GachaModel>.Instance.IsGachaPlay()) {
      LogUtil.Log("コインが足りていません。");
      BaseView<GachaPlayView>.Instance.SetGachaPlayDisable();
    }
  }

  // Update is called once per frame
  void Update() {

  }

  public void OnPlay() {
    if (stateMachine.GetStateKey() != State.IDLE) {
      return;
    }

    if (!BaseModel<GachaModel>.Instance.IsGachaPlay()) {
      LogUtil.Log("ガチャに必要なお金がありません。");
      return;
    }

    var masterGachaDto = BaseModel<GachaModel>.Instance.GetGachaResult();
    var userCharacterDto = BaseModel<UserModel>.Instance.GetUserCharacterDtoByCharacterId(masterGachaDto.characterId);
    // Defaults to duplicate; only a character the user doesn't own yet is inserted and marked new.
    var status = Common.GACHA_GIVING_ITEM_STATUS_DUPRICATE;
    if (userCharacterDto == null) {
      // 未取得
      BaseModel<UserModel>.Instance.InserUserCharacterDto(masterGachaDto.characterId);
      status = Common.GACHA_GIVING_ITEM_STATUS_NEW;
    }
    // The cost is deducted for new and duplicate results alike.
    BaseModel<UserModel>.Instance.UpdateGameMoney(-Common.GACHA_PLAY_GAMEMONEY);

    var gachaPlayEventDto = new GachaPlayEventDto();
    gachaPlayEventDto.characterId = masterGachaDto.characterId;
    gachaPlayEventDto.status = status;

	LogUtil.Log ("dpask@psa@pofjsi:op");
    dispatch(GACHA_PLAY, gachaPlayEventDto);
    stateMachine.SetState(State.PLAY);
  }

  public void OnResult() {
    if (stateMachine.GetStateKey() != State.PLAY) {
      return;
    }
    stateMachine.SetState(State.RESULT);
  }

  public void OnIdle() {
    // The scene reload is requested before the state check, so it happens even outside RESULT.
    SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Gacha", FadeController.TYPE_BLACK);
    if (stateMachine.GetStateKey() != State.RESULT) {
      return;
    }
    dispatch(GACHA_IDLE);
    stateMachine.SetState(State.IDLE);
	
  }

  public void OnHome() {
    SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Home", FadeController.TYPE_EMT);
  }

  public void OnButtonSound() {
    SoundSystemManager.PlaySe("button");
  }
}
