/*
 * Links the BGM and SE sliders to the sound system and the saved user settings. Start loads the
 * preview sound and sets both sliders from the stored config. Each setter applies the slider value
 * to SoundSystemManager and saves it. The SE setter also plays the preview sound, so the new level
 * can be heard.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// title スライダーコントローラー
/// </summary>
public class SoundSliderController : BaseSingletonEventControllerMonoBehaviour<SoundSliderController>
{
  [SerializeField]
  private Slider _bgmSlider;

  [SerializeField]
  private Slider _seSlider;

  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
    // SetSeVolume plays this sound by the same "test" key.
    SoundSystemManager.LoadSe("test", "Se/SeChain");
    UserConfigDto userConfigDto = BaseModel<UserModel>.Instance.GetUserConfigDto();
    _bgmSlider.value = userConfigDto.bgmVolume;
    _seSlider.value = userConfigDto.seVolume;
  }

  /// <summary>
  /// BGMボリュームをセットする
  /// </summary>
  /// <param name="slider">スライダー</param>
  public void SetBgmVolume (Slider slider)
  {
    SoundSystemManager.SetBgmVolume(slider.value);
    BaseModel<UserModel>.Instance.SetUserConfigDtoByBgm(slider.value);
  }

  /// <summary>
  /// SEボリュームをセットする
  /// </summary>
  /// <param name="slider">スライダー</param>
  public void SetSeVolume (Slider slider)
  {
    SoundSystemManager.SetSeVolume(slider.value);
    BaseModel<UserModel>.Instance.SetUserConfigDtoBySe(slider.value);
    SoundSystemManager.PlaySe("test", -1);
  }
}
