/*
 * Singleton indicator bar that highlights one dot in a serialized row of dot Images by swapping
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;


public class BarController : BaseSingletonEventControllerMonoBehaviour<BarController>
{
  [SerializeField]
  private Image[] dots;
  [SerializeField]
  private Sprite dotOff;
  [SerializeField]
  private Sprite dotOn;


  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update () {
 
  }

  /// <summary>
  /// dotNumber is 1-based: SetBar(3) sets every dot to dotOff, then dots[2] to dotOn; values
  /// outside 1..dots.Length throw.
  /// </summary>
  public void SetBar(int dotNumber)
  {

    foreach(var dot in this.dots) {
      dot.sprite = this.dotOff;

    }
    this.dots[dotNumber-1].sprite = this.dotOn;    

  }

 
 
}
