/*
 * Checks the fights between ship and enemies: shots against enemies and meteors, how enemy shells
 * move, the cost of a hit, game over, pause and pickups. Each test starts the game, waits 70
 * frames, spawns objects from prefabs held by GameManager or by other prefabs' scripts, then
 * checks screen positions, the score text and GameManager statics. HitShip drops an object onto
 * the ship and runs two frames so the collision has finished before the asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
    /// <summary>
    /// Looked up by name each time, so it yields null once the ship is destroyed.
    /// </summary>
    static GameObject Ship => Find("sentouki2");
    /// <summary>
    /// The shell prefabs are not fields of GameManager; they are read from the prefabs of the
    /// enemies and boss that fire them.
    /// </summary>
    static GameObject Houdan => Manager.teki0Prefab.GetComponent<Teki0Control>().houdanPrefab;
    static GameObject Houdan2 => Manager.teki1Prefab.GetComponent<Teki1Control>().houdan2Prefab;
    static GameObject Houdan3 => Manager.boss2Prefab.GetComponent<Boss2Control>().houdan3Prefab;

    static void HitShip(GameObject prefab)
    {
        Spawn(prefab, Pos(Ship).x, Pos(Ship).y);
        Frames(2);
    }

    [Fact]
    public void ShotsCostAnEnemyItsLivesThenItExplodesAndScores()
    {
        StartGame();
        Frames(70);
        int level = GameManager.level;
        GameManager.danma = 10;
        GameObject teki = Spawn(Manager.teki0Prefab, 200f, 1000f);
        Teki0Control control = teki.GetComponent<Teki0Control>();
        // With life 1, the first shot takes the enemy to 0 without exploding and the second sets
        // bom.
        control.life = 1;
        Frames(1);
        Shoot(teki);
        Assert.Equal(0, control.life);
        Assert.False(control.bom);
        // A green channel other than 1 shows that the hit changed the sprite's colour.
        Assert.NotEqual(1f, teki.GetComponent<SpriteRenderer>().color.g);
        Assert.Equal(0, Count("tama0"));
        Shoot(teki);
        Assert.True(control.bom);
        Assert.NotNull(teki);
        // 爆発中は撃たない
        int shells = Count("houdan(");
        Frames(10);
        Assert.Equal(shells, Count("houdan("));
        Frames(50);
        Assert.True(teki == null);
        // The level is read at the start because it is set to 0 further down.
        Assert.Equal("SCORE:" + 50 * level, Text("score"));

        // 自機が無くても敵はそれぞれの型で動き、撃ち落とされて点になる
        Object.Destroy(Ship);
        Frames(1);
        int errors = Engine.Errors;
        GameObject teki4 = Spawn(Manager.teki4Prefab, 300f, 1100f), teki5 = Spawn(Manager.teki5Prefab, 500f, 1100f);
        teki4.GetComponent<Teki4Control>().life = 0;
        teki5.GetComponent<Teki5Control>().life = 0;
        // Level 0 is set after teki4 and teki5 exist and before teki7 is made; the later score
        // check still expects 200 × the earlier level.
        GameManager.level = 0;
        GameObject teki7 = Spawn(Manager.teki7Prefab, 360f, 1100f);
        Frames(10);
        // Ten frames after spawning, teki4 has kept its x while falling, and teki7 has dropped
        // between 1 and 100 px.
        Assert.Equal(300f, Pos(teki4).x, 1);
        Assert.True(Pos(teki4).y < 1100f);
        Assert.InRange(Pos(teki7).y, 1000f, 1099f);
        Shoot(teki4);
        Shoot(teki5);
        Assert.True(RunUntil(() => teki4 == null && teki5 == null, 1f));
        // One more frame lets the score text catch up with the last explosion.
        Frames(1);
        Assert.Equal("SCORE:" + 200 * level, Text("score"));
        // An unchanged error count means no enemy script threw while there was no ship.
        Assert.Equal(errors, Engine.Errors);
    }

    [Fact]
    public void EnemyShotsFallDriftHomeOrClimbAndLeave()
    {
        StartGame();
        Frames(70);
        GameObject plain = Spawn(Houdan, 100f, 1000f);
        GameObject left = Spawn(Houdan2, 300f, 1000f), right = Spawn(Houdan2, 420f, 1000f);
        // houkou 1 and 2 make shells drift left and right respectively.
        left.GetComponent<Houdan2Control>().houkou = 1;
        right.GetComponent<Houdan2Control>().houkou = 2;
        GameObject homing = Spawn(Houdan2, 100f, 1100f), aimed = Spawn(Houdan2, 600f, 1100f);
        // homing 1 curves toward the ship; homing 2 flies straight along the line to it.
        homing.GetComponent<Houdan2Control>().homing = 1;
        aimed.GetComponent<Houdan2Control>().homing = 2;
        GameObject climbing = Spawn(Houdan3, 600f, 800f);
        // With uemuki set, the Houdan3 shell first climbs above 800 px, then is below its peak 60
        // frames later.
        climbing.GetComponent<Houdan3Control>().uemuki = true;
        climbing.GetComponent<Houdan3Control>().homing = 1;
        Frames(20);
        Assert.Equal(100f, Pos(plain).x, 2);
        Assert.True(Pos(plain).y < 1000f);
        Assert.True(Pos(left).x < 300f && Pos(right).x > 420f);
        Assert.True(Pos(homing).x > 100f && Pos(homing).y < 1100f);
        // homing 2 は自機へ向かう直線の上を進む
        Assert.Equal((360f - 600f) / (486f - 1100f), (Pos(aimed).x - 600f) / (Pos(aimed).y - 1100f), 2);
        float top = Pos(climbing).y;
        Assert.True(top > 800f);
        Frames(60);
        Assert.True(Pos(climbing).y < top);

        // Ten seconds lets every shell leave and be destroyed; Unity's overloaded == makes
        // destroyed objects equal null.
        Seconds(10f);
        Assert.All(new[] { plain, left, right, homing, aimed, climbing }, shot => Assert.True(shot == null));

        // 狙う弾の速さはブロックの大きさに比例する
        float Fall(float block)
        {
            // Fall sets the block size and measures how far an aimed shell drops in the ten frames
            // after its first; 96 against 48 must give twice the distance, within 0.5 %.
            GameManager.block = block;
            GameObject shot = Spawn(Houdan2, 600f, 1100f);
            shot.GetComponent<Houdan2Control>().homing = 2;
            Frames(1);
            float y = Pos(shot).y;
            Frames(10);
            return y - Pos(shot).y;
        }
        Assert.InRange(Fall(96f) / Fall(48f), 1.99f, 2.01f);

        // 自機が無くても狙う弾は生まれ、まっすぐ落ちる
        Object.Destroy(Ship);
        Frames(1);
        int errors = Engine.Errors;
        GameObject lost = Spawn(Houdan2, 300f, 1000f), lost3 = Spawn(Houdan3, 500f, 1000f);
        lost.GetComponent<Houdan2Control>().homing = 2;
        Frames(10);
        // Without a ship, the aimed shell keeps its x, and the Houdan3 shell still moves down.
        Assert.Equal(300f, Pos(lost).x, 1);
        Assert.True(Pos(lost).y < 1000f && Pos(lost3).y < 1000f);
        Assert.Equal(errors, Engine.Errors);
    }

    [Fact]
    public void TouchingAnEnemyAShotOrAMeteorCostsOneLifeThenInvincibility()
    {
        StartGame();
        Frames(70);
        HitShip(Houdan);
        // The first hit takes life from 5 to 4, and one frame later the fifth life icon is gone.
        Assert.Equal(4, GameManager.life);
        Frames(1);
        Assert.Null(Find("life05"));
        Assert.NotNull(Find("life04"));
        Assert.NotEqual(1f, Ship.GetComponent<SpriteRenderer>().color.g);
        // A hit during invincibility costs nothing; after 2.4 seconds alpha is back to 1 and the
        // next hit counts.
        HitShip(Manager.teki1Prefab);
        Assert.Equal(4, GameManager.life);
        Seconds(2.4f);
        Assert.Equal(1f, Ship.GetComponent<SpriteRenderer>().color.a);
        HitShip(Manager.teki1Prefab);
        Assert.Equal(3, GameManager.life);
        Seconds(2.5f);
        // A meteor costs a life just as a shell or an enemy does.
        HitShip(Manager.inseki1Prefab);
        Assert.Equal(2, GameManager.life);
    }

    [Fact]
    public void LastHitBlowsUpTheShipAndReturnsToTitleWithoutPause()
    {
        StartGame();
        Frames(70);
        // Each pass costs a life and waits 2.5 seconds for invincibility to end; the hit after
        // life reaches 0 destroys the ship.
        while (GameManager.life > 0)
        {
            HitShip(Houdan);
            Seconds(2.5f);
        }
        HitShip(Houdan);
        Assert.True(RunUntil(() => Ship == null, 1f));
        // The piston and souju go when the ship does.
        Assert.Null(Find("piston1"));
        Assert.Null(Find("souju"));
        Assert.True(RunUntil(() => Text("Pausetext") == "GAMEOVER", 1f));
        // At game over a press on pause changes nothing: the banner stays and the pause flag stays
        // false.
        PressPause();
        Assert.Equal("GAMEOVER", Text("Pausetext"));
        Assert.False(Find("pause0").GetComponent<PauseControl>().pause);
        Assert.True(RunUntil(() => Engine.SceneName == "TitleScene", 3f));

        // Starting again from the title must restore 5 lives and a ship without the constructor's
        // reset.
        StartGame();
        Frames(1);
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.Equal(5, GameManager.life);
        Assert.NotNull(Ship);
    }

    [Fact]
    public void PauseStopsEveryMovementAndTheClockUntilPressedAgain()
    {
        StartGame();
        Frames(70);
        GameObject teki = Spawn(Manager.teki1Prefab, 100f, 1100f);
        Frames(1);
        PressPause();
        Assert.Equal("PAUSE", Text("Pausetext"));
        Vector3 at = Pos(teki);
        // dt2 is the clock that the stage timeline in StageTests is read against; it must not move
        // while paused.
        float clock = GameManager.dt2;
        Engine.MouseDown(StickX, StickY);
        Frames(60);
        Engine.MouseUp();
        Assert.Equal(at.y, Pos(teki).y);
        Assert.Equal(clock, GameManager.dt2);
        // A drag while paused must not move the stick from world x 0.
        Assert.Equal(0f, Find("stick").transform.position.x);
        PressPause();
        Assert.Equal("", Text("Pausetext"));
        Frames(10);
        Assert.True(Pos(teki).y < at.y);
        Assert.True(GameManager.dt2 > clock);
    }

    [Fact]
    public void MeteorDriftsAndDropsOnePickupWhenShotOrRammed()
    {
        StartGame();
        Frames(70);
        // "life0(" matches only dropped clones, not the life icons life01 to life06.
        string[] pickups = { "dansuu0", "hassha0", "kando0", "life0(", "seizai0", "coin1" };
        GameObject meteor = Spawn(Manager.inseki1Prefab, 200f, 1000f);
        meteor.GetComponent<InsekiControl>().v = 20f;
        Frames(1);
        Vector3 at = Pos(meteor);
        Frames(10);
        Assert.True(Pos(meteor).x > at.x && Pos(meteor).y < at.y);
        Shoot(meteor);
        Assert.True(RunUntil(() => meteor == null, 1f));
        // Exactly one pickup appears across the six names, and the meteor is worth 10 points.
        Assert.Equal(1, pickups.Sum(Count));
        Frames(1);
        Assert.Equal("SCORE:10", Text("score"));

        // 自機にぶつかっても爆発する (落ちた物はその場で取られる)
        HitShip(Manager.inseki1Prefab);
        // Ramming a meteor costs one life.
        Assert.Equal(4, GameManager.life);
        Assert.True(RunUntil(() => Count("inseki1") == 0, 1f));
    }

    [Fact]
    public void PickupsRaiseTheirValueUpToTheCapAndCoinsScore()
    {
        StartGame();
        Frames(70);
        InsekiControl m = Meteor;
        HitShip(m.dansuu0Prefab);
        HitShip(m.hassha0Prefab);
        HitShip(m.kando0Prefab);
        HitShip(m.seizai0Prefab);
        HitShip(m.life0Prefab);
        HitShip(m.coin1Prefab);
        // One of each pickup is taken in turn, and the coin alone brings the score to 500.
        Assert.Equal(new[] { 3, 4, 2, 2, 6 }, new[] { GameManager.tamakazu, GameManager.hashasu, GameManager.kando, GameManager.seizai, GameManager.life });
        // Itemtext shows seizai, kando, hashasu and tamakazu, in that order.
        Assert.Equal("S:2  K:2  H:4  D:3", Text("Itemtext"));
        Assert.Equal("SCORE:500", Text("score"));
        Assert.NotNull(Find("life06"));

        // Six more dansuu0 leave tamakazu at 7, and at 99 lives a life pickup changes nothing.
        for (int n = 0; n < 6; n++) HitShip(m.dansuu0Prefab);
        Assert.Equal(7, GameManager.tamakazu);
        GameManager.life = 99;
        HitShip(m.life0Prefab);
        Assert.Equal(99, GameManager.life);

        // 取られなかったものは下の壁から消える
        Spawn(m.coin1Prefab, 100f, 100f);
        Assert.True(RunUntil(() => Count("coin1") == 0, 10f));
    }
}
