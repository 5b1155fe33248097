/*
 * Captures a dragged block's GameObject and position, and copies its BlockController's block
 * number, sprite number and distance at construction. Later reads return that snapshot even if the
 * controller changes afterwards.
 */
using UnityEngine;

public class DragBlockDto {
	private GameObject _block;
    /// <summary>
    /// The constructor does not set this, so it stays 0 until a caller assigns it.
    /// </summary>
    public int pointKey;
	private Vector2 _position;
	
	// Blockからは直接取得しないようにする
	private int _blockNumber;
	private int _spriteNumber;
	private float _distance;

	private BlockController _blockController;
	
	/// <summary>
	/// blockData must carry a BlockController. Otherwise GetComponent yields null and reading
	/// blockNumber throws.
	/// </summary>
	public DragBlockDto(GameObject blockData, Vector2 position) {
		_block = blockData;
		_position = position;

		_blockController = _block.GetComponent<BlockController>();
		
		// Blockからは直接取得しないようにする
		_blockNumber = _blockController.blockNumber;
		_spriteNumber = _blockController.spriteNumber;
		_distance = _blockController.distance;
	}
	
	public GameObject Block {
		get {
			return _block;
		}
	}
	
	public Vector2 Position {
		get {
			return _position;
		}
	}
	
	public int BlockNumber {
		get {
			return _blockNumber;
		}
	}

	public int SpriteNumber {
		get {
			return _spriteNumber;
		}
	}

	public float Distance {
		get {
			return _distance;
		}
	}

	public BlockController BlockController {
		get {
			return _blockController;
		}
	}
}
