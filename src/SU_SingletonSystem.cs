using UnityEngine;


/// <summary>
/// Singleton base for game systems; the first instance to wake survives scene loads and any later
/// copy destroys its own GameObject.
/// </summary>
public class SU_SingletonSystem<T> : MonoBehaviour, ISystem where T : MonoBehaviour, new() {
    public static T Instance {
        get {
            // Falls back to a scene search when accessed before Awake has run, so the result can
            // be null if no object of T exists yet.
            if (instance == null) {
                instance = FindObjectOfType<T>();
            }

            return instance;
        }
    }

    [SerializeField] protected bool initAtStart;
    protected float m_progress;

    public virtual float progress {
        get {
            return m_progress;
        }
    }

    static T instance;

    protected virtual void Awake() {
        // Instance may already hold this very object, found by the scene search before Awake.
        if (instance == null || instance == this) {
            instance = GetComponent<T>();
            // StartSystem runs here only for scene-placed objects flagged initAtStart;
            // SystemGenerator calls it itself after instantiating.
            if (initAtStart) {
                StartSystem();
            }
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }
    }

    public virtual void StartSystem() {
        // The base system has no loading work, so it reports itself fully loaded at once.
        m_progress = 1;
    }

    public virtual void ShutdownSystem() {
    }

    protected virtual void OnDestroy() {
        // Only the live singleton clears the static, so Instance searches the scene again on next
        // access; a rejected duplicate leaves it alone.
        if (instance == this) {
            instance = null;
        }
    }
}
