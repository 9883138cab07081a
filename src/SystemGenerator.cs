/*
 * Boots the game systems. On Start it sets the target frame rate to 60 and, if enabled,
 * instantiates every prefab under Resources/Systems, starts each one that has an ISystem component
 * and destroys the rest. The static flag makes later calls, from this or any other generator, do
 * nothing.
 */
using UnityEngine;

using System.Collections.Generic;

public class SystemGenerator : MonoBehaviour {

    public static bool isInitSystem = false;

    public bool startSystemAtStartup;

    List<ISystem> systems = new List<ISystem>();

    void Start() {
        Application.targetFrameRate = 60;
        if (startSystemAtStartup) {
            StartSystemAsync();
        }
    }

    public void StartSystemAsync() {
        if (!isInitSystem) {
            isInitSystem = true;

            GameObject[] sysObjects = Resources.LoadAll<GameObject>("Systems");
            foreach (var sysObject in sysObjects) {
                GameObject obj = Instantiate<GameObject>(sysObject);

                ISystem system = obj.GetComponent<ISystem>();
                if (system != null) {
                    systems.Add(system);
                    system.StartSystem();
                } else Destroy(obj);
            }

            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Averages the systems' progress: two systems at 1 and 0.5 give 0.75, so IsLoadingDone is
    /// false; with no systems started it counts as done.
    /// </summary>
    public float GetLoadingProgress() {
        if (systems == null || systems.Count == 0) {
            return 1f;
        }

        float progress = 0f;
        for (int i = 0; i < systems.Count; i++) {
            progress += systems[i].progress;
        }

        return progress / systems.Count;
    }

    public bool IsLoadingDone() {
        return GetLoadingProgress() >= 1f;
    }
}
