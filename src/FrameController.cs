/*
 * Swaps the frame Image's sprite to one of five serialized sprites chosen by rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameController : BaseSingletonEventControllerMonoBehaviour<FrameController>
{

	public Sprite rera1;
	public Sprite rera2;
	public Sprite rera3;
	public Sprite rera4;
	public Sprite rera5;

	// Use this for initialization
	private Image _frameImage;
	void Start ()
	{
		_frameImage = GetComponent<Image>();
	}

	// Update is called once per frame
	void Update ()
	{}

	public void SetFrame(int rare)
	{
		// レア度によってアニメーションをセット
		switch (rare)
		{
		// Only values 1 to 5 change the sprite, and any other value, including 0, leaves the
		// current one. _frameImage is set in Start, so this must not be called before Start.
		case 1:
			_frameImage.sprite = rera1;
			break;
		case 2:
			_frameImage.sprite = rera2;
			break;
		case 3:
			_frameImage.sprite = rera3;
			break;
		case 4:
			_frameImage.sprite = rera4;
			break;
		case 5:
			_frameImage.sprite = rera5;
			break;
		}
		
	}
}
