/*
 * Moves one player shot in screen space on every frame that is not paused. Each frame it converts
 * its world position to screen pixels at depth 100, then shifts x sideways according to its fan
 * slot posi and the shot count GameManager.tamakazu, raises y, and converts back to world space.
 * The pause flag is read from the PauseControl on the object named "pause0", so that object must
 * exist. The shot destroys itself when it touches a trigger tagged "tamawaku".
 */
using UnityEngine;

/// <summary>
/// 弾のコントロールクラス
/// </summary>
public class TamaControl : MonoBehaviour
{
    public GameObject pause0;

    // 初期位置格納用
    Vector3 StartPos;
    // 現在位置格納用
    Vector3 CurrentPos;

    int i = 0;
    /// <summary>
    /// Field initializer, so the speed is read from GameManager.tamaspeed once, when this shot is
    /// created; changing tamaspeed later does not affect shots already flying.
    /// </summary>
    int j = GameManager.tamaspeed;

    GameObject tama;
    GameObject gameManager;

    public int posi;

    // Start is called before the first frame update
    void Start()
    {
        // 今この(Transform)コンポーネントが持っている座標をStartPosに代入します
        Transform myTransform = this.GetComponent<Transform>();//自身のTransformを取得

        StartPos = myTransform.position;

    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again each frame; a scene without an object named pause0 carrying PauseControl
        // makes the next line throw.
        pause0 = GameObject.Find("pause0");
        if (pause0.GetComponent<PauseControl>().pause == false)
        {
            i++;

            // Vector3型
            Vector3 pos;

            Transform myTransform = this.GetComponent<Transform>();//自身のTransformを取得

            CurrentPos = myTransform.position;//現在の弾の座標を代入


            float x = CurrentPos.x;//弾のx座標
            float y = CurrentPos.y;//弾のy座標
            float z = 100f;//Vector3のz座標

            // Doing the movement in screen pixels keeps the speeds in pixels per second whatever
            // the camera setup, and depth 100 is used for both conversions so the round trip is
            // consistent.
            pos = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));//カメラ視点に固定

            x = pos.x;
            y = pos.y;
            z = 100f;

            // Outer slots drift outward, at 120 or more pixels per second per step from the
            // centre. For odd counts the middle slot flies straight: with tamakazu 5, posi 0 and 4
            // move 240 px/s, posi 1 and 3 move 120 px/s, and posi 2 does not drift. For tamakazu 4
            // and 6 the two middle slots fly straight. Counts outside 3 to 7 match none of these
            // blocks, so every slot flies straight.
            if (GameManager.tamakazu == 3)
            {
                if (posi == 0) x -= 120 * Time.deltaTime;
                if (posi == 2) x += 120 * Time.deltaTime;
            }
            if (GameManager.tamakazu == 4)
            {
                if (posi == 0) x -= 120 * Time.deltaTime;
                if (posi == 3) x += 120 * Time.deltaTime;
            }
            if (GameManager.tamakazu == 5)
            {
                if (posi == 0) x -= 120 * 2 * Time.deltaTime;
                if (posi == 1) x -= 120 * Time.deltaTime;
                if (posi == 3) x += 120 * Time.deltaTime;
                if (posi == 4) x += 120 * 2 * Time.deltaTime;
            }
            if (GameManager.tamakazu == 6)
            {
                if (posi == 0) x -= 120 * 2 * Time.deltaTime;
                if (posi == 1) x -= 120 * Time.deltaTime;
                if (posi == 4) x += 120 * Time.deltaTime;
                if (posi == 5) x += 120 * 2 * Time.deltaTime;
            }
            if (GameManager.tamakazu == 7)
            {
                if (posi == 0) x -= 120 * 3 * Time.deltaTime;
                if (posi == 1) x -= 120 * 2 * Time.deltaTime;
                if (posi == 2) x -= 120 * Time.deltaTime;
                if (posi == 4) x += 120 * Time.deltaTime;
                if (posi == 5) x += 120 * 2 * Time.deltaTime;
                if (posi == 6) x += 120 * 3 * Time.deltaTime;
            }

            // Example: j = 3 at 60 fps gives 3 × 120 / 60 = 6 pixels upward per frame.
            y += j * 120 * Time.deltaTime;

            pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));//ワールド座標に戻す
                                                                       // ターゲットの座標の移動
            transform.position = pos;//弾を渡された値に移動
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "tamawaku")
        {
            //弾を壊す
            Destroy(gameObject);
        }
    }

}
