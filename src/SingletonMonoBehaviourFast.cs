/*
 * Gives T a single static instance for a MonoBehaviour-derived component. The Instance getter
 * finds it lazily among objects tagged "GameController". Awake keeps the first instance it meets
 * and destroys later duplicate components.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviourFast<T> : MonoBehaviour 
		 where T : SingletonMonoBehaviourFast<T> {
	protected static T instance;
	
	public static T Instance {
		get {
			if (instance == null) {
				var type = typeof(T);
				foreach(var tag in findTags){
					var objects = GameObject.FindGameObjectsWithTag(tag);
					for (var i = 0; i < objects.Length; ++i) {
						instance = (T)objects[i].GetComponent(type);
						if (instance != null) {	return instance; }
					}
				}
				LogUtil.LogWarning(System.String.Format("{0} is not found", type.Name));
			}
			return instance;
		}
	}
	
	protected static readonly string[] findTags = new string[]{ "GameController" };
	
	// ゲームオブジェクトにアタッチされている時はAwakeで初期化
	protected virtual void Awake() {
		CheckInstance();
	}
	
	protected bool CheckInstance () {
		
		// Once instance is set, Instance just returns it, so the tag search runs only while no
		// instance is known.
		if (instance == null) {
			instance = (T)this;
			return true;
		}
		else if (Instance == this) {
			return true;
		}
		
		Destroy (this);
		return false;
	}
}
