/*
 * Exposes a scene-assigned SpriteMapper through a static accessor.
 */
using UnityEngine;

public class ResourceSystem : SU_SingletonSystem<ResourceSystem>
{
	[SerializeField] SpriteMapper m_spriteMapper;

	public static SpriteMapper spriteMapper { get { return Instance.m_spriteMapper; } }
}
