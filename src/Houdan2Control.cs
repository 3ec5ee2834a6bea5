/*
 * Moves an enemy bullet each unpaused frame in screen-pixel space: the world position is turned
 * into screen coordinates, offset, and turned back into a world position at depth 100. The public
 * homing field picks the path. With 0 it falls straight or diagonally by houkou. With 1 it steers
 * toward "sentouki2" every frame. With 2 it flies a straight line aimed once in Start. Start and
 * Update share vx and tj, so the aimed modes rely on Start having run first. Touching a "waku"
 * collider destroys the bullet.
 */
using UnityEngine;
using UnityEngine.UI;
public class Houdan2Control : MonoBehaviour
{
    /// <summary>
    /// Read once when the component is created, so later changes to houdanspeed do not reach
    /// bullets already spawned.
    /// </summary>
    private int j = GameManager.houdanspeed;

    private Vector3 StartPos;
    private Vector3 CurrentPos;
    float vx, tj;

    public GameObject sentouki, pause0;
    private GameObject houdan;

    public int houkou, homing;
    // Use this for initialization
    void Start()
    {
        Transform myTransform = this.GetComponent<Transform>();
        StartPos = myTransform.position;

        //カメラ画角と画面サイズから幅を計算
        CurrentPos = myTransform.position;
        float xx = CurrentPos.x;
        float yy = CurrentPos.y;
        float zz = 100f;

        Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(xx, yy, zz));
        xx = screenPos.x;
        yy = screenPos.y;

        if (homing == 2 || homing == 1)
        {
            // With no "sentouki2" there is nothing to aim at, and vx stays zero: straight down.
            sentouki = GameObject.Find("sentouki2");
            if (sentouki != null)
            {
                Vector3 temp = sentouki.GetComponent<Transform>().position;
                temp = Camera.main.WorldToScreenPoint(temp);

                // vx is horizontal pixels per vertical pixel toward the target; e.g. a bullet at
                // (500, 800) and a target at (300, 400) give 200 / 400 = 0.5.
                vx = (xx - temp.x) / (yy - temp.y);//アンチノミーvx/vyが目標方向ベクトル
            }
            // Dividing by sqrt(vx*vx+1) keeps the speed along the aim line equal to the base
            // speed; for example vx = 1 divides it by about 1.41. Update scales it by dt and block.
            tj = j / Mathf.Sqrt(vx * vx + 1);

            Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
            this.transform.position = worldPos;
        }
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        // While the pause flag is set the bullet is neither moved nor repositioned.
        if (!pause0.GetComponent<PauseControl>().pause)
        {

            Transform myTransform = this.GetComponent<Transform>();
            CurrentPos = myTransform.position;

            //カメラ画角と画面サイズから幅を計算
            float xx = CurrentPos.x;
            float yy = CurrentPos.y;
            float zz = 100f;

            Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(xx, yy, zz));
            xx = screenPos.x;
            yy = screenPos.y;

            if (homing == 1)
            {
                sentouki = GameObject.Find("sentouki2");
                if (sentouki != null)
                {
                    Vector3 temp = sentouki.GetComponent<Transform>().position;
                    temp = Camera.main.WorldToScreenPoint(temp);

                    // Steps one tj unit toward the target's screen x, or not at all when the x
                    // values match; with dt 1/60 and block 48 the step is tj pixels and the fall
                    // is twice that.
                    if (xx > temp.x) xx -= tj * 60 * GameManager.dt * GameManager.block / 48;
                    else if (xx < temp.x) xx += tj * 60 * GameManager.dt * GameManager.block / 48;
                    yy -= tj * 60 * GameManager.dt * GameManager.block / 48 * 2;

                    Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                    this.transform.position = worldPos;

                }
                else
                {
                    // Without a target the fall uses the raw speed j rather than the aim-adjusted
                    // tj.
                    yy -= j * 60 * GameManager.dt * GameManager.block / 48 * 2;
                    Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                    this.transform.position = worldPos;
                }
            }

            else if (homing == 0)
            {
                if (houkou == 1)
                {
                    // houkou 1 drifts left, 2 drifts right and any other value falls straight;
                    // e.g. j 1, dt 1/60 and block 48 give 2 pixels sideways and 4 down per frame.
                    xx -= j * 120 * GameManager.dt * GameManager.block / 48;
                }
                if (houkou == 2)
                {
                    xx += j * 120 * GameManager.dt * GameManager.block / 48;
                }
                yy -= j * 120 * GameManager.dt * GameManager.block / 48 * 2;

                zz = 100f;
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                this.transform.position = worldPos;
            }
            else if (homing == 2)
            {
                // Moves vx pixels sideways per pixel down, holding the line from the spawn point
                // through where the target was at spawn; the target is not tracked afterwards.
                xx -= vx * (tj * 60 * GameManager.dt * GameManager.block / 48);
                yy -= tj * 60 * GameManager.dt * GameManager.block / 48;

                Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                this.transform.position = worldPos;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "waku")
        {
            Destroy(this.gameObject);
        }
    }
}
