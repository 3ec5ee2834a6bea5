/*
 * Moves one enemy down and to one side on a curve, fires homing shots at the player, and explodes
 * after enough hits. posi picks the side: 1 drifts right, 2 drifts left, and any other value
 * leaves the enemy in place. Each unpaused frame, Update lowers the speed v, moves the enemy in
 * screen pixels, and adds to the counter l, which launches a houdan2 shot once it passes a
 * threshold derived from m. Hits, the red flash and the switch to the explosion work as in
 * Teki4Control, but destroying this enemy scores 50 points per level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teki5Control : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;
    /// <summary>
    /// Starting value of v. Sideways speed is vmax - v, so as v falls, the movement shifts from
    /// downward to sideways.
    /// </summary>
    private float vmax = 10;
    Vector2 test;
    Vector3 StartPos;
    Vector3 CurrentPos;
    /// <summary>
    /// Fire counter, reset to 0 after each shot.
    /// </summary>
    int l = 0;
    private int level = GameManager.level;
    private int j = GameManager.fallspeed;
    private int m = GameManager.danma;
    public int life = 3;
    float v;
    GameObject teki5;

    //弾のプレハブ
    public GameObject houdanPrefab;
    public GameObject houdan2Prefab;
    //GameManager
    GameObject gameManager;
    public bool bom;
    public int posi;
    /// <summary>
    /// This enemy's own hit flash state.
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
        gameManager = GameObject.Find("GameManager");
        teki5 = GameObject.Find("Teki5");
        Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
        StartPos = myTransform.position; //座標を取得
        audioSource = gameObject.GetComponent<AudioSource>();
        v = vmax;
    }
    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            Transform myTransform = this.GetComponent<Transform>(); //Transform情報をゲット
            CurrentPos = myTransform.position; //座標を取得
            Vector3 pos = Camera.main.WorldToScreenPoint(new Vector3(CurrentPos.x, CurrentPos.y, 100));
            float posX = pos.x;
            float posY = pos.y;
            // At block 48, v drops by 8 per second (10 / 200 * 160). After 1.25 s it reaches 0 and
            // then turns negative, so the enemy stops falling and begins to climb while its
            // sideways speed keeps growing. It keeps dropping during the explosion.
            v = v -  vmax * 1 / 200 * 160 * Time.deltaTime * 48 / GameManager.block;
            if(bom == false)
            {
                if (posi == 2)
                {
                    // On the first frame v equals vmax, so the movement is straight down at 10 *
                    // 120 = 1200 pixels per second at block 48, with no sideways part.
                    posX -= (vmax - v) * 120 * Time.deltaTime * GameManager.block / 48;
                    posY -= v * 120 * Time.deltaTime * GameManager.block / 48;
                }

                if (posi == 1)
                {
                    posX += (vmax - v) * 120 * Time.deltaTime * GameManager.block / 48;
                    posY -= v * 120 * Time.deltaTime * GameManager.block / 48;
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
                // Destroy takes effect at the end of the frame, so this line still runs after the
                // last sprite; resetting animIndex to 0 keeps the index in range.
                this.GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
            }
            // With level 0 this enemy never fires, nor while exploding.
            if (level > 0 && bom == false)
            {
                sentouki = GameObject.Find("sentouki2");
                // As in Teki7, nothing is fired once sentouki2 is gone.
                if (sentouki == null) return;
                Vector3 Destination = sentouki.GetComponent<Transform>().position;
                Destination = Camera.main.WorldToScreenPoint(Destination);
                l = l + 1;

                // Each frame adds 2 to 5 to the counter. Dividing the threshold m by deltaTime*120
                // keeps the fire interval close to constant across frame rates: at 60 fps with
                // m=360 the threshold is 180, reached in about 0.9 s.
                int rand = Random.Range(1, 5);
                l += rand;
                // A shot is made only while the enemy is more than one block above the player in
                // screen pixels; otherwise the counter keeps growing.
                if (l >= m / (Time.deltaTime * 120) && posY > Destination.y + GameManager.block)
                {
                    GameObject houdan2 = Instantiate(houdan2Prefab);
                    Houdan2Control houdan2Class = houdan2.GetComponent<Houdan2Control>();
                    // homing is set right after Instantiate, before the shot's first Update runs;
                    // Houdan2Control decides what the value does.
                    houdan2Class.homing = 2;
                    // pos already holds this frame's moved position, so the shot starts where the
                    // enemy is drawn.
                    houdan2.transform.position = pos;
                    audioSource.PlayOneShot(hougekiSE);
                    l = 0;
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
    /// Produces the same 20-frame red flash as Teki4Control, then turns white again and clears
    /// damage.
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
