using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene, empty PlayerPrefs and the game's static state as at launch.
public abstract class GameTest
{
    static readonly Dictionary<FieldInfo, object> launch = typeof(Constant).GetFields(BindingFlags.Static | BindingFlags.Public)
        .ToDictionary(field => field, field => field.GetValue(null));

    protected GameTest()
    {
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in launch)
        {
            field.Key.SetValue(null, field.Value);
        }
        Engine.SetField(typeof(InAppHandler), "initialized", false);
        Engine.SetField(typeof(PreferenceManager), "TOTAL_PLAYED_LEVELS", 0);
    }

    protected static Level Start(Constant.Guns gun)
    {
        Level level = Scene.BuildLevel(gun);
        Engine.Run(0.1f);
        return level;
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected static Bullet Shoot(Vector3 from, float vx, float vy)
    {
        Bullet bullet = ObjectPool.Spawn(Scene.BulletPrefab(), from);
        bullet.resetBullet();
        bullet.rigidbody2D.velocity = new Vector2(vx, vy);
        return bullet;
    }
}

public class LaunchAndTimedTests : GameTest
{
    [Fact]
    public void LaunchLoadsTheMainMenuAdditively()
    {
        Scene.Make("PlayHaven").AddComponent<PlayHavenCustomHandler>();
        Engine.Run(0.02f);
        Assert.Null(Application.loadedLevelName);
        Engine.Run(0.04f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("PlayHaven"));
    }

    [Fact]
    public void TimedEffectsDestroyPulseAndTypeOut()
    {
        GameObject smoke = Scene.Inactive("Smoke");
        smoke.AddComponent<Destroy>().lifetime = 0.5f;
        smoke.SetActive(true);
        GameObject pulse = Scene.Make("Pulse");
        pulse.AddComponent<ScaleUpDownAnimation>();
        GameObject text = Scene.Make("Text");
        text.AddComponent<TextMesh>().text = "Howdy";
        text.AddComponent<TutorialText>().time = 1;
        float min = 2, max = 0;
        for (int frame = 0; frame < 15; frame++)
        {
            Engine.Run(0.02f);
            min = Math.Min(min, pulse.transform.localScale.x);
            max = Math.Max(max, pulse.transform.localScale.x);
        }
        Assert.True(smoke);
        Assert.Equal("Ho", text.GetComponent<TextMesh>().text);
        Assert.Equal(1f, min, 3);
        Assert.Equal(1.1f, max, 3);
        Engine.Run(0.3f);
        Assert.True(pulse.transform.localScale.x < 1.1f);
        Assert.False(smoke);
        Engine.Run(0.5f);
        Assert.Equal("Howdy", text.GetComponent<TextMesh>().text);
    }
}
