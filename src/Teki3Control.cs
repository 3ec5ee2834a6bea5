/*
 * Drives an enemy that steers toward the player's x position while falling. When it is killed it
 * spawns three Houdan2 shots once, plays the bomb animation, adds 100 points and destroys itself.
 * It has no regular firing. Each unpaused frame it moves first, then resets its colour if it is
 * not flashing, then advances the explosion. If no object named "sentouki2" exists, it only falls.
 * Hits from "tama" or "sentouki" use up life the same way as the other enemies, and OnDamage
 * clears damage when the flash ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵3のコントロールクラス
/// </summary>
public class Teki3Control : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;

    //2D用
    Vector2 test;

    //初期位置格納用
    Vector3 StartPos;
    //現在位置格納用
    Vector3 CurrentPos;

    int level = GameManager.level;
    int j = GameManager.fallspeed;
    int m = GameManager.danma;

    public int life = 3;

    GameObject teki3;
    public GameObject houdanPrefab;
    public GameObject houdan2Prefab;
    GameObject gameManager;
    public bool bom = false;
    private bool damage = false;

    public bool hidarimuki;

    public Sprite[] bomb;
    int animIndex = 0;
    float k = 0;

    /// <summary>
    /// Keeps the death burst to one spawn, although the explosion branch runs on many frames.
    /// </summary>
    bool isCalledOnce = false;

    //エフェクト音
    public AudioClip gekihaSE;//爆発音
    public AudioClip hougekiSE;//発射音
    AudioSource audioSource;

    private SpriteRenderer dm;//ダメージ演出用変数

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        teki3 = GameObject.Find("Teki3");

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
                Transform myTransform = this.GetComponent<Transform>();//自身のTransformを取得
                CurrentPos = myTransform.position;//現在の敵の座標を代入

                Vector3 Pos;//現在の取得

                float x = CurrentPos.x;//敵のx座標
                float y = CurrentPos.y;//敵のy座標
                float z = 100f;//Vector3のz座標

                // Pos holds screen coordinates here and is later reused for world positions.
                Pos = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));//カメラ視点に固定

                x = Pos.x;
                y = Pos.y;
                z = 100f;

                sentouki = GameObject.Find("sentouki2");

                if (sentouki != null)
                {
                    Vector3 Pos1 = sentouki.GetComponent<Transform>().position;
                    Pos1 = Camera.main.WorldToScreenPoint(Pos1);

                    if (bom == false)
                    {
                        // Steps 120 pixels per second toward the player's x. When x equals the
                        // player's x exactly, neither branch runs.
                        if (x > Pos1.x)
                        {
                            x -= 120 * Time.deltaTime * GameManager.block / 48f;
                        }
                        else if (x < Pos1.x)
                        {
                            x += 120 * Time.deltaTime * GameManager.block / 48f;
                        }

                        // Falls at 120 pixels per second scaled by block / 48, independent of
                        // fallspeed.
                        y -= 120 * Time.deltaTime * GameManager.block / 48f;
                    }

                    // While exploding the coordinates are unchanged, so this round trip leaves the
                    // enemy in place.
                    Pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));//ワールド座標に戻す
                    transform.position = Pos;
                }
                else if (bom == false)
                {
                    y -= 120 * Time.deltaTime * GameManager.block / 48f;

                    Pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));//ワールド座標に戻す
                    transform.position = Pos;
                }

                //ダメージを受けてない場合
                if (damage == false)
                {
                    //被撃時のSpriteColorを元に戻す
                    this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }

                // Moving comes before the explosion here, so the death shots spawn at this frame's
                // position.
                if (bom)
                {
                    // コマ送りのコマ数を加算
                    k += (12.0f * Time.deltaTime);
                    animIndex = (int)k;

                    // Three Houdan2 shots with houkou 1, 2 and 3 spawn once at the enemy's
                    // position.
                    if (isCalledOnce == false)
                    {
                        isCalledOnce = true;
                        // World position taken straight from the transform, so the three shots
                        // start exactly where the enemy was drawn this frame.
                        Pos = myTransform.position;

                        GameObject houdan0 = Instantiate(houdan2Prefab);
                        Houdan2Control houdanControl0 = houdan0.GetComponent<Houdan2Control>();
                        houdanControl0.houkou = 1;
                        houdan0.transform.position = Pos;

                        GameObject houdan1 = Instantiate(houdan2Prefab);
                        Houdan2Control houdanControl1 = houdan1.GetComponent<Houdan2Control>();
                        houdanControl1.houkou = 2;
                        houdan1.transform.position = Pos;

                        GameObject houdan2 = Instantiate(houdan2Prefab);
                        Houdan2Control houdanControl2 = houdan2.GetComponent<Houdan2Control>();
                        houdanControl2.houkou = 3;
                        houdan2.transform.position = Pos;
                    }

                    // データを全部表示したらループする
                    if (animIndex >= bomb.Length)
                    {
                        // 爆発を消す
                        animIndex = 0;

                        // This enemy adds a flat 100 points, not scaled by level.
                        GameObject gameobject = GameObject.Find("GameManager");
                        if (gameobject != null)
                        {
                            (gameobject.GetComponent(typeof(GameManager)) as GameManager).AddScore(100);
                        }

                        // Destroy waits until the end of the frame, and the index reset above
                        // keeps the sprite lookup below in range.
                        Destroy(gameObject);
                    }

                    // Spriteを描画
                    GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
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
                // With life 3 the fourth hit starts the explosion, and that frame's Update spawns
                // the burst.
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

                // The player's shot is destroyed after dealing its hit.
                Destroy(other.gameObject);

                StartCoroutine(OnDamage());
            }
        }

        // Player contact deals the same damage and starts the flash; the player object stays.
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

        // Leaving through either frame collider removes the enemy without the burst or any score.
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
        // Brings the tint back up over 10 frames, then the enemy ends at plain white with damage
        // cleared.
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
