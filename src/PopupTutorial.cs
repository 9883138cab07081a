/*
 * Runs one-time tutorials and remembers which tutorial ids are finished. The completed ids are
 * kept as JSON in PlayerPrefs under a fixed key. Init loads them, or starts an empty list, and
 * initialises every TutorialUnit with this popup. OpenTutorial starts a matching unfinished unit
 * or closes the popup. CompleteTutorial records an id once, saves it at once and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Marked serializable so JsonUtility can write and read the complete list.
/// </summary>
[System.Serializable]
public class TutorialStruct {
    public List<int> complete;

    public TutorialStruct () {
        complete = new List<int> ();
    }
}

public class PopupTutorial : sPopup {
    [SerializeField]
    private TutorialUnit[] tutorials;

    private TutorialStruct tutStruct;

    private string keyTut = "__Tutorial__";

    public override void Init () {
        base.Init ();
        string tutJson = PlayerPrefs.GetString (keyTut, string.Empty);
        if (string.IsNullOrEmpty (tutJson)) {
            tutStruct = new TutorialStruct ();
        } else {
            // A stored JSON string replaces the empty default, so ids finished in earlier sessions
            // stay finished.
            tutStruct = JsonUtility.FromJson<TutorialStruct> (tutJson);
        }
        foreach (var tut in tutorials) {
            tut.Init (this);
        }
    }

    public override void Show () {
        base.Show ();
        // Every unit is hidden on show, so only the unit that OpenTutorial starts becomes visible.
        foreach (var tut in tutorials) {
            if (tut.gameObject.activeSelf) {
                tut.gameObject.SetActive (false);
            }
        }
    }

    public void OpenTutorial (int id) {
        foreach (var tut in tutorials) {
            // A completed id is never restarted. If no unfinished unit matches, the loop ends and
            // the popup closes.
            if (tut.id == id && !tutStruct.complete.Contains (id)) {
                tut.StartTutorial ();
                return;
            }
        }
        Close ();
    }

    public void CompleteTutorial (int id) {
        // Duplicate ids are skipped, and a new id is written to PlayerPrefs straight away.
        if (!tutStruct.complete.Contains (id)) {
            tutStruct.complete.Add (id);
            PlayerPrefs.SetString (keyTut, JsonUtility.ToJson (tutStruct));
            PlayerPrefs.Save ();
        }
        Close ();
    }
}
