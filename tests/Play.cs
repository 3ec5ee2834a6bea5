// Drives the scenes that player/ builds, as the player does: the start button, the mouse and frames.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    // スティックの中心のスクリーン座標
    protected const float StickX = 360f, StickY = 147f;

    static readonly (FieldInfo, object)[] launch = typeof(GameManager).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected Play()
    {
        // As a fresh launch of the program: every static of the scripts back to its first value.
        foreach (var (field, value) in launch) field.SetValue(null, value);
        UnityEngine.Time.timeScale = 1f;
        Engine.MouseUp();
        Scenes.Register();
        Engine.LoadScene("TitleScene");
    }

    protected static void StartGame()
    {
        GameObject.Find("TitleManager").GetComponent<TitleManager>().PushStartButton();
        Frames(1);
    }

    protected static void Frames(int n) => Engine.Step(n);
    protected static void Seconds(float s) => Engine.Step((int)(s * 60));

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static GameManager Manager => Find("GameManager").GetComponent<GameManager>();
    protected static int Count(string name) => Engine.Objects.Count(o => o.name.StartsWith(name));
    protected static Vector3 Pos(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    /// <summary>Makes an object from a prefab and puts it at a screen point, as GameManager does.</summary>
    protected static GameObject Spawn(GameObject prefab, float x, float y)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 100f));
        return go;
    }

    protected static GameObject TamaPrefab => Find("SikoControl").GetComponent<SikoControl>().tamaPrefab;
    protected static InsekiControl Meteor => Manager.inseki1Prefab.GetComponent<InsekiControl>();

    /// <summary>Puts one of the ship's shots on the target and lets it hit.</summary>
    protected static void Shoot(GameObject target)
    {
        Spawn(TamaPrefab, Pos(target).x, Pos(target).y);
        Frames(2);
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds; says whether it held.</summary>
    protected static bool RunUntil(System.Func<bool> done, float seconds)
    {
        for (int n = 0; n < seconds * 60; n++)
        {
            if (done()) return true;
            Frames(1);
        }
        return done();
    }

    /// <summary>A press on pause0, one frame long.</summary>
    protected static void PressPause()
    {
        Engine.MouseDown(667f, 1229f);
        Frames(1);
        Engine.MouseUp();
    }
}
