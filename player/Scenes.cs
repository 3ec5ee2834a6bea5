// The game's two scenes, built in code as the editor would hold them: TitleScene and GameScene
// with their objects and prefabs. Sprites and sound clips are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("TitleScene", BuildTitle);
        Engine.RegisterScene("GameScene", BuildGame);
    }

    static Dictionary<string, Object> named;
    static List<GameObject> prefabs;

    static void BuildTitle()
    {
        named = new Dictionary<string, Object>();
        Camera();
        Make("TitleManager").AddComponent<TitleManager>();
        Text("StartButton", 0f, -2f).text = "START";
    }

    static void BuildGame()
    {
        named = new Dictionary<string, Object>();
        prefabs = new List<GameObject>();
        Camera();

        // 画面内の物
        Make("GameManager").AddComponent<GameManager>();
        Text("score", -1.5f, 4.8f);
        for (int n = 1; n <= 6; n++) Sprite(Make("life0" + n, -2.6f + 0.3f * (n - 1), 4.4f));
        Box(Make("pause0", 2.4f, 4.6f), 0.7f, 0.6f).AddComponent<PauseControl>();
        Text("Pausetext", 0f, 1f);
        Text("Itemtext", 0f, -4.6f).gameObject.AddComponent<ItemIndicate>();

        GameObject ship = Body(Make("sentouki2", 0f, -1.2f), "sentouki", 0.5f, 0.5f);
        ship.AddComponent<Sentouki>();
        Sprite(Make("piston1", 0f, -1.925f));
        Sprite(Make("souju", 0f, -3.85f));
        Box(Sprite(Make("stick", 0f, -3.85f)), 1f, 1f).AddComponent<ChinMove>();
        Make("SikoControl").AddComponent<SikoControl>().gameObject.AddComponent<AudioSource>();
        Sprite(Make("memori1", 0f, -4.9f));
        Make("HojuControl").AddComponent<HojuControl>();
        Sprite(Make("memori2", 0f, -4.97f));

        // 壁: 左右と下はwaku、上はuewaku、弾用は画面のすぐ外のtamawaku
        Wall("waku", -6.8f, 0f, 2f, 40f);
        Wall("waku", 6.8f, 0f, 2f, 40f);
        Wall("waku", 0f, -6.6f, 40f, 2f);
        Wall("uewaku", 0f, 6.6f, 40f, 2f);
        Wall("tamawaku", 0f, 5.3f, 7f, 0.5f);
        Wall("tamawaku", 0f, -5.3f, 7f, 0.5f);
        Wall("tamawaku", -3.1f, 0f, 0.5f, 11f);
        Wall("tamawaku", 3.1f, 0f, 0.5f, 11f);

        // プレハブ
        Prefab<TamaControl>("tama", "tama", 0.1f, 0.2f);
        Prefab<Teki0Control>("teki0", "teki", 0.5f, 0.5f);
        Prefab<Teki1Control>("teki1", "teki", 0.5f, 0.5f);
        Prefab<Teki2Control>("teki2", "teki", 0.5f, 0.5f);
        Prefab<Teki3Control>("teki3", "teki", 0.5f, 0.5f);
        Prefab<Teki4Control>("teki4", "teki", 0.5f, 0.5f);
        Prefab<Teki5Control>("teki5", "teki", 0.5f, 0.5f);
        Prefab<Teki6Control>("teki6", "teki", 0.5f, 0.5f);
        Prefab<Teki7Control>("teki7", "teki", 0.5f, 0.5f);
        Prefab<Teki8Control>("teki8", "teki", 0.5f, 0.5f);
        Prefab<Boss0Control>("boss0", "teki", 1.0f, 0.8f).gameObject.AddComponent<Rigidbody2D>();
        Prefab<Boss1Control>("boss1", "teki", 1.0f, 0.8f).gameObject.AddComponent<Rigidbody2D>();
        Prefab<Boss2Control>("boss2", "teki", 1.0f, 0.8f).gameObject.AddComponent<Rigidbody2D>();
        Prefab<FunnelControl>("funnel", "teki", 0.4f, 0.4f);
        Prefab<HoudanControl>("houdan", "houdan", 0.15f, 0.15f);
        Prefab<Houdan2Control>("houdan2", "houdan", 0.15f, 0.15f);
        Prefab<Houdan3Control>("houdan3", "houdan", 0.15f, 0.15f);
        Prefab<BombControl>("bomb", null, 0f, 0f);
        Prefab<InsekiControl>("inseki1", "inseki", 0.5f, 0.5f);
        Prefab<DansuControl>("dansuu0", "dansu", 0.3f, 0.3f);
        Prefab<HasshaControl>("hassha0", "hassha", 0.3f, 0.3f);
        Prefab<KandoControl>("kando0", "kando", 0.3f, 0.3f);
        Prefab<LifeControl>("life0", "life", 0.3f, 0.3f);
        Prefab<SeizaiControl>("seizai0", "seizai", 0.3f, 0.3f);
        Prefab<CoinControl>("coin1", "coin", 0.3f, 0.3f);

        foreach (GameObject go in new List<GameObject>(Engine.Objects).Concat(prefabs))
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Wire(mb);
    }

    /// <summary>
    /// Sets each public field as the editor's inspector would: a GameObject or Text field gets the
    /// object of the same name (or name + "Prefab"), a Sprite[] gets blank explosion frames and an
    /// AudioClip a blank clip.
    /// </summary>
    static void Wire(MonoBehaviour mb)
    {
        foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            string key = f.Name.EndsWith("Prefab") ? f.Name.Substring(0, f.Name.Length - 6) : f.Name;
            if (f.FieldType == typeof(GameObject) && named.TryGetValue(key, out Object o) && o is GameObject) f.SetValue(mb, o);
            if (f.FieldType == typeof(Text) && named.TryGetValue(key + ".Text", out Object t)) f.SetValue(mb, t);
            if (f.FieldType == typeof(Sprite[])) f.SetValue(mb, new[] { new Sprite(), new Sprite(), new Sprite() });
            if (f.FieldType == typeof(AudioClip)) f.SetValue(mb, new AudioClip());
        }
    }

    static void Camera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<UnityEngine.Camera>();
    }

    static GameObject Make(string name, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        named[name] = go;
        return go;
    }

    static Text Text(string name, float x, float y)
    {
        Text text = Make(name, x, y).AddComponent<Text>();
        named[name + ".Text"] = text;
        return text;
    }

    static GameObject Sprite(GameObject go)
    {
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Box(GameObject go, float w, float h)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static GameObject Body(GameObject go, string tag, float w, float h)
    {
        go.tag = tag;
        Box(Sprite(go), w, h).AddComponent<AudioSource>();
        return go;
    }

    static void Wall(string tag, float x, float y, float w, float h)
    {
        Box(new GameObject(tag) { tag = tag }, w, h).transform.position = new Vector3(x, y, 0f);
    }

    static T Prefab<T>(string name, string tag, float w, float h) where T : MonoBehaviour, new()
    {
        GameObject go = Engine.Prefab(name);
        named[name] = go;
        prefabs.Add(go);
        if (tag != null) Body(go, tag, w, h);
        else Sprite(go);
        return go.AddComponent<T>();
    }
}
