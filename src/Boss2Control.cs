/*
 * Drives a boss enemy through three modes on each unpaused frame, working in screen pixels. In
 * mode 0 it descends while drifting toward the player until it reaches a line two blocks above
 * screen centre. In mode 1 it sweeps side to side firing three-shot volleys, and in mode 2 it
 * follows the player horizontally, dives when lined up, climbs back and fires shells that
 * alternate sides. Update switches between modes 1 and 2 about every nine seconds.
 * OnTriggerEnter2D counts hits and starts the flash; once life is spent, bom freezes every mode
 * and the explosion coroutine removes the boss and sets the stage-clear flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss2Control : MonoBehaviour
{
    public GameObject pause0;
    private GameObject gameManager;
    private Vector2 test;
    private Vector3 StartPos;
    private Vector3 CurrentPos;
    /// <summary>
    /// These three values are read from the GameManager statics once, when the component is
    /// created, so later changes to those statics do not reach a boss that already exists.
    /// </summary>
    int level = GameManager.level;
    int j = GameManager.fallspeed;
    /// <summary>
    /// i counts unpaused frames since the last mode change and drives the nine-second switch; l
    /// counts unpaused frames since the last volley.
    /// </summary>
    int i;
    int l;
    GameObject boss2;
    GameObject houdan31;
    Houdan3Control hd31;
    int m = GameManager.danma;
    public bool bom = false;
    public int mode = 0;
    /// <summary>
    /// Takes the values 1 and 2 in turn to pick which side the next mode 2 shell spawns on.
    /// </summary>
    int h = 1;
    /// <summary>
    /// Checked before it is decremented, so life reaches 0 after 20 hits and only the 21st hit sets
    /// bom.
    /// </summary>
    public int life = 20;
    /// <summary>
    /// Static, so it is shared by every Boss2Control instance; while it is true, Update stops
    /// resetting the sprite colour, so the hit flash can show.
    /// </summary>
    private static bool damage = false;
    /// <summary>
    /// Mode 2 dive state: kakouchu means diving toward the player, and taiatari means climbing back
    /// to the sweep line.
    /// </summary>
    private bool kakouchu = false;
    private bool taiatari = false;
    public Sprite[] bomb;
    public GameObject bomb1;
    public GameObject bomb2;
    public GameObject bomb3;
    public GameObject bomb4;
    public GameObject bomb5;
    public GameObject bomb6;
    public GameObject bombPrefab;
    public GameObject sentouki;
    public GameObject houdan3Prefab;
    public GameObject houdan2Prefab;
    /// <summary>
    /// Makes Update start the explosion coroutine only once after bom turns true.
    /// </summary>
    private bool isCalledOnce = false;
    public AudioClip gekihaSE;
    public AudioClip hougekiSE;
    public AudioClip hougeki2SE;
    private AudioSource audioSource;
    private SpriteRenderer dm;
    /// <summary>
    /// 1 means the sweep moves left and 2 means it moves right.
    /// </summary>
    public int posi = 1;

    void Start()
    {
        //名前　GameManager　のオブジェクトをgameManager変数に代入
        gameManager = GameObject.Find("GameManager");
        boss2 = GameObject.Find("boss2");
        Transform myTransform = this.GetComponent<Transform>();
        //ワールド座標を取得
        StartPos = myTransform.position;

        audioSource = gameObject.GetComponent<AudioSource>();

        //ワールド座標を、スクリーン座標に変換する
        Vector3 TempPos
             = Camera.main.WorldToScreenPoint(StartPos);
    }

    void Update() //毎フレーム実行
    {
        // While paused, the whole body is skipped, so movement, counters, volleys and mode timing
        // all freeze together.
        pause0 = GameObject.Find("pause0");
        if (pause0.GetComponent<PauseControl>().pause == false)
        {
            i = i + 1;
            l = l + 1;

            Transform myTransform = this.GetComponent<Transform>();
            //ワールド座標を取得
            CurrentPos = myTransform.position;

            Vector3 TempPos, TempPos2;//ビジュアル座標を格納
            float x = CurrentPos.x;
            float y = CurrentPos.y;
            float z = 100.0f;

            // The depth is fixed at 100 both here and when converting back, so the world to screen
            // to world round trip keeps the boss on the same plane; from here on, x and y are
            // screen pixels.
            TempPos
            = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));

            x = TempPos.x;
            y = TempPos.y;
            z = 100.0f;

            //モードでボスの行動のON・OFF
            //モード0
            if (mode == 0 && !bom)
            {
                i = 0;//あとちょっとでボスが停止するので、カウントのバグを防ぐ
                // The descent target is half the screen height plus two blocks; for example, with
                // a height of 1080 and a block of 48, the boss descends until its screen y is 636
                // or less.
                if (TempPos.y > (Screen.height / 2) + GameManager.block * 2f)
                {
                    //外壁より下に入るまで下降する

                    sentouki = GameObject.Find("sentouki2");
                    //ゲームに存在する時
                    if (sentouki != null)
                    {
                        TempPos2 = sentouki.GetComponent<Transform>().position;//プレイヤーの座標
                        TempPos2 = Camera.main.WorldToScreenPoint(TempPos2);//プレイヤーの座標をWordからビジュアルにかえる

                        if (x > TempPos2.x)
                        {
                            // Speeds are scaled by block/48, so a block of 48 gives 120 px per
                            // second and a block of 96 gives 240. If sentouki2 is not found, the
                            // boss does not move this frame.
                            x -= 120.0f * Time.deltaTime * GameManager.block / 48;
                        }
                        else if (x < TempPos2.x)
                        {
                            x += 120.0f * Time.deltaTime * GameManager.block / 48;
                        }
                        // The descent is multiplied by j, the fall speed captured at creation.
                        y -= j * 120 * Time.deltaTime * GameManager.block / 48;//ボスが下降する

                        TempPos
                        = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
                        transform.position = TempPos; //実際にボスを動かす
                    }
                }
                else
                {
                    // The mode 1 block below runs in this same frame, so the sweep starts at once
                    // from the reset height.
                    mode = 1;
                    // 最後の一歩で線を越えても、モード2から戻る高さでスイープを始める
                    y = (Screen.height / 2) + GameManager.block * 2f;
                }
            }

            //モード1
            if (mode == 1 && !bom)
            {
                //ボスが左右へいく
                //ここから
                if (posi == 1)
                {
                    // The sweep turns once x passes two blocks from either screen edge; x can
                    // overshoot by one frame's step before the direction changes.
                    x -= 360.0f * Time.deltaTime * GameManager.block / 48;
                    if (x < (GameManager.block * 2f))
                    {
                        posi = 2;
                    }
                }
                //ここまでを交互に繰り返し動き続ける


                //ここから
                if (posi == 2)
                {
                    x += 360.0f * Time.deltaTime * GameManager.block / 48;
                    if (x > (Screen.width - ((GameManager.block * 2f))))
                    {
                        posi = 1;
                    }
                }
                //ここまで


                TempPos
                = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
                transform.position = TempPos;


                // The threshold is m/(dt*120) frames, which works out to about m/120 seconds
                // whatever the frame rate; for example, m=120 at 60 fps gives 120/2 = 60 frames,
                // or one second.
                if (l >= m / (Time.deltaTime * 120))//弾幕の周期
                {
                    Transform myTransform2 = this.GetComponent<Transform>();
                    //ワールド座標を取得
                    CurrentPos = myTransform2.position;

                    // All three shots start from the boss's current screen position: the centre
                    // one goes two blocks below, and the side ones go two blocks out to each side
                    // and one and a half blocks below.
                    Vector3 tama1, tama2, tama3;//弾幕の行動導関数
                    float x4 = CurrentPos.x;
                    float y4 = CurrentPos.y;
                    float z4 = 100.0f;

                    float x5 = CurrentPos.x;
                    float y5 = CurrentPos.y;
                    float z5 = 100.0f;

                    float x6 = CurrentPos.x;
                    float y6 = CurrentPos.y;
                    float z6 = 100.0f;

                    tama1
                    = Camera.main.WorldToScreenPoint(new Vector3(x4, y4, z4));//真ん中弾幕

                    tama2
                    = Camera.main.WorldToScreenPoint(new Vector3(x5, y5, z5));//左側弾幕

                    tama3
                    = Camera.main.WorldToScreenPoint(new Vector3(x6, y6, z6));//右側弾幕

                    GameObject houdan = Instantiate(houdan2Prefab);
                    houdan.GetComponent<Houdan2Control>().homing = 1;
                    x4 = tama1.x;
                    y4 = tama1.y;
                    y4 -= (GameManager.block * 2f);
                    tama1
                    = Camera.main.ScreenToWorldPoint(new Vector3(x4, y4, z4));//真ん中弾幕に移動
                    houdan.transform.position = tama1;

                    GameObject houdan1 = Instantiate(houdan2Prefab);
                    houdan1.GetComponent<Houdan2Control>().homing = 1;
                    x5 = tama2.x;
                    y5 = tama2.y;
                    x5 -= (GameManager.block * 2f);
                    y5 -= ((GameManager.block * 3f) / 2);
                    tama2
                    = Camera.main.ScreenToWorldPoint(new Vector3(x5, y5, z5));//左側弾幕に移動
                    houdan1.transform.position = tama2;

                    GameObject houdan2 = Instantiate(houdan2Prefab);
                    houdan2.GetComponent<Houdan2Control>().homing = 1;
                    x6 = tama3.x;
                    y6 = tama3.y;
                    x6 += (GameManager.block * 2f);
                    y6 -= ((GameManager.block * 3f) / 2);
                    tama3
                    = Camera.main.ScreenToWorldPoint(new Vector3(x6, y6, z6));//右側弾幕に移動
                    houdan2.transform.position = tama3;

                    audioSource.PlayOneShot(hougekiSE);
                    // Resetting l starts the next volley period.
                    l = 0;
                }
            }

            //モード2
            if (mode == 2 && !bom)
            {
                //ボスが下へいく
                if (kakouchu && !taiatari)
                {
                    // Drops once lined up with the player (kakouchu) until it reaches the player's
                    // height (taiatari).
                    y -= 1200.0f * Time.deltaTime * GameManager.block / 48;
                    // The dive is ten times the tracking speed: 1200 px per second at a block of
                    // 48.
                    TempPos
                        = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
                    transform.position = TempPos;
                }

                //以下はプレイヤーの追跡処理
                sentouki = GameObject.Find("sentouki2");
                //ゲームに存在する時
                if (sentouki != null)
                {
                    // Horizontal tracking runs every frame in mode 2, including during the dive
                    // and the climb.
                    TempPos2 = sentouki.GetComponent<Transform>().position;//プレイヤーの座標
                    TempPos2 = Camera.main.WorldToScreenPoint(TempPos2);//プレイヤーの座標をWordからビジュアルにかえる

                    if (x > TempPos2.x)
                    {
                        x -= 120.0f * Time.deltaTime * GameManager.block / 48;
                    }
                    else if (x < TempPos2.x)
                    {
                        x += 120.0f * Time.deltaTime * GameManager.block / 48;
                    }

                    TempPos
                        = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
                    transform.position = TempPos;

                    //プレイヤーの左右半ブロック以内に来たら下降する
                    if (x - GameManager.block / 2 < TempPos2.x && x + GameManager.block / 2 > TempPos2.x)
                    {
                        kakouchu = true;
                    }
                    //プレイヤーの高さまで来たら上昇に移る
                    if (y < TempPos2.y)
                    {
                        // Dropping below the player's screen y ends the dive; if the player is
                        // missing, the branch below forces the climb at once.
                        taiatari = true;
                        kakouchu = false;
                    }
                }
                else
                {
                    taiatari = true;
                }

                //モード0で止まった高さまで上昇する
                if (taiatari)
                {
                    // The climb runs at 360 px per second until the sweep line is reached; then
                    // taiatari clears, and if kakouchu is set again by alignment, the dive
                    // repeats.
                    if (y < (Screen.height / 2) + GameManager.block * 2f)
                    {
                        y += 360.0f * Time.deltaTime * GameManager.block / 48;
                        TempPos
                            = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
                        transform.position = TempPos;
                    }
                    else
                    {
                        taiatari = false;
                    }
                }

                //ここまでがプレイヤーの追跡処理



                //弾幕の処理　ここから
                if (l >= (m / (Time.deltaTime * 120) / 2))//弾幕の周期
                {
                    // This uses half the mode 1 threshold, so shells come about every m/240
                    // seconds; with m=120, that is every half second.
                    Transform myTransform2 = this.GetComponent<Transform>();
                    //ワールド座標を取得
                    CurrentPos = myTransform2.position;

                    Vector3 tama1, tama2;//弾幕の行動導関数
                    float x4 = CurrentPos.x;
                    float y4 = CurrentPos.y;
                    float z4 = 100.0f;

                    float x5 = CurrentPos.x;
                    float y5 = CurrentPos.y;
                    float z5 = 100.0f;

                    tama1
                    = Camera.main.WorldToScreenPoint(new Vector3(x4, y4, z4));//左側弾幕

                    tama2
                    = Camera.main.WorldToScreenPoint(new Vector3(x5, y5, z5));//右側弾幕

                                                                              //生成する弾幕が左側の場合,
                    if (h == 1)
                    {
                        // When h is 1, the shell is placed one block right of and one and a half
                        // blocks above the boss, with houkou 2; the h==2 branch mirrors it to the
                        // left with houkou 1. Only this shell is kept in hd31, which Temp uses.
                        houdan31 = Instantiate(houdan3Prefab);
                        hd31 = houdan31.GetComponent<Houdan3Control>();

                        hd31.houkou = 2;
                        hd31.uemuki = true;
                        hd31.homing = 1;

                        x4 = tama1.x;
                        x4 += (GameManager.block * 1f);
                        y4 = tama1.y;
                        y4 += ((GameManager.block * 3f) / 2);

                        tama1
                        = Camera.main.ScreenToWorldPoint(new Vector3(x4, y4, z4));//左側弾幕に移動
                        houdan31.transform.position = tama1;
                        h = 2;

                        audioSource.PlayOneShot(hougeki2SE);
                        l = 0;
                    }

                    //生成するのが右側の場合
                    else if (h == 2)
                    {
                        GameObject houdan32
                        = Instantiate(houdan3Prefab);
                        Houdan3Control hd32
                        = houdan32.GetComponent<Houdan3Control>();

                        hd32.houkou = 1;
                        hd32.uemuki = true;
                        hd32.homing = 1;

                        x5 = tama2.x;
                        x5 -= (GameManager.block * 1f);
                        y5 = tama2.y;
                        y5 += ((GameManager.block * 3f) / 2);

                        tama2
                        = Camera.main.ScreenToWorldPoint(new Vector3(x5, y5, z5));//右側弾幕に移動
                        houdan32.transform.position = tama2;
                        h = 1;

                        audioSource.PlayOneShot(hougeki2SE);
                        l = 0;
                    }
                }
                //弾幕の処理　ここまで


            }


            //9秒以上たったらモードチェンジ
            if (i > (9 / Time.deltaTime))
            {
                // This is about nine seconds at a steady frame rate. Mode 1 switches at once. Mode
                // 2 switches only once y is within 3 px of the sweep line, and because i is not
                // reset until then, the check repeats every frame. Mode 0 keeps i at 0.
                if (mode == 1)
                {
                    mode = 2;
                    i = 0;
                }
                else if (mode == 2 && y >= (Screen.height / 2) + (GameManager.block * 2f) - 3)
                {
                    mode = 1;
                    i = 0;
                }
            }

            // This restores full white every frame unless a flash is running.
            if (damage == false)
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }

            //爆発の処理
            if (bom && !isCalledOnce)
            {
                // The flag is set before StartCoroutine, so later frames with bom still true do
                // not start a second explosion.
                isCalledOnce = true;
                StartCoroutine(Bakuhatsu());
            }
        }
    }

    //接触判定
    void OnTriggerEnter2D(Collider2D other)
    {
        // A hit by a "tama" object costs one life and destroys that bullet; once bom is set,
        // further hits are ignored.
        if (other.gameObject.tag == "tama" && !bom)
        {
            if (life == 0)
            {
                bom = true;
                audioSource.PlayOneShot(gekihaSE);
                // Making the body static stops physics from moving it during the explosion.
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
            else
            {
                life -= 1;
            }

            damage = true;
            dm = this.GetComponent<SpriteRenderer>();
            dm.color = new Color(1f, 0.6f, 0.6f, 0.8f);
            Destroy(other.gameObject);
            StartCoroutine(OnDamage());
        }

        // Contact with the player costs life the same way as a bullet.
        if (other.gameObject.tag == "sentouki" && !bom)
        {
            // Player contact spends life the same way, but the player object itself is not
            // destroyed here.
            if (life == 0)
            {
                bom = true;
                audioSource.PlayOneShot(gekihaSE);
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
            else
            {
                life -= 1;
            }

            damage = true;
            dm = this.GetComponent<SpriteRenderer>();
            dm.color = new Color(1f, 0.6f, 0.6f, 0.8f);
            StartCoroutine(OnDamage());
        }

        //画面外に出た時に消す
        if (other.gameObject.tag == "waku" || other.gameObject.tag == "uewaku")
        {
            // Leaving through a "waku" or "uewaku" wall removes the boss without an explosion,
            // score or stage clear.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Pulses the colour set on hit. Starting from (1, 0.6, 0.6, 0.8), ten frames lower it to (1,
    /// 0.5, 0.5, 0.6), and ten more raise it back; then it snaps to white. The frames are counted
    /// with yield null, so a pause does not stop it.
    /// </summary>
    public IEnumerator OnDamage()
    {
        for (int i = 0; i < 10; i++)
        {
            dm.color -= new Color(0, 0.01f, 0.01f, 0.02f);
            yield return null;
        }
        for (int i = 0; i < 10; i++)
        {
            dm.color += new Color(0, 0.01f, 0.01f, 0.02f);
            yield return null;
        }

        // If hits overlap, each coroutine runs its own 20 frames, and the first to finish clears
        // the shared damage flag.
        damage = false;
        dm.color = new Color(1, 1, 1, 1);
    }

    //爆発の効果
    public IEnumerator Bakuhatsu()
    {
        // Spawns four bursts around the boss's screen position, then waits for the last one to be
        // gone before it finishes the stage.
        Transform myTransform2 = this.GetComponent<Transform>();

        //ワールド座標を取得
        CurrentPos = myTransform2.position;

        Vector3 TempPos;
        Vector3 Pos3;//ビジュアル座標を格納
        float x = CurrentPos.x;
        float y = CurrentPos.y;
        float z = 100.0f;

        TempPos
        = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));

        x = TempPos.x;
        y = TempPos.y;
        z = 100.0f;


        //ボスの座標を中心に4つの爆発を発生させる
        GameObject bom1 = Instantiate(bombPrefab);
        bom1.name = "bomb1";
        x = TempPos.x;
        y = TempPos.y;
        // The bursts alternate 64 px below and above the centre, 0.3 seconds apart in scaled time,
        // so the fourth appears about 0.9 seconds after the first.
        y -= 64;
        Pos3 = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
        bom1.transform.position = Pos3;

        yield return new WaitForSeconds(0.3f);
        GameObject bom2 = Instantiate(bombPrefab);
        bom2.name = "bomb2";
        x = TempPos.x;
        y = TempPos.y;
        y += 64;
        Pos3 = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
        bom2.transform.position = Pos3;

        yield return new WaitForSeconds(0.3f);
        GameObject bom3 = Instantiate(bombPrefab);
        bom3.name = "bomb3";
        x = TempPos.x;
        y = TempPos.y;
        y -= 64;
        Pos3 = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
        bom3.transform.position = Pos3;

        yield return new WaitForSeconds(0.3f);
        // This local shadows the bomb4 field; the loop below watches this spawned instance.
        GameObject bomb4 = Instantiate(bombPrefab);
        bomb4.name = "bomb4";
        x = TempPos.x;
        y = TempPos.y;
        y += 64;
        Pos3 = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
        bomb4.transform.position = Pos3;

        // Waits until the last burst object destroys itself, checking every two frames, however
        // long a pause holds it.
        while (bomb4 != null)
        {
            yield return null;
            yield return null;

            // Unity's null comparison is true once the object has been destroyed, so this runs on
            // the first check after the last burst is gone, and then the loop ends.
            if (bomb4 == null)
            {
                Destroy(gameObject);
                GameObject findGameManager = GameObject.Find("GameManager");

                if (findGameManager != null)
                {
                    // The score uses the level captured at creation; for example, level 3 adds
                    // 3000.
                    findGameManager.GetComponent<GameManager>().AddScore(1000 * level);
                }

                // These GameManager statics are set only after the boss is gone; a boss removed by
                // a wall never sets them.
                GameManager.stageclear = true;
                GameManager.isCalledOnce = false;
                GameManager.startOnce = false;
            }
        }
    }

    public void Temp()
    {
        // Acts only on the most recent shell that was spawned with h equal to 1.
        hd31.homing = 1;
    }
}
