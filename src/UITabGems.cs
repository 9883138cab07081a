/*
 * Declares a tab type with no members beyond those of sTab.
 */
using UnityEngine;

public class UITabGems : sTab
{
}
