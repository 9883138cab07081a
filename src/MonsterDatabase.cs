using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Monster definitions from the inspector.
/// </summary>
public class MonsterDatabase : BaseDatabase {
    [SerializeField] private List<MonsterData> monsters;

    /// <summary>
    /// Linear search by id; returns null when no monster matches.
    /// </summary>
    public MonsterData GetMonster(int id) {
        for (int i = 0; i < monsters.Count; i ++) {
            if (monsters[i].Id == id) {
                return monsters[i];
            }
        }

        return null;
    }

    public override void Init() {
    }
}
