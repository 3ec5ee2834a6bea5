/*
 * Drives an enemy that moves right at a constant rate while its screen height follows a sine wave
 * around a row chosen by yzure. Above level 7 it fires houdanPrefab shots when it is above the
 * player and within 128 pixels sideways. Hits from "tama" or "sentouki" use up life, then the bomb
 * animation plays, 50 × level points are added and the enemy is destroyed. OnDamage fades the hit
 * tint and then clears damage, which lets Update reset the colour to white. level and danma are
 * copied from GameManager when the instance is created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵2のコントロールクラス
/// </summary>
public class Teki2Control : MonoBehaviour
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
    int level = GameManager.level;
    int j = GameManager.fallspeed;
    int m = GameManager.danma;

    public int life = 3;
    /// <summary>
    /// Angular speed of the wave in radians per second; 3.5 gives a period of about 2π / 3.5 ≈ 1.8
    /// s.
    /// </summary>
    public float snsp = 3.5f;

    GameObject teki2;
    public GameObject houdanPrefab;
    GameObject gameManager;
    public bool bom = false;
    /// <summary>
    /// This enemy's own flash state, which holds off the colour reset in Update.
    /// </summary>
    private bool damage = false;

    /// <summary>
    /// Phase origin of the wave: at Time.time == ttime the sine is 0 and the enemy sits on its
    /// centre row.
    /// </summary>
    public float ttime;

    /// <summary>
    /// Shifts the centre row down by whole blocks: the centre is at block × (11 − yzure) pixels, so
    /// block 48 with yzure 2 gives 432.
    /// </summary>
    public int yzure;

    public Sprite[] bomb;
    int animIndex = 0;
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
        teki2 = GameObject.Find("Teki2");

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

                // Explosion at 12 frames per second, then 50 × level points.
                if (bom)
                {
                    // コマ送りのコマ数を加算
                    k += (12.0f * Time.deltaTime);
                    // 12 frames per second; after bomb.Length frames the score is added and the
                    // enemy is destroyed.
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

                        // The sprite assignment below still runs this frame, so animIndex was
                        // reset to 0 to stay in range.
                        Destroy(gameObject);
                    }

                    // Spriteを描画
                    GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
                }

                // 今の座標を取得
                CurrentPos = myTransform.position;//現在の敵の座標を代入

                // Computed from absolute time rather than by accumulating steps, so the vertical
                // position does not drift with varying frame times.
                float sp0 = Mathf.Sin((Time.time - ttime) * snsp);
                float x = CurrentPos.x;//敵のx座標
                float y = CurrentPos.y;//敵のy座標
                float z = 100f;//Vector3のz座標

                pos = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));//カメラ視点に固定

                x = pos.x;
                y = pos.y;

                if (bom == false)
                {
                    // 144 pixels per second to the right at block 48; there is no left-moving
                    // variant.
                    x += 144 * Time.deltaTime * GameManager.block / 48f;
                    // y is set outright rather than stepped. The amplitude is 240 × 60 ×
                    // GameManager.dt × block / 48; if dt is 1/60 and block is 48, that is 240
                    // pixels above and below the centre row.
                    y = sp0 * 240 * 60 * GameManager.dt * GameManager.block / 48f + GameManager.block * (11 - yzure);
                }

                z = 100f;

                pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));//ワールド座標に戻す
                transform.position = pos;//敵を渡された値に移動

                // Fires only above level 7, while not exploding and while sentouki2 exists.
                if (level > 7 && bom == false)
                {
                    sentouki = GameObject.Find("sentouki2");
                    if (sentouki == null) return;
                    Vector3 Pos = sentouki.GetComponent<Transform>().position;
                    Pos = Camera.main.WorldToScreenPoint(Pos);

                    l++;
                    int rand = Random.Range(1, 5);
                    // l grows by 2 to 5 per frame, since rand is 1 to 4.
                    l += rand;

                    if (l >= m / (Time.deltaTime * 120) && y > Pos.y)
                    {
                        // A shot spawns only when the player is within 128 pixels sideways; l is
                        // reset either way, so a miss waits a whole interval.
                        if (x - 128 < Pos.x && x + 128 > Pos.x)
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

                // The player's shot is used up by this hit.
                Destroy(other.gameObject);

                StartCoroutine(OnDamage());
            }
        }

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
                    // Four hits in all with the default life of 3: three countdowns, then the
                    // explosion.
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

        // Leaving through the frame removes the enemy with no score.
        if (other.gameObject.tag == "waku")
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
        // Second half of the 20-frame flash, restoring the colour the first loop faded.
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
