/*
 * At startup, calls Init on each sPanel found among the direct children of panelRoot, then on each
 * sPopup among the direct children of popupRoot. Children without the component are skipped.
 */
using UnityEngine;

public class UIInvoker : MonoBehaviour {
    [SerializeField]
    private Transform panelRoot;
    [SerializeField]
    private Transform popupRoot;

    void Start () {
        sPanel panel;
        for (int i = 0; i < panelRoot.childCount; i++) {
            panel = panelRoot.GetChild (i).GetComponent<sPanel> ();
            if (panel != null) {
                panel.Init ();
            }
        }

        sPopup popup;
        for (int i = 0; i < popupRoot.childCount; i++) {
            popup = popupRoot.GetChild (i).GetComponent<sPopup> ();
            // Popups rely on this Init call to create the state that their Show and LoadItem
            // methods use.
            if (popup != null) {
                popup.Init ();
            }
        }
    }
}
