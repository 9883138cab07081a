/*
 * Finds a sprite by name in an inspector-set array, returning the first exact, case-sensitive
 * match or null.
 */
using UnityEngine;

public class SpriteMapper : MonoBehaviour 
{
	[SerializeField] SpriteMapperElement[] mappers;

	public Sprite GetSprite(string name)
	{
		foreach (var mapper in mappers)
		{
			if (mapper.name.Equals(name))
			{
				return mapper.sprite;
			}
		}

		return null;
	}
}


[System.Serializable]
public class SpriteMapperElement
{
	public string name;
	public Sprite sprite;
}
