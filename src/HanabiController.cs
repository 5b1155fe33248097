/*
 * Firework shell that rises at a random speed with a random image scale. Between 1.5 and 2 seconds
 * after Start, it spawns the explosion prefab, scatters the prefab's children and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 花火のコントローラー
/// </summary>
public class HanabiController : MonoBehaviour {

  [SerializeField]
  private Transform _imgTransform;

  private float _speed;

  [SerializeField]
  private GameObject _explosionPrefab;

  void Start () 
  {
    float scale = Random.Range(0f,1f);
     _imgTransform.localScale = new Vector3(scale,scale,scale);

    _speed = Random.Range(1f,5f);

    Invoke("Exp",Random.Range(1.5f,2f));
  }
    
  void Update () 
  {
    transform.Translate (Vector2.up * _speed * Time.deltaTime);
  }

  private void Exp () 
  {
     GameObject go = (GameObject)Instantiate(_explosionPrefab, transform.position, Quaternion.identity);

     int x = -1;
     int y = 1;

     foreach(Transform child in go.transform)
     {
         // Both signs flip on every child, so the pieces alternate between right-and-down (first
         // child) and left-and-up (second child).
         x *= -1;
         y *= -1;
        child.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(222f, 444f) * x,Random.Range(444f, 888f) * y));
     }
    
    Destroy(gameObject);
  }

}
