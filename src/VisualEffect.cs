/*
 * Base for pooled effects: Init caches the transform and resets the scale, Spawn activates the
 * object at a local position, and an inactive object counts as available.
 */
using UnityEngine;

public class VisualEffect : MonoBehaviour
{
    protected Transform tf;

    public virtual void Init()
    {
        tf = transform;
        tf.localScale = Vector3.one;
    }

    public virtual bool IsAvaiable
    {
        get { return !gameObject.activeInHierarchy; }
    }

    public virtual void Spawn(Vector3 position)
    {
        gameObject.SetActive(true);

        tf.localPosition = position;
    }
}
