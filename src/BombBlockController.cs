/*
 * Bomb piece: it stays weightless until OnAnimationFinish hides its emblem object and lets it
 * fall. Break kills the Block-tagged objects around it, credits coins, score and the eraser count,
 * and then removes the bomb itself.
 */
using UnityEngine;
public class BombBlockController : BaseMonoBehaviour {
	
	////////////////////
	// Component
	////////////////////
	
	[SerializeField]
	protected SpriteRenderer _spriteRenderer;
	
	[SerializeField]
	protected Animator _spriteAnm;
	
	[SerializeField]
	private GameObject _monsyoObj;
	
	
	void Awake () {
		GetComponent<Rigidbody2D>().gravityScale = 0f; 
		
		SoundSystemManager.LoadSe("kiran", "Talnobex/kiran");
	}
	
	public void Break()
	{
		SoundSystemManager.PlaySe( "kiran", 5 );
		// Every Block-tagged collider in the circle dies with the bomb explosion type, staggered:
		// the first at 0, the second after DEAD_DELAY_TIME, the third after twice that.
		Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position,Common.BLOCK_BOMB_COLLIDER_CIRCLE);
		int countBlock = 0;
		
		float delayTime = 0.0f;
		foreach( Collider2D col in cols )
		{

			if ("Block" != col.gameObject.tag) {
				continue;
			}
			col.gameObject.GetComponent<BlockController>().Death(Common.BLOCK_TYPE_BOMB,delayTime);
			++countBlock;
			delayTime+=Common.DEAD_DELAY_TIME;
		}

		// The same count drives coins, score and the skill eraser tally; with no blocks in range,
		// all three receive 0.
		BaseModel<CoinModel>.Instance.SetBombCoin( countBlock );
        BaseModel<ScoreModel>.Instance.AdditionalBombScore( countBlock );
		SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SkillEraserBlockCount+=countBlock;
		
		Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.BombExplosionPrefab, transform.position, Quaternion.identity);
		
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		_spriteAnm.SetTrigger( "IsDead" );
		Invoke("DeadDestroy",0.3f );
		
	}
	
	
	protected void DeadDestroy()
	{
		Destroy(gameObject);
	}
	
	public void OnAnimationFinish()
	{
		_monsyoObj.SetActive( false );
		
		GetComponent<Rigidbody2D>().gravityScale = 1.0f;
	}
	
}
