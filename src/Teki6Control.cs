/*
 * Drops one enemy straight down to mid-screen, swings it once around a circle of radius three
 * blocks on its side of the screen, then lets it fall on. Mode 1 is the straight fall and mode 2
 * is the circle. Update switches to mode 2 the first time the enemy reaches chusiny, and back to
 * mode 1 when the circle closes. Position is worked out in screen pixels and written back to world
 * space each unpaused frame. Firing, hits, the flash and the 50-per-level explosion score follow
 * Teki5Control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teki6Control : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;
    Vector2 test;
    Vector3 StartPos;
    Vector3 CurrentPos;
    /// <summary>
    /// Frames spent on the current circle; the end-of-circle test needs this above 2.
    /// </summary>
    int i = 0; //経過時間計測用
    int l = 0;
    private int level = GameManager.level;
    private int j = GameManager.fallspeed;
    private int m = GameManager.danma;
    public int life = 3;
    GameObject teki6;

    //弾のプレハブ
    public GameObject houdanPrefab;
    public GameObject houdan2Prefab;
    //GameManager
    GameObject gameManager;
    public bool bom;
    public int posi;
    /// <summary>
    /// Multiplies tmp inside Sin and Cos to give the angle; it is rescaled once on the first
    /// unpaused frame.
    /// </summary>
    public float snsp = 3.5f;
    public float r;
    public float chusinx;
    public float chusiny;
    /// <summary>
    /// Seconds spent on the circle so far; it is reset to zero when the circle ends.
    /// </summary>
    public float tmp;
    public int mode;
    private bool damage;
    public bool hidarimuki;

    public Sprite[] bomb;
    int animIndex = 0;
    float k = 0.0f;
    float kk = 0.0f;
    bool isCalledOnce = false,isCalledOnce2 = false;
    public AudioClip gekihaSE;
    public AudioClip hougekiSE;
    private AudioSource audioSource;
    SpriteRenderer dm;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        teki6 = GameObject.Find("Teki6");
        Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
        StartPos = myTransform.position; //座標を取得
        audioSource = gameObject.GetComponent<AudioSource>();
        r = GameManager.block * 3;



        // Example with block 48: r = 144, chusinx = 72 + 144 = 216 for posi 1 and 648 - 144 = 504
        // for posi 2. The circle's outer edge therefore sits at 1.5 or 13.5 blocks from x = 0.
        if (posi == 1)
        {
            chusinx = GameManager.block * 3 / 2 + r;
        }
        if (posi == 2)
        {
            chusinx = GameManager.block * 27 / 2 - r;
        }

        mode = 1;
        tmp = 0 / snsp;
        // The circle's center is at half the screen height in pixels.
        chusiny = Screen.height / 2;
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
            CurrentPos = myTransform.position; //座標を取得
            // Runs only on the first unpaused frame; the flag stops snsp from being multiplied
            // again every frame.
            if (!isCalledOnce2)
            {
                isCalledOnce2 = true;
                kk = Time.deltaTime;
                snsp = snsp * 80 * GameManager.dt;
            }
            float seibun = Mathf.Sin(tmp * snsp);
            float xseibun = Mathf.Cos(tmp * snsp);
            Vector3 pos = Camera.main.WorldToScreenPoint(new Vector3(CurrentPos.x, CurrentPos.y, 100));
            float posX = pos.x;
            float posY = pos.y;

            // isCalledOnce lets the enemy enter the circle only once, the first time it reaches
            // center height.
            if(posY <= chusiny && isCalledOnce == false)
            {
                isCalledOnce = true;
                mode = 2;
            }
            // With posi 1, angles 0 and 2π put the enemy at chusinx - r, which passes the x test,
            // while angle π puts it at chusinx + r, which fails. Only a full turn ends the circle.
            // i > 2 keeps the test from firing in the circle's first frames, while the enemy still
            // sits at its start point.
            if (i > 2 && posY < chusiny + 5 * GameManager.block / 48 && posY > chusiny - 5 * GameManager.block / 48)
            {
                if (posi == 1 && posX < chusinx + 5 * GameManager.block / 48)
                {
                    mode = 1;
                    tmp = 0 / snsp;
                    i = 0;
                }
                if (posi == 2 && posX > chusinx - 5 * GameManager.block / 48)
                {
                    mode = 1;
                    tmp = 0 / snsp;
                    i = 0; 
                }
            }
            if (mode == 1)
            {
                if (bom == false)
                {
                    posY -= j * 180 * Time.deltaTime * GameManager.block / 48;
                }
            }
            if (mode == 2)
            {
                if (bom == false)
                {

                    i = i + 1;
                    tmp = tmp + Time.deltaTime;

                    if (posi == 1)
                    {
                        // At tmp 0 this puts the enemy on the circle's left-most point, so it
                        // jumps there from its fall path and then moves down and right as the
                        // angle grows.
                        posX = chusinx - xseibun * r;
                        posY = chusiny - seibun * r;
                    }

                    if (posi == 2)
                    {
                        // Mirror of posi 1: the enemy starts at the right-most point and moves
                        // down and left.
                        posX = chusinx + xseibun * r;
                        posY = chusiny - seibun * r;
                    }
                }
            }
            pos = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 100));
            transform.position = pos;

            //ダメージ中でなければ色を初期化
            if (damage == false)
            {
                this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }

            //爆発中
            if (bom == true)
            {
                k += 12.0f * Time.deltaTime;
                animIndex = (int)k;
                if (animIndex >= bomb.Length)
                {
                    animIndex = 0;

                    GameObject gameManagerObj = GameObject.Find("GameManager");
                    if (gameManagerObj != null)
                    {
                        GameManager gameManagerClass = gameManagerObj.GetComponent(typeof(GameManager)) as GameManager;
                        gameManagerClass.AddScore(50 * level);
                    }

                    Destroy(gameObject);
                }
                this.GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
            }



            if (level > 0 && bom == false)
            {
                sentouki = GameObject.Find("sentouki2");
                // This return skips only the firing code, because nothing follows it in Update.
                if (sentouki == null) return;
                Vector3 Destination = sentouki.GetComponent<Transform>().position;
                Destination = Camera.main.WorldToScreenPoint(Destination);
                l = l + 1;

                int rand = Random.Range(1, 5);
                l += rand;
                // The counter gains 2 to 5 each frame and must reach m / (deltaTime * 120), which
                // keeps the fire interval close to constant across frame rates.
                if (l >= m / (Time.deltaTime * 120) && posY > Destination.y + GameManager.block)
                {
                    GameObject houdan2 = Instantiate(houdan2Prefab);
                    Houdan2Control houdan2Class = houdan2.GetComponent<Houdan2Control>();
                    houdan2Class.homing = 2;
                    // pos holds this frame's circle or fall position, so the shot starts on the
                    // enemy.
                    houdan2.transform.position = pos;
                    audioSource.PlayOneShot(hougekiSE);
                    l = 0;
                }
            }
        }
    }
    /// <summary>
    /// Four hits with the default life of 3 set bom, and later hits are ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        //もしもぶつかってきたもののタグがtamaだったら
        if (other.gameObject.tag == "tama" && bom == false)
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
            Destroy(other.gameObject);
            StartCoroutine(OnDamage());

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
        if (other.gameObject.tag == "waku" || other.gameObject.tag == "uewaku")
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Produces the same 20-frame flash as the other enemies; dm is set by the hit that started it.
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
