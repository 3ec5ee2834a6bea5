/*
 * Checks the on-screen stick and the pump that fires. Pump makes strokes by moving the held mouse
 * between the top and bottom of the stick's box, one frame per stroke. After every frame it adds
 * each live TamaControl object to the static shots set, which keeps growing across calls, so the
 * pump test clears it first. Gauge reads the world x of the gauge objects memori1 and memori2.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlTests : Play
{
    // スティックの箱の上端・下端のスクリーン座標
    const float Top = 268f, Bottom = 26f;

    static HashSet<GameObject> shots = new HashSet<GameObject>();
    static bool up;

    static void Pump(int strokes)
    {
        for (int s = 0; s < strokes; s++)
        {
            // Each stroke reverses direction, so two strokes make one full cycle.
            up = !up;
            Engine.MouseMove(StickX, up ? Top : Bottom);
            Frames(1);
            // Shots are gathered every frame because each may leave and be destroyed before the
            // count.
            shots.UnionWith(Flying());
        }
    }

    static void Grab()
    {
        Engine.MouseDown(StickX, StickY);
        Frames(1);
    }

    static IEnumerable<GameObject> Flying() => Engine.Objects.Where(o => o.GetComponent<TamaControl>() != null);

    static float Gauge(string name) => Find(name).transform.position.x;

    [Fact]
    public void DraggingTheStickMovesItTheShipAndThePiston()
    {
        StartGame();
        Frames(70);
        GameObject stick = Find("stick"), ship = Find("sentouki2"), piston = Find("piston1");
        Engine.MouseDown(StickX, StickY);
        Frames(1);
        Engine.MouseMove(600f, 200f);
        Frames(1);
        // Inside the box the stick follows the mouse. The ship takes the stick's world x at a
        // fixed world y of -1.2. The piston's y rises 0.25 for every 1.9 the stick rises above
        // -2.9.
        Assert.Equal(600f, Pos(stick).x, 2);
        Assert.Equal(200f, Pos(stick).y, 2);
        Assert.Equal(stick.transform.position.x, ship.transform.position.x);
        Assert.Equal(-1.2f, ship.transform.position.y, 4);
        Assert.Equal(stick.transform.position.x, piston.transform.position.x);
        Assert.Equal(-1.8f + (stick.transform.position.y + 2.9f) * 0.25f / 1.9f, piston.transform.position.y, 4);

        // 押したまま箱の外へ出ても、スティックは箱の中に止まる
        Engine.MouseMove(0f, 1000f);
        Frames(1);
        // A drag far outside the box leaves the stick at world -2.5, -2.9, where the piston
        // formula above gives -1.8.
        Assert.Equal(new[] { -2.5f, -2.9f }, new[] { stick.transform.position.x, stick.transform.position.y });
        Assert.Equal(-2.5f, ship.transform.position.x);
        Assert.Equal(-1.8f, piston.transform.position.y, 4);

        // After release the stick stays put, and moving the mouse without a press does nothing.
        Engine.MouseUp();
        Engine.MouseMove(StickX, StickY);
        Frames(5);
        Assert.Equal(-2.5f, stick.transform.position.x);
    }

    [Fact]
    public void PumpingFiresVolleysThenHojuRefills()
    {
        StartGame();
        Frames(70);
        // A dansuu0 pickup raises tamakazu to 3, so each volley has three shots.
        Spawn(Meteor.dansuu0Prefab, Pos(Find("sentouki2")).x, Pos(Find("sentouki2")).y);
        Frames(2);
        Assert.Equal(3, GameManager.tamakazu);
        shots.Clear();
        Grab();
        // Eight strokes only charge the gauge; the next four fire one volley of three.
        Pump(8);
        Assert.Empty(shots);
        Assert.InRange(Gauge("memori1"), 1.5f, 2.5f);
        Pump(4);
        Assert.Equal(3, shots.Count);
        // Ordered by posi, the outer shots spread left and right while the middle one keeps its x.
        float[] x = shots.OrderBy(s => s.GetComponent<TamaControl>().posi).Select(s => s.transform.position.x).ToArray();
        Frames(20);
        float[] later = shots.OrderBy(s => s.GetComponent<TamaControl>().posi).Select(s => s.transform.position.x).ToArray();
        Assert.True(later[0] < x[0] && later[1] == x[1] && later[2] > x[2]);

        // hashasu 3: 3発ずつ3回
        Pump(200);
        Assert.Equal(9, shots.Count);
        // taiki set means the refill phase has begun.
        Assert.True(SikoControl.taiki);
        // 補充中はいくら動かしてもゲージは空のまま、memori2が進む
        Assert.Equal(0f, Gauge("memori1"));
        Assert.True(Gauge("memori2") > 0f);
        // After 120 frames no shot is left, the refill ends within six seconds, and then 12
        // strokes fire one more volley.
        Frames(120);
        Assert.Empty(Flying());
        Assert.True(RunUntil(() => !SikoControl.taiki, 6f));
        Pump(12);
        Assert.Equal(12, shots.Count);
    }

    [Fact]
    public void KandoChargesFasterAndSeizaiRefillsFaster()
    {
        StartGame();
        Frames(70);
        Grab();
        Pump(1);
        float before = Gauge("memori1");
        Pump(4);
        float plain = Gauge("memori1") - before;
        Spawn(Meteor.kando0Prefab, 360f, 486f);
        Spawn(Meteor.seizai0Prefab, 360f, 486f);
        Frames(2);
        Pump(4);
        // With the kando pickup, four strokes fill the gauge 1.2 times as far as the four before.
        Assert.Equal(plain * 1.2f, Gauge("memori1") - plain - before, 4);

        while (!SikoControl.taiki) Pump(1);
        Engine.MouseUp();
        Frames(60);
        // seizai 2 は 0.72/秒 (seizai 1 なら 0.48/秒)
        Assert.Equal(0.72f, Gauge("memori2"), 1);
    }
}
