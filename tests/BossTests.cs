/*
 * Checks the three stage bosses from spawn to stage clear. Boss starts the game, gives the ship 99
 * lives, writes the GameManager statics the boss is given and spawns it two blocks below the top
 * edge. The tests then run frames until the script's public mode field changes and check each
 * attack; Field reads that field through reflection, because the boss scripts share no type.
 * ShootDown ends each test: it fires until bom is set, gathers the four explosion names, checks
 * the points gained and waits for the clear banner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    /// <summary>Makes the boss as GameManager's Makeboss does in the stage that has it, with a life to spare for the ship.</summary>
    static GameObject Boss(System.Func<GameManager, GameObject> prefab, string name, int danma, int fallspeed = 1)
    {
        StartGame();
        Frames(70);
        // Ninety-nine lives keep the rams from ending the game before the boss is shot down.
        GameManager.life = 99;
        GameManager.danma = danma;
        GameManager.fallspeed = fallspeed;
        // Coordinates are screen pixels; Spawn turns them into a world point.
        GameObject boss = Spawn(prefab(Manager), 360f, Screen.height - GameManager.block * 2f);
        boss.name = name;
        Frames(1);
        return boss;
    }

    /// <summary>A public field of the boss's script (Boss0/1/2Control share no type).</summary>
    static T Field<T>(GameObject boss, string name)
    {
        // GetField finds only public fields, so a wrong or private name gives null and the
        // GetValue call throws; the cast also throws unless the field is exactly T.
        MonoBehaviour script = boss.GetComponents<MonoBehaviour>()[0];
        return (T)script.GetType().GetField(name).GetValue(script);
    }

    static int Mode(GameObject boss) => Field<int>(boss, "mode");

    static bool Bom(GameObject boss) => Field<bool>(boss, "bom");

    /// <summary>Shoots until the boss explodes in four bursts and the stage clears; says how many hits it took.</summary>
    static int ShootDown(GameObject boss)
    {
        int hits = 0;
        // The cap of 30 stops the loop if bom is never set; the count returned is what callers
        // compare, for example 21 for boss1.
        while (!Bom(boss) && hits < 30)
        {
            Shoot(boss);
            hits++;
        }
        var bursts = new System.Collections.Generic.HashSet<string>();
        // Names are gathered on every check because an explosion object may be gone before bomb4
        // appears; Burst returns true once bomb4 exists.
        bool Burst() { bursts.UnionWith(Engine.Objects.Select(o => o.name).Where(n => n.StartsWith("bomb"))); return Find("bomb4") != null; }
        Assert.True(RunUntil(Burst, 2f));
        // 最後の爆発の途中で長くポーズしても、解除すればボスは消える
        PressPause();
        Frames(450);
        PressPause();
        Assert.True(RunUntil(() => { Burst(); return boss == null; }, 3f));
        // Sorting makes the check independent of the order the bursts came in.
        Assert.Equal(new[] { "bomb1", "bomb2", "bomb3", "bomb4" }, bursts.OrderBy(n => n));
        // Substring(6) drops "SCORE:" and leaves the number; the score one frame later is compared
        // with it.
        int score = int.Parse(Text("score").Substring(6));
        Frames(1);
        // 1000 × level, and now and then an enemy that the ship rammed in the same frame
        Assert.InRange(int.Parse(Text("score").Substring(6)) - score, 1000 * GameManager.level, 1999);
        Assert.True(RunUntil(() => Text("Pausetext") == "STAGE0 CLEAR", 3f));
        return hits;
    }

    [Fact]
    public void Boss1FunnelsAttackInEachMode2ThenTheStageClears()
    {
        GameObject boss = Boss(gm => gm.boss1Prefab, "boss1", 180);
        GameObject f1 = Find("funnel1"), f2 = Find("funnel2");
        // Each funnel starts 192 px to one side of the boss; their height is compared only after
        // one more frame.
        Assert.Equal(Pos(boss).x - 192f, Pos(f1).x, 1);
        Assert.Equal(Pos(boss).x + 192f, Pos(f2).x, 1);
        Frames(1);
        Assert.Equal(Pos(boss).y, Pos(f2).y, 1);

        for (int round = 0; round < 2; round++)
        {
            // Each round waits for mode 2, sees both funnels climb more than 48 px above the boss
            // and fire, then waits for mode 1 and finds f1 back at the boss's height and f2 at its
            // right-hand offset.
            Assert.True(RunUntil(() => Mode(boss) == 2, 12f));
            int shots = Count("houdan2");
            Assert.True(RunUntil(() => Pos(f1).y < Pos(boss).y - 48f && Pos(f2).y < Pos(boss).y - 48f, 2f));
            Assert.True(RunUntil(() => Count("houdan2") > shots, 2f));
            Assert.True(RunUntil(() => Mode(boss) == 1, 12f));
            Assert.Equal(Pos(boss).y, Pos(f1).y, 1);
            Assert.Equal(Pos(boss).x + 192f, Pos(f2).x, 1);
        }

        // An unchanged error count shows nothing threw while the funnels were removed along with
        // the boss.
        int errors = Engine.Errors;
        Assert.Equal(21, ShootDown(boss));
        Assert.True(f1 == null && f2 == null);
        Assert.Equal(errors, Engine.Errors);
        Assert.True(RunUntil(() => Text("Pausetext") == "THANK YOU FOR PLAYING", 3f));
        Assert.True(RunUntil(() => Engine.SceneName == "TitleScene", 3f));
    }

    [Fact]
    public void Boss0StrafesFiringThreeShellsThenRamsAndClears()
    {
        GameObject boss = Boss(gm => gm.boss0Prefab, "boss0", 120);
        Assert.True(RunUntil(() => Mode(boss) == 1, 5f));
        // Mode 1 holds the boss between 770 and 790 px high.
        Assert.InRange(Pos(boss).y, 770f, 790f);
        Assert.True(RunUntil(() => Count("houdan2") >= 3, 9f));
        // The first three shells, in the order Engine.Objects lists them, carry houkou 1, 2 and 3.
        Assert.Equal(new[] { 1, 2, 3 }, Engine.Objects.Select(o => o.GetComponent<Houdan2Control>()).Where(h => h != null).Select(h => h.houkou).Take(3));
        Assert.True(RunUntil(() => Mode(boss) == 2, 10f));
        // In mode 2 the boss rams, so the ship must lose a life within five seconds.
        int life = GameManager.life;
        Assert.True(RunUntil(() => GameManager.life < life, 5f));
        Assert.True(RunUntil(() => Mode(boss) == 1, 12f));
        ShootDown(boss);
    }

    [Fact]
    public void Boss2SweepsWithHomingShotsThenTracksFiringUpward()
    {
        // 落下速度6では、モード0の最後の一歩が止まる線を8 px 越える
        GameObject boss = Boss(gm => gm.boss2Prefab, "boss2", 120, 6);
        Assert.True(RunUntil(() => Mode(boss) == 1, 5f));
        Assert.True(RunUntil(() => Count("houdan2") >= 3, 9f));
        // Assert.All would also pass with no shells, but the wait above has already seen at least
        // three.
        Assert.All(Engine.Objects.Select(o => o.GetComponent<Houdan2Control>()).Where(h => h != null), h => Assert.Equal(1, h.homing));
        Assert.True(RunUntil(() => Mode(boss) == 2, 10f));

        // 自機がスティックで逃げ続けると突進はせず、9秒でスイープに戻る
        float top = Pos(boss).y;
        // Dodge keeps the held stick, and with it the ship, 256 px to the side of the boss: left
        // when the boss is right of 360, right otherwise.
        void Dodge() { float x = Pos(boss).x; Engine.MouseMove(x > 360f ? x - 256f : x + 256f, StickY); }
        Engine.MouseDown(StickX, StickY);
        Assert.True(RunUntil(() => { Dodge(); return Count("houdan3") > 0; }, 2f));
        Assert.True(Engine.Objects.Select(o => o.GetComponent<Houdan3Control>()).First(h => h != null).uemuki);
        Assert.True(RunUntil(() => { Dodge(); return Mode(boss) == 1; }, 12f));
        Engine.MouseUp();
        Assert.Equal(top, Pos(boss).y, 1);

        // 次のモード2では自機の真上に来て下へ突進し、元の高さへ戻る
        Assert.True(RunUntil(() => Mode(boss) == 2, 10f));
        int life = GameManager.life;
        Assert.True(RunUntil(() => Pos(boss).y < top - 200f, 5f));
        Assert.True(RunUntil(() => GameManager.life < life, 1f));
        Assert.True(RunUntil(() => Mode(boss) == 1, 12f));
        // After the ram the boss may stop up to 1 px below or 6 px above its former height.
        Assert.InRange(Pos(boss).y, top - 1f, top + 6f);
        // The shoot-down takes one hit per remaining life plus one more.
        Assert.Equal(Field<int>(boss, "life") + 1, ShootDown(boss));
    }
}
