/*
 * Handles the player ship's collisions, damage and explosion. Enemy, bullet and meteor contacts
 * cost a life, or at zero lives start the explosion; either way a timed invincibility follows.
 * Item contacts raise the static GameManager counters up to their caps, and coins add 500 score.
 * When the explosion sprites run out, the ship, "piston1" and "souju" are destroyed and gameover
 * is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sentouki : MonoBehaviour
{
    public GameObject pause0;
    public GameObject piston1, souju;

    public bool bom;
    /// <summary>
    /// Static so other scripts can read it; Start clears it so a fresh scene begins vulnerable.
    /// </summary>
    public static bool muteki;
    public Sprite[] bomb;
    private int animIndex, mk;
    float k;
    public AudioClip yarareSE, getSE, charinSE;
    private AudioSource audioSource;
    public bool pause;
    // Use this for initialization
    void Start()
    {
        piston1 = GameObject.Find("piston1");
        souju = GameObject.Find("souju");
        audioSource = this.gameObject.GetComponent<AudioSource>();
        muteki = false;
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            if (bom)
            {
                // Advances per frame rather than per second, one sprite every ten unpaused frames,
                // so the explosion's length depends on frame rate.
                k += 0.1f;
                animIndex = (int)k;
                if (animIndex >= bomb.Length)
                {
                    animIndex = 0;
                    Destroy(this.gameObject);
                    Destroy(piston1);
                    Destroy(souju);
                    GameManager.stageclear = false;
                    // The end of the game is signalled through GameManager's static flags; nothing
                    // in this class changes the scene.
                    GameManager.gameover = true;
                }
                this.GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
            }

            if (muteki)
            {
                mk++;
                // With dt 1/60 the hit tint changes to a faint white at frame 24, and
                // invincibility ends once mk passes 144; only unpaused frames count.
                if (mk == (int)(0.4 / GameManager.dt))
                {
                    this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.6f);
                }
                if (mk > (int)(2.4 / GameManager.dt))
                {
                    mk = 0;
                    this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    muteki = false;
                }
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "teki" || other.gameObject.tag == "houdan" || other.gameObject.tag == "inseki")
        {
            if (!muteki)
            {
                // The explosion starts only when a hit lands with no lives left; the hit that
                // takes the last life just brings life to zero.
                if(GameManager.life == 0)
                {
                    bom = true;
                    audioSource.PlayOneShot(yarareSE);

                }
                else
                {
                    GameManager.life--;
                }
                // Also set on the fatal hit, so contacts during the invincibility window don't
                // replay the sound.
                muteki = true;
                this.GetComponent<SpriteRenderer>().color = new Color(1f, 0.6f, 0.6f, 0.8f);
            }
        }
        if (other.gameObject.tag == "dansu")
        {
            Debug.Log("弾数アイテムぶつかった");
            audioSource.PlayOneShot(getSE);
            Destroy(other.gameObject);
            // These counters cap at 7; the item is still consumed and the sound still plays when
            // already at the cap.
            if(GameManager.tamakazu < 7)
            {
                GameManager.tamakazu++;
            }
        }
        if (other.gameObject.tag == "hassha")
        {
            Debug.Log("発射数アイテムぶつかった");
            audioSource.PlayOneShot(getSE);
            Destroy(other.gameObject);
            if (GameManager.hashasu < 7)
            {
                GameManager.hashasu++;
            }
        }
        if (other.gameObject.tag == "kando")
        {
            Debug.Log("感度数アイテムぶつかった");
            audioSource.PlayOneShot(getSE);
            Destroy(other.gameObject);
            if(GameManager.kando < 7)
            {
                GameManager.kando++;
            }
        }
        if (other.gameObject.tag == "life")
        {
            Debug.Log("ライフアイテムぶつかった");
            audioSource.PlayOneShot(getSE);
            Destroy(other.gameObject);
            // Life caps at 99 rather than 7.
            if(GameManager.life < 99)
            {
                GameManager.life++;
            }
        }
        if (other.gameObject.tag == "seizai")
        {
            Debug.Log("精力剤アイテムぶつかった");
            audioSource.PlayOneShot(getSE);
            Destroy(other.gameObject);
            if(GameManager.seizai < 7)
            {
                GameManager.seizai++;
            }
        }
        if (other.gameObject.tag == "coin")
        {
            Debug.Log("コインぶつかった");
            audioSource.PlayOneShot(charinSE);
        // gameobject名で検索
            GameObject game = GameObject.Find("GameManager");

            // Score goes through the GameManager component on the object named "GameManager"; if
            // that object is absent, the coin is still destroyed and no score is added.
            if (game != null)
            {
                // ゲームオブジェクトにアタッチされているスクリプトを取得
                (game.GetComponent(typeof(GameManager)) as GameManager).AddScore(500);
                // スコア加算のメソッドを実行
            }
            Destroy(other.gameObject);
        }
    }
}
