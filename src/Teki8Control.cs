/*
 * Drives one enemy through three movement phases in screen space and handles its hits, explosion
 * and homing shots. Each unpaused frame, Update converts the world position to screen pixels and
 * moves it according to mode: in mode 0 it descends toward the player's x, in mode 1 it sweeps
 * sideways and fires, and in mode 2 it climbs while tracking the player's x. It then converts the
 * result back to world space. The mode timer i, the shot counter l and the explosion clock k
 * advance only inside Update. OnTriggerEnter2D lowers life or sets bom, then starts OnDamage,
 * which shares dm and the damage flag with Update's colour reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teki8Control : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;
    private Vector2 test;
    private Vector3 StartPos;
    private Vector3 CurrentPos;
    /// <summary>
    /// Accumulates each frame toward the next shot and is reset to 0 after each spawn.
    /// </summary>
    private int l;
    /// <summary>
    /// Counts frames spent in mode 1; modes 0 and 2 zero it every frame, so the 9-second timer
    /// starts on entering mode 1.
    /// </summary>
    private int i;
    GameObject teki8;
    public GameObject houdanPrefab;
    public GameObject houdan2Prefab;

    GameObject gameManager;
    public bool bom;
    public int mode;
    /// <summary>
    /// This enemy's own hit flash: it suppresses the per-frame white reset until that coroutine
    /// ends.
    /// </summary>
    bool damage;
    public bool hidarimuki;
    public Sprite[] bomb;
    int animIndex;
    /// <summary>
    /// Explosion clock in sprite frames: it grows by 12 per second and is truncated to index bomb.
    /// </summary>
    float k;
    public AudioClip gekihaSE;
    public AudioClip hougekiSE;
    AudioSource audioSource;
    SpriteRenderer dm;
    /// <summary>
    /// These three copy GameManager's static values when the component is created, so later changes
    /// to them are not seen by this enemy.
    /// </summary>
    int level = GameManager.level;
    int j = GameManager.fallspeed;
    int m= GameManager.danma;

    public int life = 3; //HPの初期値
    /// <summary>
    /// Sweep direction in mode 1: 1 moves left, 2 moves right.
    /// </summary>
    public int posi = 1;


    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        teki8 = GameObject.Find("Teki8");
        Transform myTransform = this.GetComponent<Transform>();
        //座標を取得
        StartPos = myTransform.position;
        this.audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        this.pause0 = GameObject.Find("pause0");
        // Movement, timers, explosion and shooting all stop while PauseControl.pause is true.
        if (this.pause0.GetComponent<PauseControl>().pause == false)
        {
            i++;
            //自分自身のTransformコンポーネントを取得する
            Transform myTransform = this.GetComponent<Transform>();
            //自分自身の位置座標を取得する（3Dなら、vector3型）
            CurrentPos = myTransform.position;
            Vector3 screenPos; Vector3 screenPos2;
                    float  a = CurrentPos.x;
            float b = CurrentPos.y;
            float c = 100;


            //敵キャラをカメラから見たスクリーン座標（2D）を得る
            screenPos = Camera.main.WorldToScreenPoint(new Vector3(a, b, c));
            //スクリーン座標（2D）を変数(a,b)に代入
            a = screenPos.x;
            b = screenPos.y;
            // ScreenToWorldPoint reads z as distance from the camera, so the enemy is placed 100
            // units in front of it.
            c = 100;
            if (mode == 0 && bom == false)
            {
                i = 0;
                sentouki = GameObject.Find("sentouki2");
                if (sentouki != null)
                {
                    //playerに対する斜め移動
                    screenPos2 = sentouki.GetComponent<Transform>().position;
                    screenPos2 = Camera.main.WorldToScreenPoint(screenPos2);

                    // Descends until its screen y reaches block*4 pixels above mid-screen; for
                    // example, a 1080-pixel screen with block 48 stops at 540+192=732 pixels, then
                    // switches to mode 1.
                    if (screenPos.y > Screen.height / 2 + GameManager.block * 4)
                    {
                        // Horizontal step of 120 pixels per second at block 48, scaling linearly
                        // with block; no step is taken when x matches exactly.
                        if (a > screenPos2.x) { a -= 120 * Time.deltaTime * GameManager.block / 48; }
                        else if (a < screenPos2.x) { a += 120 * Time.deltaTime * GameManager.block / 48; }
                        // Fall speed is multiplied by the fallspeed value j copied at creation.
                        b -= (j * 120 * Time.deltaTime * GameManager.block / 48);

                    }
                    else
                    {
                        // The mode 1 block below runs in this same frame, since it is tested after
                        // this one.
                        mode = 1;
                    }

                    //スクリーン座標をワールド座標に変換して，座標にセットして表示に反映
                    screenPos = Camera.main.ScreenToWorldPoint(new Vector3(a, b, c));
                    transform.position = screenPos;
                }
                else
                {


                    // With no player ship found, the descent is straight down with the same stop
                    // height.
                    if (screenPos.y > Screen.height / 2 + GameManager.block * 4)
                    {

                        b -= (j * 120 * Time.deltaTime * GameManager.block / 48);

                    }
                    else
                    {
                        mode = 1;
                    }

                    //スクリーン座標をワールド座標に変換して，座標にセットして表示に反映
                    screenPos = Camera.main.ScreenToWorldPoint(new Vector3(a, b, c));
                    this.transform.position = screenPos;

                }




            }

            if (mode == 1 && bom == false)
            {
                if (posi == 1)
                {
                    // Sideways sweep at three times the base descent speed, turning back within
                    // block*2 pixels of either screen edge.
                    a -= 360 * Time.deltaTime * GameManager.block / 48;
                    if (a < GameManager.block * 2)
                    {
                        posi = 2;
                    }
                }
                if (posi == 2)
                {
                    a += 360 * Time.deltaTime * GameManager.block / 48;
                    if (a > (Screen.width - GameManager.block * 2))
                    {
                        posi = 1;
                    }
                }


                //スクリーン座標をワールド座標に変換して，座標にセットして表示に反映
                screenPos = Camera.main.ScreenToWorldPoint(new Vector3(a, b, c));
                transform.position = screenPos;


            }

            if (mode == 2 && bom == false)
            {
                i = 0;
                sentouki = GameObject.Find("sentouki2");
                if (sentouki != null)
                {
                    //playerに対する斜め移動
                    screenPos2 = sentouki.GetComponent<Transform>().position;
                    screenPos2 = Camera.main.WorldToScreenPoint(screenPos2);
                    if (a > screenPos2.x) { a -= 120 * Time.deltaTime * GameManager.block / 48; }
                    else if (a < screenPos2.x) { a += 120 * Time.deltaTime * GameManager.block / 48; }
                    // Mode 2 adds to b, so the enemy climbs at the fall speed while following the
                    // player's x; no code here switches it out of mode 2.
                    b += (j * 120 * Time.deltaTime * GameManager.block / 48);

                    //スクリーン座標をワールド座標に変換して，座標にセットして表示に反映
                    screenPos = Camera.main.ScreenToWorldPoint(new Vector3(a, b, c));
                    this.transform.position = screenPos;
                }
                else
                {

                    b += (j * 120 * Time.deltaTime * GameManager.block / 48);

                    //スクリーン座標をワールド座標に変換して，座標にセットして表示に反映
                    screenPos = Camera.main.ScreenToWorldPoint(new Vector3(a, b, c));
                    this.transform.position = screenPos;
                }
            }

            // 9/deltaTime converts 9 seconds to a frame count using this frame's delta: at 60 fps
            // that is 540 frames in mode 1 before climbing.
            if (i > 9 / Time.deltaTime && mode == 1)
            {
                mode = 2;
                i = 0;
            }

            //スクリーン座標をワールド座標に変換して，座標にセットして表示に反映
            screenPos = Camera.main.ScreenToWorldPoint(new Vector3(a, b, c));
            transform.position = screenPos;
            // White is forced each frame unless the hit flash is running, so the red tint lasts
            // only while OnDamage runs.
            if (damage == false)GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);

            if (bom == true)
            {
                // At 12 sprites per second, a 6-sprite bomb array plays for half a second.
                k = k + 12 * Time.deltaTime;

                animIndex = (int)k;
                if (animIndex >= bomb.Length)
                {
                    // Reset to 0 so the sprite assignment below stays in range; Destroy takes
                    // effect after the frame, so bomb[0] is set once more before removal.
                    animIndex = 0;

                    GameObject gameManager = GameObject.Find("GameManager");
                    if(gameManager != null)
                    {
                        GameManager gm = gameManager.GetComponent(typeof(GameManager)) as GameManager;
                        // Score uses the level copied at creation: 50 per level.
                        gm.AddScore(50*level);
                    }
                    Destroy(this.gameObject);
                }

                GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
            }




            if (level > 0)
            {
                l++;
                // Random.Range with int arguments excludes the max, so each frame adds 1 plus 1 to
                // 4, averaging 4.5.
                int rand = Random.Range(1, 5);
                l += rand;
                // The threshold m/(deltaTime*120) is m/2 at 60 fps; with an average gain of 4.5
                // per frame, a shot comes about every m/9 frames, and only while sweeping in mode
                // 1.
                if (l >= (m / (Time.deltaTime*120)) && mode == 1 && bom == false)
                {
                    GameObject houdan = Instantiate(houdan2Prefab);

                    Houdan2Control houdan2 = houdan.GetComponent<Houdan2Control>();
                    // このPrefabから出た弾丸の弾道をホーミングにする
                    houdan2.homing = 1;
                    // Spawns the shot at this enemy's world position.
                    houdan.transform.position = screenPos;
                    audioSource.PlayOneShot(hougekiSE);
                    l = 0;
                }

                transform.position = screenPos;

            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        //弾に当たったら消える
        if (other.gameObject.tag == "tama" && bom == false)
        {
            // life is tested before it is decremented, so a life of 3 takes three hits to reach 0
            // and the fourth starts the explosion.
            if(life == 0)
            {
                this.bom = true;
               
                audioSource.PlayOneShot(gekihaSE);
                
            }

            else
            {
                life--;
                
            }
            

            damage = true;
            // dm must be set before OnDamage starts, because the coroutine reads it.
            this.dm = GetComponent<SpriteRenderer>();
            dm.color = new Vector4(1f, 0.6f, 0.6f, 0.8f); //redに
            // Only the bullet is destroyed; in the next branch the player ship is not destroyed
            // here.
            Destroy(other.gameObject);
            StartCoroutine(OnDamage());
        
        }
        
        //自機に当たったら消える
        if (other.gameObject.tag == "sentouki" && bom == false)
        {
            if(life == 0)
            {
                this.bom = true;
                
                audioSource.PlayOneShot(gekihaSE);
            }

            else
            {
                life--;
               
            }

            damage = true;
            this.dm = GetComponent<SpriteRenderer>();
            dm.color = new Vector4(1f, 0.6f, 0.6f, 0.8f); //redに
            StartCoroutine(OnDamage());
            
        }
        // Border triggers remove the enemy without the explosion or score.
        if (other.gameObject.tag == "waku" || other.gameObject.tag == "uewaku")
        {
            Destroy(this.gameObject);
        }


    }

    /// <summary>
    /// Fades the red tint for 10 frames then restores it over 10, leaving full white and clearing
    /// the flag.
    /// </summary>
    public IEnumerator OnDamage()
    {
        // Starting from the hit tint (1, 0.6, 0.6, 0.8), the first loop reaches (1, 0.5, 0.5, 0.6)
        // and the second returns to the hit tint, one step per frame.
        for (int i = 0; i < 10; i++)
        {
            this.dm.color -= new Color(0, 0.01f, 0.01f, 0.02f);
            yield return null;
        }

        for (int i = 0; i < 10; i++)
        {
            this.dm.color += new Color(0, 0.01f, 0.01f, 0.02f);
            yield return null;
        }
        damage = false;
        dm.color = new Vector4(1f, 1f, 1f, 1f);
    }
}
