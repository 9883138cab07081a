/*
 * Singleton registry of effect dictionaries: each BaseVisualDictionary adds itself in Awake, and
 * GetVisualEffectDict returns the first registered one whose runtime type is exactly T, or null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class VisualSystem : SU_SingletonSystem<VisualSystem>
{
    [SerializeField]
    private List<BaseVisualDictionary> visuals;

    public override void StartSystem()
    {
        base.StartSystem();
    }

    public static void RegisterVisualEffect(BaseVisualDictionary visualDict)
    {
        SU_SingletonSystem<VisualSystem>.Instance._RegisterVisualEffect(visualDict);
    }

    private void _RegisterVisualEffect(BaseVisualDictionary visualDict)
    {
        // Appends without a duplicate check, after any entries assigned in the inspector.
        visuals.Add(visualDict);
    }

    public static T GetVisualEffectDict<T>() where T : BaseVisualDictionary
    {
        return SU_SingletonSystem<VisualSystem>.Instance._GetVisualEffectDict<T>();
    }

    private T _GetVisualEffectDict<T>() where T : BaseVisualDictionary
    {
        for(int i = 0; i < visuals.Count; ++i)
        {
            if(visuals[i].GetType().Equals(typeof(T)))
            {
                return visuals[i] as T;
            }
        }

        return null;
    }
}
