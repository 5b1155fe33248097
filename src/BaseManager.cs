/*
 * A BaseMonoBehaviour subclass whose Start and Update hooks are both empty.
 */
using UnityEngine;
using UnionAssets.FLE;

public class BaseManager : BaseMonoBehaviour
{
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
}
