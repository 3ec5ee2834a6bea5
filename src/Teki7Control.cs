/*
 * Moves one enemy down the screen while it swings from side to side across the screen center,
 * fires straight shots while above the player, and explodes after enough hits. The horizontal
 * position is recomputed from the clock each frame rather than stepped, and the fall is slower at
 * higher levels. Hits and the flash follow Teki4Control, with 100 points per level for the kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teki7Control : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;
    Vector2 test;
    Vector3 StartPos;
    Vector3 CurrentPos;
    int l = 0;
    private int level = GameManager.level;
    private int j = GameManager.fallspeed;
    private int m = GameManager.danma;
    public int life = 3;
    GameObject teki7;

    //弾のプレハブ
    public GameObject houdanPrefab;
    public GameObject houdan2Prefab;
    //GameManager
    GameObject gameManager;
    public bool bom;
    /// <summary>
    /// Swing amplitude in pixels, set to 7 blocks in Start and truncated to int: 336 at block 48.
    /// </summary>
    public int r;
    public float snsp = 3.5f;
    private bool damage;
    /// <summary>
    /// Start of the swing in Time.time seconds: when Time.time equals ttime, the enemy is at the
    /// screen center, heading left.
    /// </summary>
    public float ttime;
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
        gameManager = GameObject.Find("GameManager");
        teki7 = GameObject.Find("Teki7");
        Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
        StartPos = myTransform.position; //座標を取得
        audioSource = gameObject.GetComponent<AudioSource>();
        r =(int) GameManager.block * 7;
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
            CurrentPos = myTransform.position; //座標を取得
            // The default snsp gives 3 * 3.5 = 10.5 radians per second, about one full swing every
            // 0.6 s.
            float seibun = Mathf.Sin((Time.time-ttime) * 3 * snsp);
            Vector3 pos = Camera.main.WorldToScreenPoint(new Vector3(CurrentPos.x, CurrentPos.y, 100));
            float posX = pos.x;
            float posY = pos.y;
            if (bom == false)
            {
                Debug.Log("seibunは" + seibun.ToString());
                // x is set outright, not stepped, so it stays between Screen.width/2 - r and
                // Screen.width/2 + r.
                posX = Screen.width / 2 - seibun * r;
                // Fall speed is multiplied by 4/level. It is slower at higher levels, equal to
                // 60*j pixels per second at level 4 with block=48; level 0 falls as level 1.
                posY -= j * 60 * Time.deltaTime * GameManager.block / 48 * 4/ Mathf.Max(level, 1);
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
                    // Destroy waits until the end of the frame, so the sprite line below still
                    // runs; index 0 keeps it in range.
                    animIndex = 0;

                    GameObject gameManagerObj = GameObject.Find("GameManager");
                    if (gameManagerObj != null)
                    {
                        GameManager gameManagerClass = gameManagerObj.GetComponent(typeof(GameManager)) as GameManager;
                        gameManagerClass.AddScore(100 * level);
                    }

                    Destroy(gameObject);
                }
                this.GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
            }
            if (level > 0 && bom == false)
            {
                sentouki = GameObject.Find("sentouki2");
                // With no player object, the counter stays still and nothing is fired.
                if(sentouki != null)
                {
                    Vector3 Destination = sentouki.GetComponent<Transform>().position;
                    Destination = Camera.main.WorldToScreenPoint(Destination);
                    l = l + 1;

                    int rand = Random.Range(1, 5);
                    l += rand;
                    // At 60 fps with m = 360, the threshold is 180, which the 2-to-5 steps reach
                    // in about 0.9 s.
                    if (l >= m / (Time.deltaTime * 120) && posY > Destination.y + GameManager.block)
                    {
                        // Shots are made only more than one block from either screen edge. The
                        // counter is reset even when this skips a shot, so the next try waits a
                        // full interval.
                        if (posX > GameManager.block && posX < Screen.width - GameManager.block)
                        {
                            // Uses houdanPrefab with no homing value set, unlike the houdan2 shots
                            // of Teki5Control and Teki6Control.
                            GameObject houdan = Instantiate(houdanPrefab);
                            houdan.transform.position = pos;
                            audioSource.PlayOneShot(hougekiSE);

                        }
                        l = 0;
                    }
                }
                
                
            }
        }
    }
    /// <summary>
    /// Uses the same hit rules as Teki4Control: four hits with the default life, bullets are
    /// destroyed, the player ship is not, and border tags remove the enemy without a score.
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
    /// Fades down over 10 frames and back over 10, then turns white and clears damage.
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
