/*
 * Drives a falling meteor that explodes when hit. Until bom is set, it falls in screen pixels at
 * fallspeed2 and drifts sideways by v. A collision with a "tama" or "sentouki" object sets bom,
 * plays the hit sound and freezes the meteor in place. The explosion sprites then play at 12 per
 * second. After the last one, it drops one random pickup or a coin, adds 10 score through the
 * GameManager object and destroys itself. Touching "waku" removes it at any stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsekiControl : MonoBehaviour
{
    /// <summary>
    /// Read once at creation, so later changes to fallspeed2 don't reach meteors already spawned.
    /// </summary>
    private int j = GameManager.fallspeed2;
    public GameObject sentouki, pause0;
    private Vector2 test;

    private Vector3 StartPos;
    private Vector3 CurrentPos;
    public GameObject dansuu0Prefab, hassha0Prefab, kando0Prefab, life0Prefab, seizai0Prefab, coin1Prefab;
    GameObject gameManager;

    public bool bom;
    public Sprite[] bomb;//爆弾アニメーション
    private int animIndex;
    float k;
    public float v;

    public AudioClip gekihaSE;
    private AudioSource audioSource;
    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        Transform myTransform = this.GetComponent<Transform>();
        StartPos = myTransform.position;
        audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            Transform myTransform = this.GetComponent<Transform>();
            CurrentPos = myTransform.position;

            //カメラ画角と画面サイズから幅を計算
            Vector3 screenPos;
            float xx = CurrentPos.x;
            float yy = CurrentPos.y;
            float zz = 100f;

            screenPos = Camera.main.WorldToScreenPoint(new Vector3(xx, yy, zz));
            xx = screenPos.x;
            yy = screenPos.y;

            if (!bom)
            {
                // v is added per frame without dt scaling, so the sideways drift is v / 60 pixels
                // each frame; e.g. v 120 gives 2 pixels.
                xx += v / 60;
                yy -= j * 60 * GameManager.dt * GameManager.block / 48;
            }
            zz = 100f;
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
            // The position is still written while exploding, which keeps the meteor fixed where it
            // was hit.
            this.transform.position = worldPos;
            if (bom)
            {
                // k advances 12 per second of scaled time; with 6 sprites the explosion lasts half
                // a second.
                k += 12 * Time.deltaTime;
                animIndex = (int)k;
                if (animIndex >= bomb.Length)
                {
                    // Reset so the sprite assignment below stays in range on this last frame,
                    // since Destroy only takes effect after the current update.
                    animIndex = 0;

                    // The int overload excludes the upper bound, giving 1 to 9: cases 1 to 5 each
                    // have a 1 in 9 chance, and 6 to 9 fall to the coin, 4 in 9.
                    int randomValue = UnityEngine.Random.Range(1, 10);

                    switch (randomValue)
                    {
                        case 1:
                            GameObject dansuu0 = Instantiate(dansuu0Prefab);
                            dansuu0.transform.position = worldPos;
                            break;
                        case 2:
                            GameObject hassha0 = Instantiate(hassha0Prefab);
                            hassha0.transform.position = worldPos;
                            break;
                        case 3:
                            GameObject kando0 = Instantiate(kando0Prefab);
                            kando0.transform.position = worldPos;
                            break;
                        case 4:
                            GameObject life0 = Instantiate(life0Prefab);
                            life0.transform.position = worldPos;
                            break;
                        case 5:
                            GameObject seizai0 = Instantiate(seizai0Prefab);
                            seizai0.transform.position = worldPos;
                            break;
                        default:
                            GameObject coin1 = Instantiate(coin1Prefab);
                            coin1.transform.position = worldPos;
                            break;
                    }
                    // gameobject名で検索
                    GameObject game = GameObject.Find("GameManager");

                    if (game != null)
                    {
                        // ゲームオブジェクトにアタッチされているスクリプトを取得
                        (game.GetComponent(typeof(GameManager)) as GameManager).AddScore(10);
                        // スコア加算のメソッドを実行
                    }
                    Destroy(this.gameObject);
                }
                this.GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "tama")
        {
            // The bom guard makes the sound, drop and score happen once; only the hit that starts
            // the explosion consumes the "tama".
            if (!bom)
            {
                bom = true;
                audioSource.PlayOneShot(gekihaSE);
                Destroy(other.gameObject);
            }

        }
        // Touching the player also starts the explosion, but the player object is left alone here.
        if (other.gameObject.tag == "sentouki")
        {
            if (!bom)
            {
                bom = true;
                audioSource.PlayOneShot(gekihaSE);
            }

        }
        if (other.gameObject.tag == "waku")
        {
            Destroy(this.gameObject);
        }
    }
}
