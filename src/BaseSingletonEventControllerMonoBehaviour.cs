/*
 * Gives T a single static instance for an EventDispatcher-derived component. The Instance getter
 * finds it lazily by searching objects tagged "GameController" for a T component. Awake registers
 * the first instance it meets and removes any later duplicates.
 */
using UnityEngine;
using UnionAssets.FLE;

public class BaseSingletonEventControllerMonoBehaviour<T> :  EventDispatcher where T : BaseSingletonEventControllerMonoBehaviour<T>
{
	

    protected static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null) 
			{
				
				var type = typeof(T);
				
				foreach(var tag in findTags)
				{
					
					var objects = GameObject.FindGameObjectsWithTag(tag);
					for (var i = 0; i < objects.Length; ++i) 
					{
						// GetComponent returns null when the object has no T, so the loop goes on
						// to the next tagged object.
						instance = (T)objects[i].GetComponent(type);
						if (instance != null) 
						{
							return instance;
						}
					}
				}
				LogUtil.LogWarning(System.String.Format("{0} is not found", type.Name));
			}
			return instance;
		}
	}
	
	
	protected static readonly string[] findTags = new string[]{ "GameController" };
	
	// ゲームオブジェクトにアタッチされている時はAwakeで初期化
	protected virtual void Awake()
	{
		CheckInstance();
	}
	
	protected bool CheckInstance ()
	{
		
		if (instance == null) {
			instance = (T)this;
			return true;
		}
		else if (Instance == this) 
		{
			return true;
		}
		
		// Destroy(this) removes only this duplicate component; its GameObject and that object's
		// other components stay.
		Destroy (this);
		return false;
	}


}
