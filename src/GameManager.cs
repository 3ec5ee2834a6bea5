/*
 * Runs the enemy schedule of each stage. On every unpaused frame, Update advances its clocks,
 * checks which wave window of the current stage is open, and calls a Make method. That method
 * instantiates a prefab, copies a life value into its control script, and places it on a
 * fifteen-column screen grid converted to world space. Static fields keep the stage, timing values
 * and once-only flags across scene loads, and other scripts read them. The static gameover and
 * stageclear flags make Update start the Gameover or StageClear coroutine once. These show text on
 * the pause object's label, then advance the stage or load TitleScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Per-type life handed to each spawned enemy. The stage windows in Update overwrite these
    /// before spawning: teki values to 0, boss values to 20, 5 or 4. Each Make method then copies
    /// the current value into the new instance's control script.
    /// </summary>
    private int teki0life = 3;
    private int teki1life = 3;
    private int teki2life = 3;
    private int teki3life = 3;
    private int teki4life = 3;
    private int teki5life = 3;
    private int teki6life = 3;
    private int teki7life = 3;
    private int teki8life = 3;

    private int boss1life = 20;
    private int boss2life = 20;
    private int boss0life = 20;

    Vector3 StartPos;

    /// <summary>
    /// Frame counter shared by all stages. Start does not reset it and stage changes leave it
    /// alone, so it keeps counting across them. Gameover and the final-stage branch of StageClear2
    /// set it to 100, which is past the 60-frame warm-up, so dt keeps its measured average after
    /// such a reload.
    /// </summary>
    public static int i = 0;

    public static int stage = 1;
    public static int level = 1;

    public static int fallspeed = 1;
    public static int fallspeed2 = 1;
    /// <summary>
    /// HasshaControl reads this once per pickup, as a factor in its fall step.
    /// </summary>
    public static float fallspeed3 = 0.4f;

    /// <summary>
    /// dt2 is the stage clock in seconds, summed from Time.deltaTime on unpaused frames only.
    /// </summary>
    public static float dt = 0;
    public static float dt2 = 0;

    /// <summary>
    /// Scale factor in every seconds-to-frames conversion, such as (7f * jt) / dt; a value of 1
    /// keeps the seconds as written.
    /// </summary>
    public static int jt = 1;

    public static int tamaspeed = 2;
    public static int tamakazu = 2;
    public static int kando = 1;
    public static int life = 3;

    public static int seizai = 1;

    public static int houdanspeed = 2;
    public static int atktime = 720;

    public static int hashasu = 3;
    public static int danma = 720;

    public static int stnum = 7;

    /// <summary>
    /// Once-only guards: isCalledOnce for StageClear, isCLROnce for StageClear2, bossOnce for a
    /// stage's boss spawn, and startOnce for StageStart. Start clears the others but not bossOnce,
    /// which only Gameover and the final-stage branch of StageClear2 clear.
    /// </summary>
    public static bool gameover = false;
    public static bool stageclear = false;

    public static bool isCalledOnce = false;
    public static bool isCLROnce = false;
    public static bool bossOnce = false;
    public static bool startOnce = false;

    public GameObject pause0;

    public GameObject teki0Prefab;
    public GameObject teki1Prefab;
    public GameObject teki2Prefab;
    public GameObject teki3Prefab;
    public GameObject teki4Prefab;
    public GameObject teki5Prefab;
    public GameObject teki6Prefab;
    public GameObject teki7Prefab;
    public GameObject teki8Prefab;

    public GameObject boss1Prefab;
    public GameObject boss2Prefab;
    public GameObject boss0Prefab;

    public GameObject inseki1Prefab;

    public GameObject life01;
    public GameObject life02;
    public GameObject life03;
    public GameObject life04;
    public GameObject life05;
    public GameObject life06;

    /// <summary>
    /// Width of one of fifteen screen columns, in pixels. Screen.width / 15 is integer division, so
    /// it truncates before the value is stored as a float: 1080 gives 72, and 1000 gives 66.
    /// </summary>
    public static float block;

    public Text score;

    private int myScore;

    void Start()
    {
        life = 5;

        stage = 0;
        stnum = 0;

        atktime = 420;

        tamaspeed = 5;

        block = Screen.width / 15;

        dt2 = 0;
        isCalledOnce = false;
        isCLROnce = false;
        startOnce = false;
        gameover = false;
    }

    /// <summary>
    /// h collects random steps toward a meteor spawn. j picks the spawn side for Maketeki5,
    /// Maketeki6 and Maketeki7. k and k8 time the spawns within a wave.
    /// </summary>
    private int h;
    private int j;
    private float k;
    private float k8;
    private bool isGameoverOnce;

    // Update is called once per frame
    void Update()
    {

        // Gameover starts once for this scene; the coroutine clears the flag after its waits.
        if (gameover && !isGameoverOnce)
        {
            isGameoverOnce = true;
            stageclear = false;
            StartCoroutine(Gameover());
        }

        // Update needs an object named pause0 that carries PauseControl. Without one, Find returns
        // null and the next line throws. This lookup runs even during the game-over check above.
        pause0 = GameObject.Find("pause0");

        // While paused, nothing below runs: no clocks, spawns, meteor steps, score text or life
        // icons. This freezes every wave in place.
        if (pause0.GetComponent<PauseControl>().pause == false)
        {
            // stageclear stays true here. isCalledOnce blocks further starts until Start or the
            // final-stage branch of StageClear2 clears it.
            if ((stageclear == true) && (!isCalledOnce))
            {
                isCalledOnce = true;

                StartCoroutine(StageClear());
            }

            // Frame counter; static, so a scene load does not reset it. Stages 3 and 4 time their waves by this count, so
            // their pacing follows frame rate rather than seconds.
            i++;

            dt2 += Time.deltaTime;

            // The first 59 frames only gather delta time. Frame 60 turns the sum into an average
            // frame length in dt, which later converts seconds to frame counts. Example: 59 frames
            // at 1/60 s sum to about 0.983, and dividing by 59 gives 1/60. No stage logic
            // runs until this warm-up ends.
            if (i < 60)
            {
                dt += Time.deltaTime;
                return;
            }
            if (i == 60) dt /= 59;

            // Converts 7 s to frames on every frame after the warm-up. With dt = 1/60 and jt = 1
            // this gives 420, the same value Start sets.
            atktime = (int)((7f * jt) / dt);

            // Stage 0 schedules by dt2 seconds. dt2 is reset only by Start, Gameover and the
            // final-stage branch of StageClear2, and not when stage advances.
            if (stage == 0)
            {
            // StageStart can fire only while dt2 is under 2 s. Once startOnce is true, this check
            // is skipped for the rest of the stage.
            if ((dt2 < 2f) && (!startOnce))
                    {
                        startOnce = true;
                        StartCoroutine(StageStart());
                    }

            // Each wave window is open at both ends, and the gaps between windows are when nothing
            // new spawns. k is shared by every wave but Teki8's (k8), so leftover time from one
            // wave carries into the first spawn of the next.
            if ((dt2 > 2f) && (dt2 < 18f))
                {
                    k += Time.deltaTime;

                    teki0life = 0;
                    fallspeed = 1;

                    // The first spawn comes once k passes 3 s. Starting from k = 0, the 16 s
                    // window spawns Teki0 at about 5, 8, 11, 14 and 17 s of dt2.
                    if (3f < k)
                    {
                        danma = 360;
                        Maketeki0();
                        k = 0;
                    }

                }

                if ((dt2 > 18f) && (dt2 < 34f))
                {
                    k += Time.deltaTime;

                    teki1life = 0;

                    if (4f < k)
                    {
                        danma = 1800;
                        Maketeki1();
                        k = 0;
                    }
                }

                if ((dt2 > 38f) && (dt2 < 54f))
                {
                    k += Time.deltaTime;

                    teki2life = 0;

                    if (3f < k)
                    {
                        Maketeki2();
                        k = 0;
                    }
                }

                if ((dt2 > 56f) && (dt2 < 72f))
                {
                    k += Time.deltaTime;

                    teki3life = 0;
                    houdanspeed = 1;

                    if (4f < k)
                    {
                        Maketeki3();
                        k = 0;
                    }
                }

                if ((dt2 > 74f) && (dt2 < 90f))
                {
                    k += Time.deltaTime;

                    teki4life = 0;
                    fallspeed = 4;

                    if (2f < k)
                    {
                        Maketeki4();
                        k = 0;
                    }
                }

                // This runs on every frame of stage 0, after the Teki4 window and before the Teki6
                // window. So fallspeed is 1 at the end of each frame, except during the Teki6
                // window, which sets it to 2.
                fallspeed = 1;

                if ((dt2 > 92f) && (dt2 < 108f))
                {
                    k += Time.deltaTime;

                    teki5life = 0;

                    danma = 360;

                    if (3f < k)
                    {
                        Maketeki5();
                        k = 0;
                    }
                }

                if ((dt2 > 110f) && (dt2 < 126f))
                {
                    k += Time.deltaTime;

                    teki6life = 0;
                    fallspeed = 2;

                    danma = 1200;
                    if (4f < k)
                    {
                        Maketeki6();
                        k = 0;
                    }
                }

                if ((dt2 > 128f) && (dt2 < 148f))
                {
                    k += Time.deltaTime;

                    teki7life = 0;

                    if (2f < k)
                    {
                        Maketeki7();
                        k = 0;
                    }
                }

                // This window begins at 144 s, while the previous one lasts until 148 s, so this
                // wave keeps its own time in k8.
                if ((dt2 > 144f) && (dt2 < 192f))
                {
                    k8 += Time.deltaTime;

                    teki8life = 0;

                    if (8f < k8)
                    {
                        danma = 720;

                        Maketeki8();
                        k8 = 0;
                    }
                }

                // bossOnce limits the spawn to one, even though the window stays open for 16 s.
                // boss1life is reassigned on each frame of the window before Makeboss1 reads it.
                if ((dt2 > 204f) && (dt2 < 220f))
                {
                    boss1life = 20;
                    danma = 180;

                    if (!bossOnce)
                    {
                        bossOnce = true;

                        Makeboss1();
                    }
                }

            }

            // Stage 1 is a single Teki6 wave from 2 s to 28 s of dt2, then a Boss2 with life 20
            // from 30 s.
            if (stage == 1)
            {
                if ((dt2 < 2f) && (!startOnce))
                    {
                        startOnce = true;
                        StartCoroutine(StageStart());
                    }

                if ((dt2 > 2f) && (dt2 < 28f))
                {
                    k += Time.deltaTime;

                    teki6life = 0;

                    if (4f < k)
                    {
                        danma = 1200;
                        Maketeki6();
                        k = 0;
                    }
                }

                if ((dt2 > 30f) && (dt2 < 36f))
                {
                    boss2life = 20;
                    danma = 120;

                    if (!bossOnce)
                    {
                        bossOnce = true;

                        Makeboss2();
                    }
                }


            }

            if (stage == 2)
            {
                if ((dt2 < 2f) && (!startOnce))
                    {
                        startOnce = true;
                        StartCoroutine(StageStart());
                    }

                if ((dt2 > 3f) && (dt2 < 18f))
                {
                    k += Time.deltaTime;

                    teki6life = 0;
                    // fallspeed is static, so it stays at 2 after this window closes, until the
                    // next window sets it to 1.
                    fallspeed = 2;

                    if (4f < k)
                    {
                        Maketeki6();
                        k = 0;
                    }
                }

                if ((dt2 > 22f) && (dt2 < 36f))
                {
                    k += Time.deltaTime;

                    teki2life = 0;
                    fallspeed = 1;

                    if (3f < k)
                    {
                        Maketeki2();
                        k = 0;
                    }
                }

                if ((dt2 > 40f) && (dt2 < 54f))
                {
                    k += Time.deltaTime;

                    teki2life = 0;

                    if (3f < k)
                    {
                        Maketeki2();
                        k = 0;
                    }
                }

                if ((dt2 > 58f) && (dt2 < 72f))
                {
                    k += Time.deltaTime;

                    teki3life = 0;
                    houdanspeed = 1;

                    if (4f < k)
                    {
                        Maketeki3();
                        k = 0;
                    }
                }

                if ((dt2 > 76f) && (dt2 < 90f))
                {
                    k += Time.deltaTime;

                    teki4life = 0;
                    fallspeed = 4;

                    if (2f < k)
                    {
                        Maketeki4();
                        k = 0;
                    }
                }

                if ((dt2 > 94f) && (dt2 < 108f))
                {
                    k += Time.deltaTime;

                    teki5life = 0;
                    fallspeed = 1;

                    if (3f < k)
                    {
                        Maketeki5();
                        k = 0;
                    }
                }

                if ((dt2 > 112f) && (dt2 < 126f))
                {
                    k += Time.deltaTime;

                    teki6life = 0;

                    if (4f < k)
                    {
                        Maketeki6();
                        k = 0;
                    }
                }

                if ((dt2 > 130f) && (dt2 < 144f))
                {
                    k += Time.deltaTime;

                    teki7life = 0;

                    if (3f < k)
                    {
                        Maketeki7();
                        k = 0;
                    }
                }
                
                // Stage 2 ends with a Boss1 at life 5 instead of stage 0's 20.
                if ((dt2 > 148f) && (dt2 < 162f))
                {
                    boss1life = 5;
                    danma = 180;

                    if (!bossOnce)
                    {
                        bossOnce = true;

                        Makeboss1();
                    }
                }

            }
            
            // Stage 7 measures its schedule in frames of i, so each bound is seconds * jt / dt.
            // With dt = 1/60 and jt = 1, the first wave runs from frame 300 to frame 3000. i is
            // not reset when stage advances, so these bounds count from the last reset of i.
            if (stage == 7)
            {
                if ((i < (2f * jt)/dt) && (!startOnce))
                    {
                        startOnce = true;
                        StartCoroutine(StageStart());
                    }

                if ((i > (5f * jt)/dt) && (i < ((50f * jt)/dt)))
                {
                    // k grows by the average frame length, not by Time.deltaTime, so spawns follow
                    // the frame count. At dt = 1/60, 6 s is about 360 frames.
                    k += dt;

                    teki0life = 0;
                    fallspeed = 1;

                    if (6f < k)
                    {
                        danma = 360;
                        Maketeki0();
                        k = 0;
                    }

                }

                if ((i > ((52f * jt)/dt)) && (i < ((100f * jt)/dt)))
                {
                    k += dt;

                    teki1life = 0;

                    if (4f < k)
                    {
                        danma = 1440;
                        Maketeki1();
                        k = 0;
                    }
                }

                if ((i > ((102f * jt)/dt)) && (i < ((150f * jt)/dt)))
                {
                    k += dt;

                    teki3life = 0;

                    if (6f < k)
                    {
                        Maketeki3();
                        k = 0;
                    }
                }

                if ((i > ((152f * jt)/dt)) && (i < ((200f * jt)/dt)))
                {
                    k += dt;

                    teki7life = 0;

                    if (6f < k)
                    {
                        Maketeki7();
                        k = 0;
                    }
                }

                if ((i > ((202f * jt)/dt)) && (i < ((250f * jt)/dt)))
                {
                    boss1life = 5;
                    danma = 180;

                    if (!bossOnce)
                    {
                        bossOnce = true;

                        Makeboss1();
                    }
                }

            }

            // Spawns fall on multiples of 240 frames inside each window, which is every 4 s at 60
            // frames per second. The Teki0 window uses 480, every 8 s.
            if (stage == 3)
            {
                if (i > 120 && i < 4800)
                {

                    teki6life = 0;

                    if (i % 240 == 0)
                    {
                        fallspeed = 3;
                        danma = 720;
                        Maketeki6();
                    }
                }
                if (i > 5200 && i < 9800)
                {
                    teki5life = 0;

                    if (i % 240 == 0)
                    {
                        danma = 180;
                        Maketeki5();
                    }
                }
                if (i > 10200 && i < 14800)
                {

                    teki4life = 0;

                    if (i % 240 == 0)
                    {
                        level = 3;
                        Maketeki4();
                    }
                }
                if (i > 15200 && i < 19800)
                {

                    teki0life = 0;

                    if (i % 480 == 0)
                    {
                        Maketeki0();
                    }
                }

                // i rises by exactly one per unpaused frame, so this test is true on a single
                // frame and needs no bossOnce. If i is already past 20200, Boss0 does not spawn.
                if (i == 20200)
                {
                    boss0life = 4;
                    danma = 60;
                    Makeboss0();
                }

            }

            if (stage == 4)
            {

                // A one-frame test on i, like the Boss0 spawn in stage 3.
                if (i == 120)
                {
                    boss2life = 4;
                    danma = 60;
                    Makeboss2();
                }
            }

            if (stage == 5)
            {
                if ((i < (2f * jt)/dt) && (!startOnce))
                    {
                        startOnce = true;
                        StartCoroutine(StageStart());
                    }
                if (i > ((2f * jt)/dt) && (i < ((50f * jt)/dt)))
                {
                    k += dt;

                    teki6life = 0;

                    if (6f < k)
                    {
                        fallspeed = 3;
                        danma = 720;
                        Maketeki6();
                        k = 0;
                    }
                }
                if (i > ((52f * jt)/dt) && (i < ((70f * jt)/dt)))
                {
                    boss1life = 5;
                    danma = 180;
                    fallspeed = 3;

                    if (!bossOnce)
                    {
                        bossOnce = true;

                        Makeboss1();
                    }

                }

            }

            // The StageStart check here stays open until 5 s, while the boss window opens at 2 s.
            if (stage == 6)
            {
                if ((i < (5f * jt)/dt) && (!startOnce))
                    {
                        startOnce = true;
                        StartCoroutine(StageStart());
                    }
                if (i > ((2f * jt)/dt) && (i < ((50f * jt)/dt)))
                {

                    boss0life = 4;
                    danma = 120;

                    if (!bossOnce)
                    {
                        bossOnce = true;

                        Makeboss0();
                    }

                }

            }

            // Random.Range with int arguments excludes the maximum, so z runs from 1 to 499.
            // Counting the h++ below, h gains about 251 per frame, so it passes 280000 after about
            // 1115 frames on average, roughly 18.6 s at 60 frames per second.
            int z = Random.Range(1, 500);

            h += z;

            if (h > 280000)
            {
                h = 0;

                Makeinseki();
            }

            // Runs after the reset check, so a frame that spawns a meteor leaves h at 1.
            h++;

            // Refreshed on every unpaused frame from myScore, which AddScore changes.
            score.text = "SCORE:" + myScore.ToString();

            // Shows one icon per life, up to six. The default case covers any other value,
            // including negative ones, and shows all six.
            switch (life)
            {
                case 0:
                    life01.SetActive(false);
                    life02.SetActive(false);
                    life03.SetActive(false);
                    life04.SetActive(false);
                    life05.SetActive(false);
                    life06.SetActive(false);
                    break;
                case 1:
                    life01.SetActive(true);
                    life02.SetActive(false);
                    life03.SetActive(false);
                    life04.SetActive(false);
                    life05.SetActive(false);
                    life06.SetActive(false);
                    break;
                case 2:
                    life01.SetActive(true);
                    life02.SetActive(true);
                    life03.SetActive(false);
                    life04.SetActive(false);
                    life05.SetActive(false);
                    life06.SetActive(false);
                    break;
                case 3:
                    life01.SetActive(true);
                    life02.SetActive(true);
                    life03.SetActive(true);
                    life04.SetActive(false);
                    life05.SetActive(false);
                    life06.SetActive(false);
                    break;
                case 4:
                    life01.SetActive(true);
                    life02.SetActive(true);
                    life03.SetActive(true);
                    life04.SetActive(true);
                    life05.SetActive(false);
                    life06.SetActive(false);
                    break;
                case 5:
                    life01.SetActive(true);
                    life02.SetActive(true);
                    life03.SetActive(true);
                    life04.SetActive(true);
                    life05.SetActive(true);
                    life06.SetActive(false);
                    break;
                case 6:
                    life01.SetActive(true);
                    life02.SetActive(true);
                    life03.SetActive(true);
                    life04.SetActive(true);
                    life05.SetActive(true);
                    life06.SetActive(true);
                    break;
                default:
                    life01.SetActive(true);
                    life02.SetActive(true);
                    life03.SetActive(true);
                    life04.SetActive(true);
                    life05.SetActive(true);
                    life06.SetActive(true);
                    break;
            }

        }

    }


    /// <summary>
    /// Random.Range(1, 14) picks a column from 1 to 13; columns 8 to 13, the right side, set
    /// hidarimuki. x is the column times the block in whole pixels, and y is four cells below the
    /// top. z = 100 is the distance from the camera that ScreenToWorldPoint uses. Example: with
    /// block 72, column 10 gives x = 720 and hidarimuki true.
    /// </summary>
    void Maketeki0()
    {
        GameObject enemy = Instantiate(teki0Prefab);
        Teki0Control tekiScript = enemy.GetComponent<Teki0Control>();

        tekiScript.life = teki0life;

        Vector3 worldPos;
        float x;

        int i = Random.Range(1, 14);
        if (i > 7) tekiScript.hidarimuki = true;
        else tekiScript.hidarimuki = false;

        float y = Screen.height - (block * 4f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    /// <summary>
    /// Columns 2 to 13, two cells below the top, with no facing flag.
    /// </summary>
    void Maketeki1()
    {
        GameObject enemy = Instantiate(teki1Prefab);

        Teki1Control tekiScript = enemy.GetComponent<Teki1Control>();

        tekiScript.life = teki1life;

        Vector3 worldPos;
        float x;

        int i = Random.Range(2, 14);

        float y = Screen.height - (block * 2f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;
    }

    /// <summary>
    /// Starts the enemy left of the screen: i from 1 to 14 times half a cell, negated. With block
    /// 72, x runs from -36 to -504. l from 0 to 2 sets the start row to 19, 18 or 17 cells above
    /// the bottom and sets snsp to 1.5, 3 or 4.5, so lower rows get larger snsp. yzure is 0 to 3,
    /// and ttime records the spawn time.
    /// </summary>
    void Maketeki2()
    {
        GameObject enemy = Instantiate(teki2Prefab);

        Teki2Control tekiScript = enemy.GetComponent<Teki2Control>();

        tekiScript.life = teki2life;
        tekiScript.ttime = Time.time;

        Vector3 worldPos;
        float x;

        int yz = Random.Range(0, 4);
        tekiScript.yzure = yz;

        int l = Random.Range(0, 3);
        tekiScript.snsp = 1.5f + (1.5f * l);

        int i = Random.Range(1, 15);

        float y = (block * 19f) - (block * l);
        float z = 100f;

        i = (int)(block / 2) * -i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    /// <summary>
    /// Columns 1 to 14, two cells below the top. Maketeki4 uses four cells, and Maketeki8 matches
    /// this method.
    /// </summary>
    void Maketeki3()
    {
        GameObject enemy = Instantiate(teki3Prefab);

        Teki3Control tekiScript = enemy.GetComponent<Teki3Control>();
        tekiScript.life = teki3life;

        Vector3 worldPos;

        float x;

        int i = Random.Range(1, 15);

        float y = Screen.height - (block * 2f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    void Maketeki4()
    {
        GameObject enemy = Instantiate(teki4Prefab);

        Teki4Control tekiScript = enemy.GetComponent<Teki4Control>();
        tekiScript.life = teki4life;

        Vector3 worldPos;
        float x;

        int i = Random.Range(1, 15);

        float y = Screen.height - (block * 4f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;
    }

    /// <summary>
    /// The random column is overwritten; j picks the side instead. j is shared with Maketeki6 and
    /// Maketeki7, so a call to any of the three flips the side for the next call. From j = 0, the
    /// first call sets j to 1 and spawns at column 14 with posi 2; the next spawns at column 1 with
    /// posi 1.
    /// </summary>
    void Maketeki5()
    {
        GameObject enemy = Instantiate(teki5Prefab);

        Teki5Control tekiScript = enemy.GetComponent<Teki5Control>();

        tekiScript.life = teki5life;

        Vector3 worldPos;
        float x;

        int i = Random.Range(1, 15);

        float y = Screen.height - (block * 2f);
        float z = 100f;

        j++;
        if (j >= 2) j = 0;

        switch (j)
        {
            case 0:
                i = (int)(block);
                tekiScript.posi = 1;
                break;

            case 1:
                i = (int)(block) * 14;
                tekiScript.posi = 2;
                break;

            default:
                i = (int)(block);
                tekiScript.posi = 1;
                break;
        }

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }


    /// <summary>
    /// Uses the same j alternation, but places the enemy at 1.5 or 13.5 cells from the left edge.
    /// </summary>
    void Maketeki6()
    {
        GameObject enemy = Instantiate(teki6Prefab);

        Teki6Control tekiScript = enemy.GetComponent<Teki6Control>();

        tekiScript.life = teki6life;

        Vector3 worldPos;
        float x;
        
        float y = Screen.height - (block * 2f);
        float z = 100f;

        j++;
        if (j >= 2) j = 0;

        switch (j)
        {
            case 0:
                x = (block * 3f)/2;
                tekiScript.posi = 1;
                break;

            case 1:
                x = (block * 27f)/2;
                tekiScript.posi = 2;
                break;

            default:
                x = (block * 1f);
                tekiScript.posi = 1;
                break;
        }

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    /// <summary>
    /// l from 0 to 2 sets the row 0, 1 or 2 cells below the top edge and sets snsp to 0.5, 1 or
    /// 1.5. j picks column 1 or column 14.
    /// </summary>
    void Maketeki7()
    {
        GameObject enemy = Instantiate(teki7Prefab);
        Teki7Control tekiScript = enemy.GetComponent<Teki7Control>();

        tekiScript.life = teki7life;

        tekiScript.ttime = Time.time;

        Vector3 worldPos;
        float x,y;
        float z = 100f;

        int l = Random.Range(0, 3);
        tekiScript.snsp = 0.5f + (0.5f * l);
        
        y = Screen.height - (block * l);

        j++;
        if (j >= 2) j = 0;

        switch (j)
        {
            case 0:
                x = (block * 1f);
                break;

            case 1:
                x = (block * 14f);
                break;

            default:
                x = (block * 1f);
                break;
        }

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    void Maketeki8()
    {
        GameObject enemy = Instantiate(teki8Prefab);
        Teki8Control tekiScript = enemy.GetComponent<Teki8Control>();

        tekiScript.life = teki8life;

        Vector3 worldPos;

        float x;

        int i = Random.Range(1, 15);

        float y = Screen.height - (block * 2f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    /// <summary>
    /// Sets a fixed name in place of Unity's default clone name, then uses columns 1 to 14, two
    /// cells below the top. Makeboss2 and Makeboss0 follow the same steps with their own prefab,
    /// name and life.
    /// </summary>
    void Makeboss1()
    {
        GameObject enemy = Instantiate(boss1Prefab);
        enemy.name = "boss1";

        Boss1Control tekiScript = enemy.GetComponent<Boss1Control>();

        tekiScript.life = boss1life;

        Vector3 worldPos;
       float x;

        int i = Random.Range(1, 15);

        float y = Screen.height - (block * 2f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    void Makeboss2()
    {
        GameObject enemy = Instantiate(boss2Prefab);

        enemy.name = "boss2";

        Boss2Control tekiScript = enemy.GetComponent<Boss2Control>();

        tekiScript.life = boss2life;

        Vector3 worldPos;
        float x;

        int i = Random.Range(1, 15);

        float y = Screen.height - (block * 2f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;

    }

    void Makeboss0()
    {
        GameObject enemy = Instantiate(boss0Prefab);

        enemy.name = "boss0";

        Boss0Control tekiScript = enemy.GetComponent<Boss0Control>();

        tekiScript.life = boss0life;

        Vector3 worldPos;
        float x;

        int i = Random.Range(1, 15);

        float y = Screen.height - (block * 2f);
        float z = 100f;

        i = (int)(block) * i;

        x = i;

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;
    }

    /// <summary>
    /// Range(1, 5) picks one of four start columns, 2, 5, 10 or 13, each paired with its own v:
    /// positive for the two left columns and negative for the two right ones. InsekiControl gets no
    /// life value.
    /// </summary>
    void Makeinseki()
    {
        GameObject enemy = Instantiate(inseki1Prefab);
        InsekiControl tekiScript = enemy.GetComponent<InsekiControl>();

        Vector3 worldPos;
        float x;

        int i = Random.Range(1, 5);

        float y = Screen.height - (block * 3f);
        float z = 100f;

        switch (i)
        {
            case 1:
                i = (int)(block) * 2;
                tekiScript.v = 20f;
                break;

            case 2:
                i = (int)(block) * 5;
                tekiScript.v = 10f;
                break;

            case 3:
                i = (int)(block) * 10;
                tekiScript.v = -10f;
                break;

            case 4:
                i = (int)(block) * 13;
                tekiScript.v = -30f;
                break;

            default:
                i = (int)(block) * 8;
                tekiScript.v = -20f;
                break;
        }

        x = i;

        Debug.Log("uは" + i.ToString());

        worldPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        enemy.transform.position = worldPos;
    }

    /// <summary>
    /// Adds to the running total with no cap; a negative add lowers it. The new score appears on
    /// the next unpaused frame.
    /// </summary>
    public void AddScore(int add)
    {
        myScore += add;
    }

    /// <summary>
    /// Waits 0.2 s, then sets i to 100 and dt2 to 0, so the next scene skips the warm-up and
    /// restarts the stage clock. It then shows GAMEOVER for 2.2 s, clears bossOnce and gameover,
    /// unpauses, and loads TitleScene.
    /// </summary>
    public IEnumerator Gameover()
    {
        pause0 = GameObject.Find("pause0");

        PauseControl pauseScript = pause0.GetComponent<PauseControl>();

        // With stageclear false, a StageClear that is still waiting finds the game over and skips
        // StageClear2.
        stageclear = false;

        yield return new WaitForSeconds(0.2f);

        i = 100;
        dt2 = 0;

        pauseScript.Pausetext.text = "GAMEOVER";

        yield return new WaitForSeconds(2.2f);

        bossOnce = false;
        gameover = false;

        pauseScript.pause = false;

        SceneManager.LoadScene("TitleScene");

    }

    public IEnumerator StageClear()
    {
        pause0 = GameObject.Find("pause0");

        PauseControl pauseScript = pause0.GetComponent<PauseControl>();

        yield return new WaitForSeconds(2.5f);

        // A game over during the 2.5 s wait leaves gameover true and stageclear false, so both
        // tests fail. isCLROnce is cleared only by Start and the final-stage branch of
        // StageClear2.
        if ((gameover == false) || (stageclear == true))
            {
                if (!isCLROnce)
                {
                    isCLROnce = true;
                    StartCoroutine(StageClear2());
                }
            }

    }

    /// <summary>
    /// Shows STAGEn CLEAR at size 72 for 2.2 s. It then either advances stage, or at the last stage
    /// shows the ending message and resets the counters before loading TitleScene.
    /// </summary>
    public IEnumerator StageClear2()
    {
        pause0 = GameObject.Find("pause0");

        PauseControl pauseScript = pause0.GetComponent<PauseControl>();
        
        pauseScript.Pausetext.fontSize = 72;   
        pauseScript.Pausetext.text = "STAGE" + stage.ToString() + " CLEAR";

        yield return new WaitForSeconds(2.2f);

        pauseScript.Pausetext.text = "";

        // With Start's values, stage and stnum are both 0, so 0 < 0 is false and clearing stage 0
        // goes straight to the ending.
        if (stage < stnum)
        {
            stage++;
        }
        else
        {
            pauseScript.Pausetext.fontSize = 50;

            pauseScript.Pausetext.text = "THANK YOU FOR PLAYING";

            yield return new WaitForSeconds(2.2f);

            i = 100;
            dt2 = 0;

            bossOnce = false;
            isCLROnce = false;
            isCalledOnce = false;
            // Set to true rather than false; Start clears it on the next load.
            startOnce = true;

            pauseScript.Pausetext.text = "";

            SceneManager.LoadScene("TitleScene");
        }

        // Runs in both branches: LoadScene completes on the next frame, so the coroutine continues
        // past it.
        stageclear = false;

    }

    /// <summary>
    /// Shows STAGEn from 1.5 s to 3.7 s after the coroutine starts. stage is read when the text is
    /// set, not when the coroutine begins.
    /// </summary>
    public IEnumerator StageStart()
    {
        pause0 = GameObject.Find("pause0");

        PauseControl pauseScript = pause0.GetComponent<PauseControl>();

        yield return new WaitForSeconds(1.5f);

        pauseScript.Pausetext.fontSize = 72;

        pauseScript.Pausetext.text = "STAGE" + stage.ToString();

        yield return new WaitForSeconds(2.2f);

        pauseScript.Pausetext.text = "";

    }
}
