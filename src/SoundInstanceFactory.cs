/*
 * Non-generic pool of SoundInstance players, usable as a scene component.
 */
using UnityEngine;

public class SoundInstanceFactory : Factory<SoundInstance>
{
}
