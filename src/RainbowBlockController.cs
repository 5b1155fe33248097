/*
 * Rainbow block variant. On Start it goes straight into BLOCK with fixed gravity and no push,
 * shows the first of its own sprites with the rainbow sprite number, and takes rainbow coin and
 * score values. Triggers relaunch it, recolor it or kill it at a delete line, and its death ends
 * in a plain Destroy.
 */
using UnityEngine;

/// <summary>
/// <para>ブロックのステート</para>
/// </summary>

public class RainbowBlockController : BlockController
{
	#region Current Function
	////////////////////
	// Game Life Function(Private)
	////////////////////
	
	
	void Start(){
		//ステート管理
		stateMachine.Add(BlockController.State.MOVE,null,UpdateMove,null);
		stateMachine.Add(BlockController.State.BLOCK,InitializeBlock,null,null);
		
		//移動開始
		stateMachine.SetState(BlockController.State.BLOCK);

		// Not drawn from fixedBlockSpriteList like the other blocks; the sprite comes from the
		// sprites array set on this object.
		spriteNumber = Common.RAINBOW_SPRITE_NUMBER;

		_spriteRenderer.sprite = sprites[0];
		
		blockNumber = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.GetBlockUniqueNumber();

		blockType = Common.BLOCK_TYPE_RAINBOW;
		
		blockBaseCoinValue = Common.BLOCK_TYPE_BASE_COIN_VALUE_RAINBOW;
		blockBaseScore = Common.BLOCK_TYPE_BASE_SCORE_VALUE_RAINBOW;
		
	}

	////////////////////
	// Game Life Cycle(Update)
	////////////////////

	void Update(){
		//ステートアップデート
		stateMachine.Update();
	}

	void UpdateMove(){
	}

	/// <summary>
	/// <para>固定される前のブロックを初期化する</para>
	/// </summary>
	void InitializeBlock(){

		GetComponent<BoxCollider2D>().isTrigger = false;
		// Only the collider and gravity change; unlike the other blocks, no force is added.
		GetComponent<Rigidbody2D>().gravityScale = 1.3f;
	}

	
	/// <summary>
	/// <para>何かに当たったとき呼び出される</para>
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		
		//ブロック配置判定
		if ("GirlCharacter" == col.gameObject.name) {
			
			stateMachine.SetState(BlockController.State.BLOCK);
			
			return;
		}
		
		//色変えブロックに移動
		if ("ChangeColor" == col.gameObject.tag) {

			Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.ChangeColorExplosionPrefab, transform.position, Quaternion.identity);
			
			// Uses this object's own sprites array rather than blockSprites from
			// PuzzleSystemManager; values 1 to 8 pick index 0 to 7.
			switch( (int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue2 ) {
				
			case 1:
				spriteNumber = 0;
				
				_spriteRenderer.sprite = sprites[0];
				break;
				
			case 2:
				spriteNumber = 1;
				
				_spriteRenderer.sprite = sprites[1];
				break;
				
			case 3:
				spriteNumber = 2;
				
				_spriteRenderer.sprite = sprites[2];
				break;
				
			case 4:
				spriteNumber = 3;
				
				_spriteRenderer.sprite = sprites[3];
				break;
			
			case 5:
				spriteNumber = 4;
				
				_spriteRenderer.sprite = sprites[4];
				break;
				
			case 6:
				spriteNumber = 5;
				
				_spriteRenderer.sprite = sprites[5];
				break;
				
			case 7:
				spriteNumber = 6;
				
				_spriteRenderer.sprite = sprites[6];
				break;
			
			case 8:
				spriteNumber = 7;
				
				_spriteRenderer.sprite = sprites[7];
				break;
			}
		}
		
		
		
		//消える感じが分かったから消すと消える
		if ("DeleteLine" == col.gameObject.tag) {
			// The default arguments give the normal type, so DeathAnimation takes its
			// air-explosion branch and then calls this class's DeadDestroy.
			Death();
		}
	}

	protected override void DeadDestroy()
	{
		Destroy(gameObject);
	}

	#endregion
}
