/*
 * Checks the step from title to game and the stage 0 timeline. The timeline test runs frames until
 * dt2 reaches 206 or the scene changes, recording the dt2 at which each object name is first seen.
 * Each enemy type must then appear within twelve seconds of its start, and the boss within its
 * one-second window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : Play
{
    [Fact]
    public void StartButtonLoadsGameScene()
    {
        Assert.Null(Find("GameManager"));
        StartGame();
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.NotNull(Find("GameManager"));
        Assert.NotNull(Find("sentouki2"));
    }

    [Fact]
    public void StageStartShowsBannerScoreAndFiveLives()
    {
        StartGame();
        Seconds(3f);
        Assert.Equal("STAGE0", Text("Pausetext"));
        Assert.Equal("SCORE:0", Text("score"));
        Assert.Equal(5, GameManager.life);
        Assert.Equal(new[] { true, true, true, true, true, false },
                     Enumerable.Range(1, 6).Select(n => Find("life0" + n) != null));
        Seconds(2f);
        Assert.Equal("", Text("Pausetext"));
    }

    [Fact]
    public void Stage0TimelineSpawnsEachWaveAndTheBoss()
    {
        StartGame();
        Frames(1);
        // Ninety-nine lives keep the ship alive through the whole timeline.
        GameManager.life = 99;
        int errors = Engine.Errors;
        var first = new Dictionary<string, float>();
        while (GameManager.dt2 < 206f && Engine.SceneName == "GameScene")
        {
            Frames(1);
            // Clones are named after their prefab plus "(Clone)", so one entry stands for a whole
            // enemy type.
            foreach (GameObject go in Engine.Objects)
                if (!first.ContainsKey(go.name)) first[go.name] = GameManager.dt2;
        }
        float[] from = { 2, 18, 38, 56, 74, 92, 110, 128, 144 };
        for (int n = 0; n < 9; n++)
            Assert.InRange(first["teki" + n + "(Clone)"], from[n], from[n] + 12f);
        Assert.InRange(first["boss1"], 204f, 205f);
        Assert.True(first.ContainsKey("inseki1(Clone)"));
        // 窓を過ぎた敵は壁から出て行った
        for (int n = 0; n < 8; n++) Assert.Equal(0, Count("teki" + n));
        Assert.Equal(errors, Engine.Errors);
    }
}
