/*
 * Pools copies of one prefab. Init creates the list and preloads preloadInstance copies.
 * GetInstance returns the first copy whose isAvaiable is true, or instantiates, initialises and
 * stores a new one. Init must run before GetInstance or ClearAll, because it is what creates the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Factory<T> : MonoBehaviour where T : FactoryInstance, new()
{
	List<T>			instances;

	public int 		preloadInstance = 0;

	[SerializeField]
	GameObject		prefab;
	public Transform	root;

	public void Init()
	{
		instances = new List<T>();

		if (preloadInstance > 0)
		{
			T instance;
			for (int i = 0; i < preloadInstance; i ++)
			{
				instance = InstantiateNewInstance(prefab);
				instance.Init();
				instances.Add(instance);
			}
		}

		Resources.UnloadUnusedAssets();
	}

	T InstantiateNewInstance(GameObject go)
	{
		GameObject newGO = Instantiate<GameObject>(go);
		if (root != null) newGO.transform.SetParent(root);

		T instance = newGO.GetComponent<T>();

		return instance;
	}

	public T GetInstance()
	{
		for (int i = 0; i < instances.Count; i ++)
		{
			// Returning an instance does not mark it busy. Two calls in a row can return the same
			// one unless the caller changes what isAvaiable reads.
			if (instances[i].isAvaiable)
			{
				return instances[i];
			}
		}

		T instance = InstantiateNewInstance(prefab);
		instance.Init();
		instances.Add(instance);
		return instance;
	}

	/// <summary>
	/// Unlike the plain overload, this parents the instance under the given transform, which hides
	/// the field of the same name, and calls ResetInstance on it.
	/// </summary>
	public T GetInstance(Transform root)
	{
		T t = GetInstance();
		t.transform.SetParent(root);
		t.ResetInstance();

		return t;
	}

	public void ClearAll()
	{
		for (int i = 0; i < instances.Count; i ++)
		{
			// Only instances in use are cleared; free ones are left alone.
			if (!instances[i].isAvaiable)
				instances[i].Clear();
		}
	}
}
