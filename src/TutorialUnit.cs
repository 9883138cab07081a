using UnityEngine;

/// <summary>
/// One tutorial page of PopupTutorial, hidden until its panel asks for it.
/// </summary>
public class TutorialUnit : MonoBehaviour
{
    public int id;

    private PopupTutorial popup;

    public void Init(PopupTutorial popup)
    {
        this.popup = popup;
        gameObject.SetActive(false);
    }

    public void StartTutorial()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The page's button: records this tutorial as completed and closes the popup.
    /// </summary>
    public void CompleteTutorial()
    {
        popup.CompleteTutorial(id);
    }
}
