/*
 * Shows a home-screen character with a random sprite that explodes when tapped. While enabled it
 * listens for EasyTouch touch-up events. A touch-up that picks this object, tagged HomeCharacter,
 * spawns the explosion prefab and flings its children apart. It then increments and saves the
 * explosion count, sends that count to LobiManager's ranking, and destroys the character.
 */
using UnityEngine;

public class HomeCharacterController : MonoBehaviour {
	[SerializeField]
	private Sprite[] _spriteList;
	[SerializeField]
	private SpriteRenderer _targetSprite;

	[SerializeField]
	private GameObject _explosionPrefab;

	private bool _deleteFlag = false;

	public HomeCharacterController() {
	}

	// 参考：https://easytouch.fullreach.net/c-version-documentation/curved-swipes-events
	private void OnEnable() {
		// Every instance receives every touch and filters by the picked object.
		EasyTouch.On_TouchUp += OnTouchUp;
	}

	// 参考：https://easytouch.fullreach.net/c-version-documentation/curved-swipes-events
	private void OnDisable() {
		EasyTouch.On_TouchUp -= OnTouchUp;
	}
	
	// 参考：https://easytouch.fullreach.net/c-version-documentation/curved-swipes-events
	private void OnDestroy() {
		EasyTouch.On_TouchUp -= OnTouchUp;
	}

	private void Start() {
		// With int bounds, Random.Range excludes the upper bound, so any index from 0 to Length-1
		// can be chosen; an empty array would throw here.
		_targetSprite.sprite = _spriteList[Random.Range(0, _spriteList.Length)];
	}
	
	private void Update() {
	}

	// 参考：https://easytouch.fullreach.net/c-version-documentation/detect-touch-on-object-easytouch-way
	private void OnTouchUp(Gesture gesture) {

		GameObject target = gesture.GetCurrentPickedObject();
		if (null == target) {
			return;
		}
		if ("HomeCharacter" != target.tag || target != gameObject) {
			return;
		}
		
		// Destroy takes effect only at the end of the frame, so this flag stops a second touch-up
		// in the meantime from spawning a second explosion and counting twice.
		if (_deleteFlag) {
			return;
		}

		_deleteFlag = true;

		GameObject explosion = (GameObject)Instantiate(
		    _explosionPrefab,
		    target.transform.position,
		    Quaternion.identity
		);
		
		int sign = -1;
		int upSign = 1;
		
		foreach (Transform child in explosion.transform) {
			// sign goes +1, -1, +1 and so on, so children are pushed alternately right and left,
			// while upSign keeps every push upward; each component is between 222 and 444.
			sign *= -1;
			child.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(222f,444f)*sign, Random.Range(222f,444f)*upSign));
		}
		
		LobiManager.Instance.SendRanking(Common.LOBI_HOME_CHARACTER_EXPLOSION_COUNT_ID, BaseModel<UserModel>.Instance.SetUserConfigDtoByTotalHomeCharacterExplosion());

		Destroy(this.gameObject);
	}
}
