using UnityEngine;

public class InstanceMapSelectUIFactory : Factory<InstanceMapSelectUI>
{
}
