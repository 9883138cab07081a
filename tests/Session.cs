using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// A fresh start of the game as the example starts it: the engine reset, the systems not yet made,
/// and a PlayerPrefs file of the test's own.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
    readonly Host host = new Host();
    public string Screen;

    public Session(LocalUserProfile profile = null, bool tutorialsDone = true)
    {
        var prefs = new JObject();
        if (profile != null) prefs["__LOCAL__"] = JsonUtility.ToJson(profile);
        if (tutorialsDone) prefs["__Tutorial__"] = "{\"complete\":[1,2,3,4,5,6,7]}";
        File.WriteAllText(PrefsPath, prefs.ToString());
        Start();
    }

    /// <summary>
    /// Quits as the example quits and starts again on the same PlayerPrefs file.
    /// </summary>
    public void Restart()
    {
        host.Quit();
        Start();
    }

    void Start()
    {
        Engine.Reset();
        SystemGenerator.isInitSystem = false;
        PlayerPrefs.Path = PrefsPath;
        host.Start(Scene.DataDirectory);
        Screen = Host.Screen();
    }

    public string Do(params string[] commands)
    {
        foreach (var command in commands) Screen = host.Execute(command);
        return Screen;
    }

    /// <summary>
    /// Lets time pass until the screen shows the text, or fails after maxSeconds.
    /// </summary>
    public string WaitFor(string text, float maxSeconds = 300)
    {
        for (float t = 0; t < maxSeconds; t += 0.5f)
        {
            if (Do("wait 0.5").Contains(text)) return Screen;
        }
        throw new TimeoutException("the screen never showed " + text + ":\n" + Screen);
    }

    /// <summary>
    /// Through the intro to the main menu.
    /// </summary>
    public string MainMenu()
    {
        return Do("wait 8", "tap PanelIntro OpenMainMenu", "wait 2.5");
    }

    /// <summary>
    /// The profile as the game last saved it to the PlayerPrefs file.
    /// </summary>
    public LocalUserProfile SavedProfile()
    {
        var prefs = JObject.Parse(File.ReadAllText(PrefsPath));
        return JsonUtility.FromJson<LocalUserProfile>((string)prefs["__LOCAL__"]);
    }

    /// <summary>
    /// Overwrites the serialized values of a piece of the game's data, as the data files would.
    /// </summary>
    public static void Overwrite(object target, string json)
    {
        JsonUtility.FromJsonOverwrite(json.Replace('\'', '"'), target);
    }

    public static HeroData Hero { get { return DatabaseSystem.Get<HeroDatabase>().GetHero(1); } }

    /// <summary>
    /// A hero no monster of the data can stand against, and chests that always drop.
    /// </summary>
    public static void StrongHeroAndSureDrops()
    {
        Overwrite(Hero, "{'hp':100000,'minDamage':100000,'maxDamage':100000,'attackRating':100000,'luckRate':1000}");
        foreach (var chest in DatabaseSystem.Get<RewardDatabase>().Treasures.Treasures) chest.noDropPoint = 0;
    }

    public static ItemEquipmentData Item(int templateId, int level, int grade, params ItemPropertyValue[] baseProperties)
    {
        return new ItemEquipmentData.Builder().CreateItem().SetTemplateId(templateId).SetItemLevel(level).SetItemGrade(grade)
            .SetBaseProperties(baseProperties).SetExtraProperties(new ItemPropertyValue[0]).Build();
    }

    public void Dispose()
    {
        Engine.Reset();
        SystemGenerator.isInitSystem = false;
        File.Delete(PrefsPath);
    }
}
