/*
 * The base panel registers itself with UISystem in Init and starts hidden; sDefaultPanel instead
 * registers as the default and current panel and keeps its active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class sPanel : MonoBehaviour
{
    public virtual void Init()
    {
        UISystem.RegisterPanel(this);
        gameObject.SetActive(false);
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnPhysicBackButtonDown()
    { }

    protected virtual void OnDestroy()
    { }
}

public class sDefaultPanel : sPanel
{
    public override void Init()
    {
        UISystem.RegisterDefaultPanel(this);
    }
}
