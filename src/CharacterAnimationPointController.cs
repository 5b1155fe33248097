/*
 * Shows the selected character and plays its animations. Awake caches the Animator and
 * SpriteRenderer, Start loads the character's middle-size image through GameResourceManager, and
 * the public calls only set animator triggers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラクターアニメーション用のアニメーションコントローラー
/// </summary>

public class CharacterAnimationPointController : BaseSingletonEventControllerMonoBehaviour<CharacterAnimationPointController>
{
	#region Private Variable Field

	private Animator _anm;

	[SerializeField]
	private Animator _anmEffect;	

	private SpriteRenderer _characterSprite;

	#endregion // Private Variable Field

    #region Run Command
    ////////////////////
    // Run Command
    ////////////////////

    protected override void Awake()
    {
		base.Awake();

		_anm = GetComponent<Animator>();

		_characterSprite = GetComponent<SpriteRenderer> ();

    }

	// リソース読み込みだから動的にロードしないとだめ
	public void Start()
	{
		// Relies on Awake having cached _characterSprite; the path comes from the selected
		// character's master data.
		_characterSprite.sprite = SingletonMonoBehaviourFast<GameResourceManager>.Instance.GetResource( SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.middleSizeFilePath);
	}
	
    #endregion
	
	#region Event Active Command
	////////////////////
	// Event Active Command
	////////////////////

	// 攻撃された時のアクションを再生させる
	public void AttackPlay( ){
		_anm.SetTrigger("IsAttack");
		// An attack drives both the character animator and the separate effect animator; the fades
		// drive only the character.
		_anmEffect.SetTrigger("IsAttack");
	}

	// 退場
	public void FadeOut ()
	{
		_anm.SetTrigger("IsFadeOut");
	}

	// 入場
	public void FadeIn ()
	{
		_anm.SetTrigger("IsFadeIn");
	}

	#endregion


}
