/*
 * Plays the character's attack animation whenever any 2D trigger collider enters this object, with
 * no filtering by tag or name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラクターアニメーション用のアニメーションコントローラー
/// </summary>

public class CharacterAttackPointController : BaseSingletonEventControllerMonoBehaviour<CharacterAttackPointController>
{
    #region Run Command
    ////////////////////
    // Run Command
    ////////////////////

    protected override void Awake()
    {
		base.Awake();
    }
	

	public void Start()
	{

	}
	
    #endregion


	#region Event Function
	////////////////////
	// Event Function
	////////////////////
	
	void OnTriggerEnter2D(Collider2D col){
		
		// Goes through the singleton Instance, so a CharacterAnimationPointController must exist.
		CharacterAnimationPointController.Instance.AttackPlay();

	}
	
	#endregion
	
}
