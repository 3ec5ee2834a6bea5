/*
 * Drives an enemy that falls straight down at the fallspeed rate and does not move sideways. From
 * level 1 up it fires a houdan2Prefab shot with homing set to 2 while it is more than one block
 * above the player. Hits from "tama" or "sentouki" use up life and then start the bomb animation,
 * which adds a flat 50 points and destroys the enemy. OnDamage fades the hit tint over 20 frames
 * and then clears damage, which lets Update force the colour back to white. level, fallspeed and
 * danma are copied from GameManager when the instance is created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵1のコントロールクラス
/// </summary>
public class Teki1Control : MonoBehaviour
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
    /// level is copied once at creation, so only enemies spawned after a level change see the new
    /// value.
    /// </summary>
    int level = GameManager.level;
    int j = GameManager.fallspeed;
    int m = GameManager.danma;

    /// <summary>
    /// A hit at life 0 triggers the explosion; earlier hits only count down, so the default 3 means
    /// four hits.
    /// </summary>
    public int life = 3;

    GameObject teki1;
    public GameObject houdanPrefab;
    public GameObject houdan2Prefab;
    GameObject gameManager;
    public bool bom = false;
    /// <summary>
    /// This enemy's own hit flash, as with the other enemy types: while it runs, Update does not
    /// reset the colour to white.
    /// </summary>
    private bool damage = false;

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
        teki1 = GameObject.Find("Teki1");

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
                    // 12 explosion frames per second, taken from the whole part of k.
                    animIndex = (int)k;

                    // データを全部表示したらループする
                    if (animIndex >= bomb.Length)
                    {
                        // 爆発を消す
                        animIndex = 0;

                        // This enemy adds a flat 50 points, whatever the level.
                        GameObject gameobject = GameObject.Find("GameManager");
                        if (gameobject != null)
                        {
                            (gameobject.GetComponent(typeof(GameManager)) as GameManager).AddScore(50);
                        }

                        // The sprite line below still runs this frame, and animIndex was reset to
                        // 0 so it stays in range.
                        Destroy(gameObject);
                    }

                    // Spriteを描画
                    GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
                }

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
                    // Example: fallspeed 2, block 48 at 60 fps gives 2 × 120 / 60 = 4 pixels down
                    // per frame.
                    y -= j * 120 * Time.deltaTime * GameManager.block / 48f;
                }

                z = 100f;

                pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));//ワールド座標に戻す
                transform.position = pos;//敵を渡された値に移動

                // Fires while not exploding and while the player object exists.
                if (level > 0 && bom == false)
                {
                    sentouki = GameObject.Find("sentouki2");
                    if (sentouki == null) return;
                    Vector3 Pos = sentouki.GetComponent<Transform>().position;
                    Pos = Camera.main.WorldToScreenPoint(Pos);

                    l++;
                    // rand is 1 to 4 because the int overload excludes the upper bound.
                    int rand = Random.Range(1, 5);
                    l += rand;

                    // Uses the same m / (deltaTime × 120) threshold but no screen-edge check. l is
                    // reset only when a shot is fired. Once the enemy has dropped to within one
                    // block above the player, it only keeps falling, so it stops firing.
                    if (l >= m / (Time.deltaTime * 120) && y > Pos.y + GameManager.block)
                    {
                        GameObject houdan = Instantiate(houdan2Prefab);
                        Houdan2Control houdan2 = houdan.GetComponent<Houdan2Control>();
                        // homing is set on the new shot's Houdan2Control right after Instantiate
                        // and before the shot's position is placed.
                        houdan2.homing = 2;
                        houdan.transform.position = pos;//弾を渡された値に移動
                        audioSource.PlayOneShot(hougekiSE);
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

                // The player's shot is removed after it lands its hit.
                Destroy(other.gameObject);

                StartCoroutine(OnDamage());
            }
        }

        // Contact with the player costs life the same way as a shot hit; the player object is not
        // destroyed here.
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

        // Only "waku" removes this enemy early, with no score.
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
        // Reverses the 10-frame fade, and the enemy is then set back to plain white.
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
