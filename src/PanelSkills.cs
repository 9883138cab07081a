/*
 * Declares a panel type that adds nothing to sPanel.
 */
using UnityEngine;

public class PanelSkills : sPanel
{
}
