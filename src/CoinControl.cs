/*
 * Moves the object straight down the screen at a speed set by GameManager.fallspeed3 while the
 * game is not paused, and destroys it when it touches a "waku" collider.
 */
using UnityEngine;

public class CoinControl : MonoBehaviour
{
    int i = 0;
    /// <summary>
    /// The fall speed is read once, when the component is created.
    /// </summary>
    float j = GameManager.fallspeed3;
    private Vector3 StartPos;
    private Vector3 CurrentPos;
    public GameObject pause0;
    // Start is called before the first frame update
    void Start()
    {
        Transform myTransform = this.GetComponent<Transform>();
        StartPos = myTransform.position;
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (pause0.GetComponent<PauseControl>().pause == false)
        {
            i += 1;


            Transform myTransform = this.GetComponent<Transform>();
            //ワールド座標を取得
            CurrentPos = myTransform.position;

            Vector3 TempPos;//ビジュアル座標を格納
            float x = CurrentPos.x;
            float y = CurrentPos.y;
            float z = 100.0f;

            TempPos
            = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));

            x = TempPos.x;
            y = TempPos.y;
            // The step is in screen pixels per frame, scaled by the frame time and block/48; for
            // example, j=2, dt=1/60 and a block of 48 give 2 px per frame.
            y -= (j * 60.0f * GameManager.dt * GameManager.block / 48);
            z = 100.0f;

            //ワールド座標へと変換して返却する
            TempPos
            = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
            transform.position = TempPos;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        //壁に当たったら消える
        if (other.gameObject.tag == "waku")
        {
            Destroy(gameObject);
        }
    }
}
