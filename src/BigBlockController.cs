/*
 * Builds the big block variant. It reuses the base block's state machine, fields and death flow
 * but goes straight into the BLOCK state with big-block gravity, a leftward push, a random
 * fixed-block sprite and big-block coin and score values. Trigger contacts put it back in BLOCK,
 * recolor it from the selected character's skill value, or kill it at a delete line. Its Death
 * forces the "biguwa" sound, and its DeadDestroy removes the object outright.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// <para>ブロックのステート</para>
/// </summary>

public class BigBlockController : BlockController
{
	#region Private Function
	////////////////////
	// Game Life Function(Private)
	////////////////////
	
	
	void Start(){

		//ステート管理
		stateMachine.Add(BlockController.State.MOVE,null,UpdateMove,null);
		// MOVE gets an empty update, so this block never slides right the way the base block does;
		// InitializeBlock is registered with BLOCK.
		stateMachine.Add(BlockController.State.BLOCK,InitializeBlock,null,null);


		//ランダムなスプライトで作る
		int spriteNo = UnityEngine.Random.Range(0,SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.fixedBlockSpriteList.Count);
		
	
		
		// The int Random.Range excludes its upper bound, so with 6 entries spriteNo is 0 to 5, and
		// the key and the sprite are read from the same entry.
		spriteNumber = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.fixedBlockSpriteList.ElementAt(spriteNo).Key;
		_spriteRenderer.sprite = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.fixedBlockSpriteList.ElementAt(spriteNo).Value;



		blockNumber = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.GetBlockUniqueNumber();


		distance = 4.0f;
		blockType = Common.BLOCK_TYPE_BIG;

		blockBaseCoinValue = Common.BLOCK_TYPE_BASE_COIN_VALUE_BIG;
		blockBaseScore = Common.BLOCK_TYPE_BASE_SCORE_VALUE_BIG;
		
		//移動開始
		stateMachine.SetState(BlockController.State.BLOCK);

		GetComponent<Rigidbody2D>().gravityScale = Common.BIG_BLOCK_DEFAULT_GRAVITY_SCALE;	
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
		GetComponent<Rigidbody2D>().gravityScale = Common.BIG_BLOCK_DEFAULT_GRAVITY_SCALE;
		// The float Random.Range accepts its bounds in either order, so this is a push of 0 to 150
		// toward negative x, never to the right.
		transform.GetComponent<Rigidbody2D>().AddForce (Vector2.right*UnityEngine.Random.Range(0,-150.0f));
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
			//色変え

			sprites = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.blockSprites;
			Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.ChangeColorExplosionPrefab, transform.position, Quaternion.identity);
			
			// skillValue2 from 1 to 8 selects sprite index 0 to 7; for example, 3 gives
			// spriteNumber 2 and sprites[2]. Any other value leaves the sprite and number
			// unchanged, but the explosion effect above has still spawned.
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
			Death();
		}
	}


    /// <summary>
    /// The caller's sound is ignored: seString becomes "biguwa" before the base death runs, while
    /// the block type and delay are passed on unchanged.
    /// </summary>
    public override void Death(int lblockType = Common.BLOCK_TYPE_NORMAL, float delayTime = 0f, string lseString = null)
    {
		seString = "biguwa";
		base.Death(lblockType,delayTime,seString);
    }

	public void OnAnimationFinish()
	{
		// BlockController.State.BLOCKに直す
		stateMachine.SetState (BlockController.State.BLOCK);
		GetComponent<Rigidbody2D>().gravityScale = Common.BIG_BLOCK_DEFAULT_GRAVITY_SCALE;
	}

	
	/// <summary>
	/// Destroys the object directly instead of passing it to RespawnPointController as the base
	/// does.
	/// </summary>
	protected override void DeadDestroy()
	{
		Destroy(gameObject);
	}

	#endregion

}
