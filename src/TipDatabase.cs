/*
 * Returns a random tip; Random.Range's integer max is exclusive.
 */
using UnityEngine;



public class TipDatabase : MonoBehaviour {

    [SerializeField, TextArea] private string[] tips;

    public string GetRandomTip() {
        return tips[Random.Range(0, tips.Length)];
    }
}
