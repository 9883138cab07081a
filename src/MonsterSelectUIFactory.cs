/*
 * Declares no members, so everything it does comes from Factory<MonsterSelectUI>.
 */
using UnityEngine;

public class MonsterSelectUIFactory : Factory<MonsterSelectUI>
{
}
