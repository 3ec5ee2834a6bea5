/*
 * Moves an enemy bullet in screen pixels, with an optional upward launch: when uemuki is set, the
 * vertical factor i starts negative and grows each frame, so the bullet climbs, slows and then
 * falls. With homing 0 it drifts by houkou. With 1 it drifts while i is not positive, then steers
 * toward "sentouki2". With 2 it flies a line aimed in Start. The aim vx and speed tj are computed
 * in Start for every shot, whatever homing is. Positions are converted back to world space at
 * depth 100, and the bullet is destroyed on touching "waku" or "uewaku".
 */
using UnityEngine;
using UnityEngine.UI;

public class Houdan3Control : MonoBehaviour
{
    /// <summary>
    /// Captured once when the component is created, so later speed changes do not affect this
    /// bullet.
    /// </summary>
    private int j = GameManager.houdanspeed;
    /// <summary>
    /// Vertical factor for upward launches; it stays 0 after Start when uemuki is false, so the
    /// first Update increment makes it positive at once and homing 1 skips the drift phase.
    /// </summary>
    private float i;
    private Vector3 StartPos;
    private Vector3 CurrentPos;
    float vx, tj;

    public GameObject sentouki, pause0;
    private GameObject houdan;

    public int houkou, homing;
    public bool uemuki;
    // Use this for initialization
    void Start()
    {
        Transform myTransform = this.GetComponent<Transform>();
        StartPos = myTransform.position;

        //カメラ画角と画面サイズから幅を計算
        Vector3 screenPos, temp;
        CurrentPos = myTransform.position;
        float xx = CurrentPos.x;
        float yy = CurrentPos.y;
        float zz = 100f;

        screenPos = Camera.main.WorldToScreenPoint(new Vector3(xx, yy, zz));

        // The aim is computed here for every shot; with no "sentouki2" vx stays zero: straight
        // down.
        sentouki = GameObject.Find("sentouki2");
        xx = screenPos.x;
        yy = screenPos.y;
        if (sentouki != null)
        {
            temp = sentouki.GetComponent<Transform>().position;
            temp = Camera.main.WorldToScreenPoint(temp);
            vx = (xx - temp.x) / (yy - temp.y);//アンチノミーvx/vyが目標方向ベクトル
        }
        // Update scales tj by dt and block.
        tj = j / Mathf.Sqrt(vx * vx + 1);

        // At block 48 this is -3; Update adds about 0.08 per frame at 60 fps (0.03 * 160 / 60), so
        // i reaches zero after roughly 38 frames.
        if (uemuki) i = -3f * GameManager.block / 48f;
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        if (!pause0.GetComponent<PauseControl>().pause)
        {
            // Scaled by Time.deltaTime, so the climb-and-fall curve follows real frame time rather
            // than GameManager.dt.
            i += 0.03f * GameManager.block / 48 * Time.deltaTime * 160;
            Transform myTransform = this.GetComponent<Transform>();
            CurrentPos = myTransform.position;
            Vector3 screenPos;
            //カメラ画角と画面サイズから幅を計算
            float xx = CurrentPos.x;
            float yy = CurrentPos.y;
            float zz = 100f;

            screenPos = Camera.main.WorldToScreenPoint(new Vector3(xx, yy, zz));
            xx = screenPos.x;
            yy = screenPos.y;
            if (homing == 1)
            {
                sentouki = GameObject.Find("sentouki2");
                if (sentouki != null)
                {
                    Vector3 temp = sentouki.GetComponent<Transform>().position;
                    temp = Camera.main.WorldToScreenPoint(temp);
                    // A non-positive i means the launch is still climbing, so the drift branch
                    // below applies; steering starts once i turns positive.
                    if (i > 0)
                    {
                        if (xx > temp.x) xx -= tj * 60 * GameManager.dt * GameManager.block / 48;
                        else if (xx < temp.x) xx += tj * 60 * GameManager.dt * GameManager.block / 48;
                        if (uemuki)
                        {
                            // With uemuki the fall speed grows with i, giving an accelerating
                            // descent in place of the fixed 2 tj step.
                            yy -= i * 60 * GameManager.dt * GameManager.block / 48;
                        }
                        else
                        {
                            yy -= tj * 60 * GameManager.dt * GameManager.block / 48 * 2;
                        }

                        Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                        this.transform.position = worldPos;
                    }
                    else
                    {
                        if (houkou == 1)
                        {
                            xx -= j *  30 * GameManager.dt * GameManager.block / 48;
                        }
                        if (houkou == 2)
                        {
                            xx += j * 30 * GameManager.dt * GameManager.block / 48;
                        }
                        if (uemuki)
                        {
                            // While i is negative, subtracting it moves the bullet up; e.g. i -3
                            // at block 48 and 60 fps lifts it 6 pixels per frame.
                            yy -= i * 120 * Time.deltaTime* GameManager.block / 48;
                        }
                        else
                        {
                            yy -= j * 120 * GameManager.dt * GameManager.block / 48 * 2;
                        }

                        zz = 100f;
                        Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                        this.transform.position = worldPos;
                    }
                }
                else
                {
                    // With no target the bullet just falls at twice the j-based step.
                    yy -= j * 60 * GameManager.dt * GameManager.block / 48 * 2;
                    Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                    this.transform.position = worldPos;
                }
            }

            else if (homing == 0)
            {
                if (houkou == 1)
                {
                    xx -= j * 120 * GameManager.dt * GameManager.block / 48;
                }
                if (houkou == 2)
                {
                    xx += j * 120 * GameManager.dt * GameManager.block / 48;
                }
                if (uemuki)
                {
                    // The same launch curve applies to non-homing shots, so combined with a houkou
                    // drift it traces an arc.
                    yy -= i * 120 * Time.deltaTime* GameManager.block / 48;
                }
                else
                {
                    yy -= j * 120 * GameManager.dt * GameManager.block / 48 * 2;
                }

                zz = 100f;
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                this.transform.position = worldPos;
            }
            else if (homing == 2)
            {
                // A straight line fixed at spawn; uemuki and i have no effect in this mode.
                xx -= vx * (tj * 60 * GameManager.dt * GameManager.block / 48);
                yy -= tj * 60 * GameManager.dt * GameManager.block / 48;

                Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
                this.transform.position = worldPos;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // "uewaku" is checked as well as "waku", so shots launched upward are also removed at that
        // boundary.
        if (other.gameObject.tag == "waku" || other.gameObject.tag == "uewaku")
        {
            Destroy(this.gameObject);
        }
    }
}
