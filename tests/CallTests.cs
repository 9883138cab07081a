/*
 * Calls game code directly instead of through scripted taps: the visual effect pool, the sprite
 * lookup, the tips, the math helpers and the system generator's loading progress. Most tests open
 * a Session for the scene and its systems; the geometry test needs none and calls the static
 * helpers on plain vectors.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The public calls that nothing in the game calls yet, used as a caller would.
/// </summary>
public class CallTests
{
    [Fact]
    public void AVisualDictionaryPoolsItsEffectsAndReusesAnInactiveOne()
    {
        using (new Session())
        {
            var prefab = new GameObject("Spark");
            prefab.SetActive(false);
            prefab.AddComponent<VisualEffect>();

            // The holder stays inactive while the private infos array and rootPosition are set
            // through reflection, and is activated only once both are in place.
            var effects = new GameObject("Effects");
            effects.SetActive(false);
            var dictionary = effects.AddComponent<BaseVisualDictionary>();
            var infoType = typeof(BaseVisualDictionary).GetNestedType("VisualEffectInformation", BindingFlags.NonPublic);
            var info = Activator.CreateInstance(infoType, true);
            infoType.GetField("id").SetValue(info, "spark");
            infoType.GetField("obj").SetValue(info, prefab);
            var infos = Array.CreateInstance(infoType, 1);
            infos.SetValue(info, 0);
            Scene.Set(dictionary, "infos", infos);
            Scene.Set(dictionary, "rootPosition", effects.transform);
            effects.SetActive(true);

            var visuals = VisualSystem.GetVisualEffectDict<BaseVisualDictionary>();
            Assert.Same(dictionary, visuals);
            Assert.Null(visuals.GetEffect<VisualEffect>("smoke"));

            var first = visuals.GetEffect<VisualEffect>("spark");
            Assert.False(first.gameObject.activeSelf);
            first.Spawn(new Vector3(1, 2, 0));
            Assert.True(first.gameObject.activeInHierarchy);
            Assert.Equal(2, first.transform.localPosition.y);
            Assert.Same(effects.transform, first.transform.parent);

            // While the first effect is still active a second request gives a new copy; once the
            // first is switched off, the same id gives it back.
            var second = visuals.GetEffect<VisualEffect>("spark");
            Assert.NotSame(first, second);
            first.gameObject.SetActive(false);
            Assert.Same(first, visuals.GetEffect<VisualEffect>("spark"));
        }
    }

    [Fact]
    public void TheSpriteMapperFindsASpriteByItsExactName()
    {
        using (new Session())
        {
            // Case matters: "gem" finds the sprite named icon_gem, while "Gem" gives null.
            Assert.Equal("icon_gem", ResourceSystem.spriteMapper.GetSprite("gem").name);
            Assert.Null(ResourceSystem.spriteMapper.GetSprite("Gem"));
        }
    }

    [Fact]
    public void ARandomTipIsOneOfTheTips()
    {
        using (new Session())
        {
            // The expected tips come from scene.json in the data directory, and each of twenty
            // draws must be one of them.
            var tips = JObject.Parse(File.ReadAllText(Path.Combine(Scene.DataDirectory, "scene.json")))["TipDatabase"]["tips"].Select(t => (string)t).ToList();
            for (int i = 0; i < 20; i++)
            {
                Assert.Contains(DatabaseSystem.Get<InformationDatabase>().TipDatabase.GetRandomTip(), tips);
            }
        }
    }

    [Fact]
    public void TheGeometryHelpersMeasurePointsLinesAndCircles()
    {
        var origin = new Vector3(0, 0, 0);
        // Inside means strictly nearer than the radius: (1,1) lies about 1.41 from the origin,
        // under 2, while (2,0) lies exactly 2 away and fails.
        Assert.True(Utils.Math.CheckPointInsideCircle(new Vector3(1, 1, 0), origin, 2));
        Assert.False(Utils.Math.CheckPointInsideCircle(new Vector3(2, 0, 0), origin, 2));

        var end = new Vector3(10, 0, 0);
        // On the segment (0,0)-(10,0), a radius-2 circle 1 above its middle meets it and one 3
        // above does not; the asserts also pin a radius-2 circle at (-1,0) as not meeting it, and
        // a radius-3 circle at (12,0) as meeting it but not one at (14,0).
        Assert.True(Utils.Math.CheckIntersectionBetweenLineAndCircle(origin, end, new Vector3(5, 1, 0), 2));
        Assert.False(Utils.Math.CheckIntersectionBetweenLineAndCircle(origin, end, new Vector3(5, 3, 0), 2));
        Assert.False(Utils.Math.CheckIntersectionBetweenLineAndCircle(origin, end, new Vector3(-1, 0, 0), 2));
        Assert.True(Utils.Math.CheckIntersectionBetweenLineAndCircle(origin, end, new Vector3(12, 0, 0), 3));
        Assert.False(Utils.Math.CheckIntersectionBetweenLineAndCircle(origin, end, new Vector3(14, 0, 0), 3));

        Assert.Equal(0.5f, Utils.Math.CheckIntersectionBetweenRayAndCircle(origin, new Vector3(3, 0, 0), new Vector3(5, 2, 0), 4), 3);

        // Over 0..10 these cases wrap, 13 to 3 and -3 to 7, and a range with equal ends returns
        // the value unchanged.
        Assert.Equal(3f, Utils.Math.PingPong(13, 0, 10), 3);
        Assert.Equal(7f, Utils.Math.PingPong(-3, 0, 10), 3);
        Assert.Equal(5f, Utils.Math.PingPong(5, 0, 10), 3);
        Assert.Equal(42f, Utils.Math.PingPong(42, 10, 10), 3);

        float magnitude;
        // For (0,0)-(3,4) the out value is the squared distance, 25, and a limit of exactly 5
        // fails; the single-vector overload gives (0,2,0) a squared length of 4, which passes
        // against 3.
        Assert.True(Utils.Math.CheckDistanceOptimized(origin, new Vector3(3, 4, 0), 5.1f));
        Assert.False(Utils.Math.CheckDistanceOutMagnitudeOptimized(origin, new Vector3(3, 4, 0), 5, out magnitude));
        Assert.Equal(25f, magnitude, 3);
        Assert.True(Utils.Math.CheckDistanceOutMagnitudeOptimized(new Vector3(0, 2, 0), 3, out magnitude));
        Assert.Equal(4f, magnitude, 3);
    }

    [Fact]
    public void LoadingProgressIsTheAverageOfTheStartedSystems()
    {
        using (new Session())
        {
            // The scene's generator has finished once the session is open, so it reports 1; a new
            // one started with nothing to load also reports 1 and leaves one active object with a
            // GameSystem.
            var generator = (SystemGenerator)Host.Find("SystemGenerator");
            Assert.Equal(1f, generator.GetLoadingProgress());
            Assert.True(generator.IsLoadingDone());

            var idle = new GameObject("Idle").AddComponent<SystemGenerator>();
            idle.StartSystemAsync();
            Assert.Equal(1f, idle.GetLoadingProgress());
            Assert.Single(Engine.Objects, o => o.activeInHierarchy && o.GetComponent<GameSystem>() != null);
        }
    }
}
