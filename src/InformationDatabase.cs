/*
 * Database that only exposes its inspector-assigned tip database; Init is empty.
 */
using UnityEngine;

public class InformationDatabase : BaseDatabase {
    [SerializeField] TipDatabase tipDatabase;

    public TipDatabase TipDatabase { get { return tipDatabase; } }

    public override void Init () {
    }
}
