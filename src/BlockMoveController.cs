/*
 * Title-screen block that floats upward at its own speed and destroys itself twenty seconds after
 * Start. Initialize picks a random speed, scale and sprite, then attaches the block to the given
 * start point.
 */
using UnityEngine.UI;
using UnityEngine;

public class BlockMoveController : MonoBehaviour
{
  [SerializeField]
  private Sprite[] spriteList;

  [SerializeField]
  private Image _imageObject;

  [SerializeField]
  private float _speed = 1f;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start ()
    {
        Invoke("Dead", 20f);
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update ()
    {
        transform.Translate(Vector2.up * Time.deltaTime * _speed);
    }
    public void Initialize (GameObject targetStartGameObject)
    {
        _speed = Random.Range(1f, 3.0f);
        float scale = Random.Range(1f, 3.0f);
        transform.localScale = new Vector3(scale,scale,scale);
        _imageObject.sprite = spriteList[Random.Range(0, spriteList.Length)];
        // Passing false keeps the local values, and zeroing localPosition then puts the block
        // exactly on the start point.
        transform.SetParent(targetStartGameObject.transform, false);
        transform.localPosition = Vector3.zero;
    }
    private void Dead()
    {
        Destroy(gameObject);
    }
}
