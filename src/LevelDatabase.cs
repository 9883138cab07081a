/*
 * Experience table; GetNextLevelExp returns levelExp at index currentLevel.
 */
using UnityEngine;

public class LevelDatabase : MonoBehaviour {
    public int[] levelExp;

    public int GetNextLevelExp(int currentLevel) {
        return levelExp[currentLevel];
    }
}
