/*
 * Keeps a reusable pool of effect objects for each configured id and fills it lazily from prefabs.
 * Awake registers the dictionary with VisualSystem and creates an empty list for each id.
 * GetEffect then hands out the first pooled effect that is inactive, or instantiates a new one
 * under rootPosition. An effect goes back into the pool simply by being deactivated.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BaseVisualDictionary : MonoBehaviour
{
    [SerializeField]
    private Transform rootPosition;

    [Serializable]
    class VisualEffectInformation
    {
        public string id;
        public GameObject obj;
    }

    private Dictionary<string, List<VisualEffect>> dicts;
    [SerializeField]
    private VisualEffectInformation[] infos;

    protected virtual void Awake()
    {
        VisualSystem.RegisterVisualEffect(this);

        dicts = new Dictionary<string, List<VisualEffect>>();

        foreach(VisualEffectInformation info in infos)
        {
            // Dictionary.Add throws on a repeated key, so each id in infos must be unique.
            dicts.Add(info.id, new List<VisualEffect>());
        }
    }

    public T GetEffect<T>(string id) where T : VisualEffect
    {
        if (dicts.ContainsKey(id) == true)
        {
            List<VisualEffect> visualEffects = dicts[id];
            int count = visualEffects.Count;

            for (int i = 0; i < count; ++i)
            {
                // IsAvaiable is true while the object is inactive, so an effect in use is not
                // reused until it is switched off.
                if (visualEffects[i].IsAvaiable == true)
                {
                    return visualEffects[i] as T;
                }
            }

            VisualEffectInformation info = GetVisualEffectInfo(id);
            if (info != null)
            {
                // A new instance joins the pool but is not activated here; the as T cast yields
                // null if its component is not a T.
                GameObject obj = Instantiate(info.obj);
                VisualEffect visualEffect = obj.GetComponent<VisualEffect>();
                visualEffect.transform.SetParent(rootPosition);
                visualEffect.Init();
                visualEffects.Add(visualEffect);

                return visualEffect as T;
            }

            return null;
        }

        return null;
    }

    private VisualEffectInformation GetVisualEffectInfo(string id)
    {
        foreach (VisualEffectInformation info in infos)
        {
            if (info.id.Equals(id))
            {
                return info;
            }
        }

        return null;
    }
}
