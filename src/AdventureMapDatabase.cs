using UnityEngine;

/// <summary>
/// Adventure maps in unlock order, six levels each.
/// </summary>
public class AdventureMapDatabase : MonoBehaviour {
    [SerializeField] private AdventureMapData[] mapDatas;

    public AdventureMapData[] MapDatas { get { return mapDatas; } }
}
