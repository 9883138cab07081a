/*
 * Singleton that holds the inspector-assigned databases, runs each one's Init in array order when
 * the system starts, and returns them by type, or null when none matches.
 */
using UnityEngine;


public class DatabaseSystem : SU_SingletonSystem<DatabaseSystem> {
    [SerializeField] private BaseDatabase[] databases;

    public static T Get<T>() where T : BaseDatabase {
        return Instance._Get<T>();
    }

    private T _Get<T>() where T : BaseDatabase {
        for (int i = 0; i < databases.Length; i ++) {
            // Exact type match, so a subclass of T is not returned for T.
            if (typeof(T).Equals(databases [i].GetType())) {
                return (T)databases [i];
            }
        }

        return null;
    }

    public override void StartSystem() {
        base.StartSystem();
        for (int i = 0; i < databases.Length; i++) {
            databases[i].Init();
        }
    }
}
