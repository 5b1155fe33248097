/*
 * Singleton controller holding inspector-assigned head and body Image references; its Start runs
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundController : BaseSingletonEventControllerMonoBehaviour<BackGroundController> {
  [SerializeField]
  private Image _head = null;
  [SerializeField]
  private Image _body = null;
	// Use this for initialization
	void Start () {
	
	}
}
