/*
 * Drives one kind of enemy that drifts sideways and falls, with a fall speed that shrinks every
 * frame. From level 1 up it also fires houdanPrefab shots at random intervals. Hits from "tama" or
 * "sentouki" triggers use up life and then set bom. Once bom is set, movement and firing stop, the
 * bomb sprites play, and the enemy adds 50 × level to the score before destroying itself. OnDamage
 * runs in parallel after each hit: it fades the red tint and then clears damage, so Update goes
 * back to forcing the colour to white. level, fallspeed, danma and block are copied from
 * GameManager when the instance is created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵0のコントロールクラス
/// </summary>
public class Teki0Control : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;

    //2D用
    Vector2 test;

    //初期位置格納用
    Vector3 StartPos;
    //現在位置格納用
    Vector3 CurrentPos;

    int l = 0;
    /// <summary>
    /// Starting vertical speed factor, scaled by block / 48; with block 48 it is exactly 7.
    /// </summary>
    float i = 7f * GameManager.block / 48f;
    int level = GameManager.level;
    int j = GameManager.fallspeed;
    int m = GameManager.danma;

    /// <summary>
    /// A hit with life above zero only decrements it, so the default of 3 takes four hits: at 3, 2
    /// and 1 it counts down, and the hit at 0 sets bom.
    /// </summary>
    public int life = 3;

    GameObject teki0;
    public GameObject houdanPrefab;
    GameObject gameManager;
    public bool bom = false;
    /// <summary>
    /// This enemy's own hit flash: while it runs, Update does not reset the colour to white.
    /// </summary>
    private bool damage = false;

    public bool hidarimuki;

    public Sprite[] bomb;
    int animIndex = 0;
    /// <summary>
    /// Fractional frame counter for the explosion; animIndex is its whole part.
    /// </summary>
    float k = 0;

    //エフェクト音
    public AudioClip gekihaSE;//爆発音
    public AudioClip hougekiSE;//発射音
    AudioSource audioSource;

    private SpriteRenderer dm;//ダメージ演出用変数

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        teki0 = GameObject.Find("Teki0");

        //今この(Transform)コンポーネントが持っている座標をStartPosに代入します
        Transform myTransform = this.GetComponent<Transform>();//自身のTransformを取得
        StartPos = myTransform.position;

        this.audioSource = this.gameObject.GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // 一時停止中じゃない場合移動する
        {
            pause0 = GameObject.Find("pause0");
            if (pause0.GetComponent<PauseControl>().pause == false)
            {
                //ダメージを受けてない場合
                if (damage == false)
                {
                    //被撃時のSpriteColorを元に戻す
                    this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }

                // Vector3型
                Vector3 pos;

                // 今の座標を取得
                Transform myTransform = this.GetComponent<Transform>();

                if (bom)
                {
                    // コマ送りのコマ数を加算
                    k += (12.0f * Time.deltaTime);
                    // At 12 frames per second, 0.5 s into the explosion k is 6 and bomb[6] is
                    // shown.
                    animIndex = (int)k;

                    // データを全部表示したらループする
                    if (animIndex >= bomb.Length)
                    {
                        // 爆発を消す
                        animIndex = 0;

                        GameObject gameobject = GameObject.Find("GameManager");
                        if (gameobject != null)
                        {
                            (gameobject.GetComponent(typeof(GameManager)) as GameManager).AddScore(50 * level);
                        }

                        // Destroy only takes effect at the end of the frame, so the sprite
                        // assignment below still runs; resetting animIndex to 0 above keeps that
                        // index inside the array.
                        Destroy(gameObject);
                    }

                    // Spriteを描画
                    GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
                }

                // Decreases on every unpaused frame, even while exploding. With block 48 it falls
                // by 4.8 per second, so 7 reaches zero after about 1.46 s. After that i is
                // negative and the subtraction below moves the enemy upward.
                i -= 0.03f * GameManager.block / 48f * Time.deltaTime * 160;
                // 今の座標を取得
                CurrentPos = myTransform.position;//現在の敵の座標を代入

                float x = CurrentPos.x;//敵のx座標
                float y = CurrentPos.y;//敵のy座標
                float z = 100f;//Vector3のz座標

                pos = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));//カメラ視点に固定

                x = pos.x;
                y = pos.y;

                if (bom == false)
                {
                    if (hidarimuki == true)
                    {
                        // j × 120 pixels per second sideways, scaled by block / 48; hidarimuki
                        // chooses left.
                        x -= j * 120 * Time.deltaTime * GameManager.block / 48f;
                    }
                    else
                    {
                        x += j * 120 * Time.deltaTime * GameManager.block / 48f;
                    }

                    // Pixel step is i × 120 × deltaTime × block / 48, so block enters twice: once
                    // through i and once here.
                    y -= i * 120f * Time.deltaTime * GameManager.block / 48f;
                }

                z = 100f;

                pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));//ワールド座標に戻す
                transform.position = pos;//敵を渡された値に移動

                // Fires only from level 1 up, while not exploding and while sentouki2 exists.
                if (level > 0 && bom == false)
                {
                    sentouki = GameObject.Find("sentouki2");
                    if (sentouki == null) return;
                    Vector3 Pos = sentouki.GetComponent<Transform>().position;
                    Pos = Camera.main.WorldToScreenPoint(Pos);

                    l++;
                    // Random.Range with int arguments excludes the upper bound, so rand is 1 to 4
                    // and l grows by 2 to 5 per frame.
                    int rand = Random.Range(1, 5);
                    l += rand;

                    // The threshold is m / (deltaTime × 120). At 60 fps it is m / 2, so m = 60
                    // needs l ≥ 30, about nine frames on average. A shot also requires the enemy
                    // to be above the player and below a band four blocks high at the top of the
                    // screen.
                    if (l >= m / (Time.deltaTime * 120) && y > Pos.y && y < Screen.height - (GameManager.block * 4))
                    {
                        // Within one block of either screen edge no shot spawns, but l is still
                        // reset, so the next try waits a full interval again.
                        if (x > GameManager.block && x < Screen.width - GameManager.block)
                        {
                            GameObject houdan = Instantiate(houdanPrefab);
                            houdan.transform.position = pos;//弾を渡された値に移動
                            audioSource.PlayOneShot(hougekiSE);
                        }
                        l = 0;
                    }
                }
            }
        }
    }


    /// <summary>弾を当てられたら消える機能</summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // A player shot costs one hit and is removed, so it cannot also hit something else.
        if (other.gameObject.tag == "tama")
        {
            //自身が非表示っぽくなってたら何もしない
            if (this.bom == false)
            {
                if (life == 0)
                {
                    this.bom = true;
                    audioSource.PlayOneShot(gekihaSE);
                }
                else
                {
                    life--;
                }

                damage = true;

                // このスクリプトの変数
                dm = this.GetComponent<SpriteRenderer>();
                // 2.SpriteのColorを赤く変更する
                dm.color = new Color(1.0f, 0.6f, 0.6f, 0.8f);

                Destroy(other.gameObject);

                StartCoroutine(OnDamage());
            }
        }

        // Touching the player applies the same damage, but the other object is left for its own
        // scripts to handle.
        if (other.gameObject.tag == "sentouki")
        {
            //自身が非表示っぽくなってたら何もしない
            if (this.bom == false)
            {
                if (life == 0)
                {
                    this.bom = true;
                    audioSource.PlayOneShot(gekihaSE);
                }
                else
                {
                    life--;
                }

                damage = true;

                // このスクリプトの変数
                dm = this.GetComponent<SpriteRenderer>();
                // 2.SpriteのColorを赤く変更する
                dm.color = new Color(1.0f, 0.6f, 0.6f, 0.8f);
                StartCoroutine(OnDamage());
            }
        }

        // Leaving through the frame colliders removes the enemy at once, with no explosion and no
        // score.
        if (other.gameObject.tag == "waku" || other.gameObject.tag == "uewaku")
        {
            //敵を壊す
            Destroy(gameObject);
        }
    }

    /// <summary>カウント分ダメージ演出</summary>
    public IEnumerator OnDamage()
    {
        //i：カウント
        for (int i = 0; i < 10; i++)
        {
            // 2.ダメージを受けた色に変更する
            dm.color -= new Color(0f, 0.01f, 0.01f, 0.02f);
            // 待機
            yield return null;
        }
        // Each half runs for 10 frames. The tint goes from (1, 0.6, 0.6, 0.8) down to (1, 0.5,
        // 0.5, 0.6) and back up, then is forced to white.
        for (int i = 0; i < 10; i++)
        {
            // 3.元の色に戻す
            dm.color += new Color(0f, 0.01f, 0.01f, 0.02f);
            yield return null;   // 待機
        }
        //ダメージを受けてない状態にする
        damage = false;
        dm.color = new Color(1.0f, 1.0f, 1.0f, 1f);
    }

}
