using UnityEngine;

/// <summary>
/// Instance maps, each a fixed row of monsters fought in turn.
/// </summary>
public class InstanceMapDatabase : MonoBehaviour {
    [SerializeField] private InstanceMapData[] mapDatas;

    public InstanceMapData[] MapDatas { get { return mapDatas; } }
}
