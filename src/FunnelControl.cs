using UnityEngine;

/// <summary>
/// Boss1のファンネルのコントロールクラス
/// ボスの横(posi 1:左, 2:右)に4ブロック離れて付き、ボスがモード2でisCalledOnceを消すと
/// 自機へ降下して弾を撃ち、ボスの横へ戻る。ボスがいなくなったら消える。
/// </summary>
public class FunnelControl : MonoBehaviour
{
    public GameObject pause0;
    public GameObject sentouki;
    public GameObject houdan2Prefab;

    public int posi = 1;
    //ボスがfalseにしたら攻撃を1回する
    public bool isCalledOnce = true;
    //0:待機 1:降下 2:帰還
    public int mode;

    GameObject boss1;
    int l;
    int j = GameManager.fallspeed;
    int m = GameManager.danma;

    //エフェクト音
    public AudioClip hougekiSE;//発射音
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            //ボスがいなくなったら消える
            boss1 = GameObject.Find("boss1");
            if (boss1 == null)
            {
                Destroy(gameObject);
                return;
            }

            //スクリーン座標で動かす
            Vector3 viewPos = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y, 100f));
            Vector3 bossPos = Camera.main.WorldToScreenPoint(new Vector3(boss1.transform.position.x, boss1.transform.position.y, 100f));
            float Xpos1 = viewPos.x;
            float Ypos1 = viewPos.y;
            //ボスの横の定位置
            float Xpos2 = bossPos.x - GameManager.block * 4;
            if (posi == 2) Xpos2 = bossPos.x + GameManager.block * 4;
            float Ypos2 = bossPos.y;

            //攻撃開始
            if (!isCalledOnce)
            {
                isCalledOnce = true;
                mode = 1;
                l = 0;
            }

            if (mode == 0)
            {
                Xpos1 = Xpos2;
                Ypos1 = Ypos2;
            }

            //自機へ降下しながらホーミング弾を撃つ
            if (mode == 1)
            {
                sentouki = GameObject.Find("sentouki2");
                if (sentouki != null)
                {
                    Vector3 TempPos = Camera.main.WorldToScreenPoint(sentouki.GetComponent<Transform>().position);
                    if (Xpos1 > TempPos.x) Xpos1 -= 120 * Time.deltaTime * GameManager.block / 48;
                    else if (Xpos1 < TempPos.x) Xpos1 += 120 * Time.deltaTime * GameManager.block / 48;
                    Ypos1 -= j * 120 * Time.deltaTime * GameManager.block / 48;

                    l++;
                    l += Random.Range(1, 5);
                    if (l >= m / (Time.deltaTime * 120))
                    {
                        GameObject houdan = Instantiate(houdan2Prefab);
                        houdan.GetComponent<Houdan2Control>().homing = 1;
                        houdan.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, 100f));
                        audioSource.PlayOneShot(hougekiSE);
                        l = 0;
                    }

                    //自機の3ブロック上まで来たら戻る
                    if (Ypos1 < TempPos.y + GameManager.block * 3) mode = 2;
                }
                else
                {
                    mode = 2;
                }
            }

            //ボスの横へ戻る
            if (mode == 2)
            {
                float sp = 240 * Time.deltaTime * GameManager.block / 48;
                float dx = Xpos2 - Xpos1;
                float dy = Ypos2 - Ypos1;
                float d = Mathf.Sqrt(dx * dx + dy * dy);
                if (d <= sp)
                {
                    Xpos1 = Xpos2;
                    Ypos1 = Ypos2;
                    mode = 0;
                }
                else
                {
                    Xpos1 += dx / d * sp;
                    Ypos1 += dy / d * sp;
                }
            }

            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, 100f));
        }
    }
}
