/*
 * Plays a show animation on Show; ForceClose plays the hide animation and defers the close
 * callback and deactivation until it ends.
 */
using UnityEngine;
using System.Collections;
using static Utils;

public class sAnimatePopup : sPopup
{
    [SerializeField]
    protected Animator animator;
    [SerializeField]
    protected string key_show;
    [SerializeField]
    protected string key_hide;

    public override void Show()
    {
        base.Show();
        animator.Play(key_show);
    }

    public override void ForceClose()
    {
        StartCoroutine(WaitAnimation());
    }

    protected IEnumerator WaitAnimation()
    {
        animator.Play(key_hide);
        // Waiting one frame lets the Animator enter the hide state, so the length read next is
        // that clip's; a 0.5 s clip gives a 0.7 s wait.
        yield return Utils.Yielder.waitForEndOfFrame;

        float time = animator.GetCurrentAnimatorStateInfo(0).length + 0.2f;
        yield return Utils.Yielder.GetTimeYielder(time);

        UISystem.PopupCloseCallback(this);
        gameObject.SetActive(false);
    }
}
