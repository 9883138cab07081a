using UnityEngine;

public class AdventureMapSelectUIFactory : Factory<AdventureMapSelectUI>
{
}
