/*
 * Moves one enemy in a straight line toward where the player ship stood when it spawned, and blows
 * it up after enough hits. Start converts both positions to screen pixels and stores the aim in vx
 * and vy. Each unpaused frame, Update moves the enemy in screen space and writes the result back
 * to world space. OnTriggerEnter2D counts hits and starts the OnDamage flash; once bom is set,
 * Update plays the bomb sprites, adds a score and destroys the object. This enemy never fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teki4Control : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;
    Vector2 test;
    Vector3 StartPos;
    Vector3 CurrentPos;
    /// <summary>
    /// level, j and m copy GameManager's static values once, when the component is created, so
    /// later changes to those statics are not seen here.
    /// </summary>
    private int level = GameManager.level;
    private int j = GameManager.fallspeed;
    private int m = GameManager.danma;
    /// <summary>
    /// The life check comes before the decrement, so the default 3 takes four hits: 3, 2, 1, 0,
    /// then the explosion.
    /// </summary>
    public int life = 3;
    float vx;
    /// <summary>
    /// 1 until Start aims at the player, so with no player the enemy dives straight down.
    /// </summary>
    float vy = 1;
    GameObject teki4;

    //弾のプレハブ
    public GameObject houdanPrefab;
    public GameObject houdan2Prefab;
    //GameManager
    GameObject gameManager;
    public bool bom;
    /// <summary>
    /// This enemy's own flag: a hit keeps it from being reset to white until that flash ends.
    /// </summary>
    private bool damage;
    public bool hidarimuki;

    public Sprite[] bomb;
    int animIndex = 0;
    float k = 0.0f;
    public AudioClip gekihaSE;
    public AudioClip hougekiSE;
    private AudioSource audioSource;
    SpriteRenderer dm;

    // Start is called before the first frame update
    void Start()
    {
        Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
        CurrentPos = myTransform.position; //座標を取得
        // posX and posY are in screen pixels; Update uses the same depth of 100 so the round trip
        // back to world space lands on the same plane.
        Vector3 pos = Camera.main.WorldToScreenPoint(new Vector3(CurrentPos.x, CurrentPos.y, 100));
        float posX = pos.x;
        float posY = pos.y;
        gameManager = GameObject.Find("GameManager");
        teki4 = GameObject.Find("Teki4");
        audioSource = gameObject.GetComponent<AudioSource>();
        sentouki = GameObject.Find("sentouki2");
        //自機の方向に移動する
        if (sentouki != null)
        {
            Vector3 Destination = sentouki.GetComponent<Transform>().position;
            Destination = Camera.main.WorldToScreenPoint(Destination);
            // The aim is taken only once, so the enemy keeps this line even if the player moves;
            // vy is positive while the player is below.
            vx = Destination.x - posX;
            vy = posY - Destination.y;


        }
    }
    // Update is called once per frame
    void Update()
    {

        // pause0 is looked up by name every frame, and while its pause flag is set nothing here
        // runs, not even the explosion animation.
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
            CurrentPos = myTransform.position; //座標を取得
            Vector3 pos = Camera.main.WorldToScreenPoint(new Vector3(CurrentPos.x, CurrentPos.y, 100));
            float posX;
            float posY;
            posX = pos.x;
            posY = pos.y;
            if (bom == false)
            {
                // Moves x by vx/vy per unit of downward movement so the path stays on the aimed
                // line. Example: vx=100, vy=200 gives half a pixel sideways per pixel down.
                posX += j * 180 * Time.deltaTime * GameManager.block / 48 * vx / vy;
                // With j 1 and block 48 the enemy falls 180 pixels per second; the block/48 factor
                // keeps the speed in step with block size.
                posY -= j * 180 * Time.deltaTime * GameManager.block / 48;
            }
            pos = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 100));
            transform.position = pos;

            //ダメージ中でなければ色を初期化
            if(damage == false)
            {
                this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }

            //爆発中
            if (bom == true)
            {
                // k rises by 12 per second, so each bomb sprite shows for about 1/12 s; with 6
                // sprites the explosion lasts half a second.
                k += 12.0f * Time.deltaTime;
                animIndex = (int)k;
                if (animIndex >= bomb.Length)
                {
                    // Reset to 0 because the sprite assignment below still runs this frame;
                    // Destroy only removes the object at the end of the frame.
                    animIndex = 0;

                    GameObject gameManagerObj = GameObject.Find("GameManager");
                    if (gameManagerObj != null)
                    {
                        GameManager gameManagerClass = gameManagerObj.GetComponent(typeof(GameManager)) as GameManager;
                        // At level 2 this adds 200 points.
                        gameManagerClass.AddScore(100 * level);
                    }

                    Destroy(gameObject);
                }
                this.GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        //もしもぶつかってきたもののタグがtamaだったら
        if (other.gameObject.tag == "tama" && bom==false)
        {
            if (life == 0)
            {
                bom = true;
                audioSource.PlayOneShot(gekihaSE);
            }
            else
            {
                life--;
            }
            damage = true;
            dm = GetComponent<SpriteRenderer>();
            dm.color = new Color(1.0f, 0.6f, 0.6f, 0.8f);
            // Only a bullet is destroyed; contact with the player ship below costs life but leaves
            // the ship in place.
            Destroy(other.gameObject);
            StartCoroutine( OnDamage());
            
        }
        if (other.gameObject.tag == "sentouki" && bom == false)
        {
            if (life == 0)
            {
                bom = true;
                audioSource.PlayOneShot(gekihaSE);
            }
            else
            {
                life--;
            }
            damage = true;
            dm = GetComponent<SpriteRenderer>();
            dm.color = new Color(1.0f, 0.6f, 0.6f, 0.8f);
            StartCoroutine(OnDamage());
        }
        // Either border tag removes the enemy with no score.
        if (other.gameObject.tag == "waku" || other.gameObject.tag == "uewaku")
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Lowers green, blue and alpha over 10 frames, from (1, 0.6, 0.6, 0.8) to (1, 0.5, 0.5, 0.6),
    /// then raises them over 10 more. A hit during a flash starts a second coroutine, and the first
    /// one to end clears damage. The pause flag does not stop it.
    /// </summary>
    public IEnumerator OnDamage()
    {
        for (int i = 0; i < 10; i++)
        {
            dm.color -= new Color(0.0f, 0.01f, 0.01f, 0.02f);
            yield return null;
        }
        for (int i = 0; i < 10; i++)
        {
            dm.color += new Color(0.0f, 0.01f, 0.01f, 0.02f);
            yield return null;

        }
        damage = false;
        dm.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }
}
