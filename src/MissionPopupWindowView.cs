/*
 * Drives a mission popup. InitializeSet fills the description and shows either the default image
 * or a character sprite loaded by path. FadeIn activates the window, and FadeOut fires the
 * Animator's IsFadeOut trigger. FadeOutAnimation, reached through MissionPopupWindowAnimation,
 * deactivates the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionPopupWindowView : BaseView<MissionPopupWindowView> {
	[SerializeField]
	private Text _description;
	[SerializeField]
	private GameObject _image;
	[SerializeField]
	private GameObject _characterImage;
	[SerializeField]
	private GameObject _popUpWindow;

	public MissionPopupWindowView() {
	}

	/// <summary>
	/// If InitializeSet runs before Start, Start hides both images again.
	/// </summary>
	private void Start() {
		_image.SetActive(false);
		_characterImage.SetActive(false);
	}

	public void InitializeSet(string description, string imagePath = null) {
		_description.text = description;
		if (null != imagePath) {
			_image.SetActive(false);
			_characterImage.SetActive(true);
			// The sprite comes from GameResourceManager by the given path.
			_characterImage.GetComponent<Image>().sprite = GameResourceManager.Instance.GetResource(imagePath);
		}
		else {
			_image.SetActive(true);
			_characterImage.SetActive(false);
		}
	}

	public void FadeIn() {
		_popUpWindow.SetActive(true);
	}

	public void FadeOut() {
		_popUpWindow.GetComponent<Animator>().SetTrigger("IsFadeOut");
	}

	public void FadeOutAnimation() {
		_popUpWindow.SetActive(false);
	}
}
