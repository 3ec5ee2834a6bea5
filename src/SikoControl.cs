/*
 * Turns movement of "piston1" into a charge gauge and fires volleys. Each unpaused frame, the
 * piston's vertical travel since the last frame, boosted by kando, is added to k and shown as
 * memori1's x. When k passes 2.5, one volley fires at once and the rest follow during an attack
 * window. Afterward taiki holds the gauge at zero. The counts m, b and c are re-read from
 * GameManager every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SikoControl : MonoBehaviour
{
    private int m = GameManager.tamakazu;
    private int b = (int)(GameManager.atktime / 180 / GameManager.dt);
    private int c = GameManager.hashasu;

    public GameObject pause0;
    private Vector3 StartPos;
    private Vector3 StartPos2;
    public GameObject piston1, memori1, tamaPrefab;
    float k;
    int a;
    public static bool sikomax, taiki;
    GameObject sentouki;
    public AudioClip hasshaSE;
    private AudioSource audioSource;
    // Use this for initialization
    void Start()
    {
        Transform myTransform = piston1.GetComponent<Transform>();
        StartPos = myTransform.position;
        Transform myTransform2 = memori1.GetComponent<Transform>();
        StartPos2 = myTransform2.position;
        audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            m = GameManager.tamakazu;
            // Attack window in frames; e.g. atktime 120 with dt 1/60 gives b 60.
            b = (int)(GameManager.atktime / 120 / GameManager.dt);
            c = GameManager.hashasu;
            float piston1_oldy = StartPos.y;
            if (sikomax)
            {
                a++;
                for (int i = 1; i < c ; i++)
                {
                    // Integer division spaces the extra volleys at multiples of b / c; with b 60
                    // and c 3 they fire at frames 20 and 40, making three with the one fired when
                    // the gauge filled.
                    if (a == (b / c) * i) Maketama();
                }

                if (a > b)
                {
                    sikomax = false;
                    // taiki is cleared by HojuControl once memori2 is refilled; until then the
                    // gauge stays at zero.
                    taiki = true;
                    k = 0f;
                }
            }
            else
            {
                a = 0;
            }
            Transform myTransform = piston1.GetComponent<Transform>();
            // StartPos now holds this frame's piston position and serves as next frame's old
            // value.
            StartPos = myTransform.position;
            float piston1_y = StartPos.y;
            float sorc = 0;
            // 0.8 * 6 / 5 is 0.96, and each kando level above 1 multiplies by 1.2; e.g. travel 0.1
            // at kando 3 adds 0.1 * 0.96 * 1.44, about 0.138.
            sorc = Mathf.Abs(piston1_oldy - piston1_y) * 0.8F * 6 / 5;
            for (int i = 1; i < GameManager.kando; i++)
            {
                sorc = sorc * 6 / 5;
            }
            k += sorc;
            if (taiki) k = 0f;
            Transform myTransform2 = memori1.GetComponent<Transform>();
            Vector3 worldPos;
            worldPos = myTransform2.position;
            worldPos.x = k;
            if (k > 2.5)
            {
                if (!sikomax)
                {
                    sikomax = true;
                    Maketama();
                }
                else
                {
                    k = 2.5f;
                }
            }

            myTransform2.position = worldPos;
        }
    }
    private void Maketama()
    {
        sentouki = GameObject.Find("sentouki2"); //シーン中のsentoukiゲームオブジェクトを取得
        Vector3 test = sentouki.GetComponent<Transform>().position;//前に出したい分だけaddする
        // Bullets spawn 0.5 world units above "sentouki2", which must exist whenever a volley
        // fires.
        test.y = test.y + 0.5f;
        Vector3 worldPos = test;
        // Spreads m bullets 0.1 apart around the ship's x; integer i / 2 centres odd counts
        // exactly, e.g. 3 gives offsets -0.1, 0 and 0.1, while 4 gives -0.2 up to 0.1.
        for (int i = m, j = 0; j < i; j++)
        {
            GameObject Tama = Instantiate(tamaPrefab);
            Tama.name = "tama" + j.ToString();
            // Each bullet gets its index as posi and a matching name.
            Tama.GetComponent<TamaControl>().posi = j;
            worldPos.x = test.x + 0.1f * (j - i / 2);//発射数に対応

            Tama.transform.position = worldPos;
            audioSource.PlayOneShot(hasshaSE);
        }
    }
}
