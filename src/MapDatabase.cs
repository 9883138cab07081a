using UnityEngine;

/// <summary>
/// Groups the adventure and instance map tables.
/// </summary>
public class MapDatabase : BaseDatabase {
    [SerializeField] AdventureMapDatabase adventureMapDatabase;
    [SerializeField] InstanceMapDatabase instanceMapDatabase;

    public AdventureMapDatabase AdventureMapDatabase { get { return adventureMapDatabase; } }
    public InstanceMapDatabase InstanceMapDatabase { get { return instanceMapDatabase; } }

    public override void Init () {
    }
}
