/*
 * Moves a falling pickup straight down in screen pixels at fallspeed3 each unpaused frame and
 * destroys it on touching "waku"; e.g. speed 1, dt 1/60 and block 48 give 1 pixel per frame.
 * Pickup by the player happens elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeizaiControl : MonoBehaviour
{
    /// <summary>
    /// Read once when the component is created, as a float so fractional fall speeds are kept.
    /// </summary>
    private float j = GameManager.fallspeed3;
    private Vector3 StartPos;
    private Vector3 CurrentPos;
    private int i;
    public GameObject pause0;
    // Use this for initialization
    void Start()
    {
        Transform myTransform = this.GetComponent<Transform>();
        StartPos = myTransform.position;
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");
        // No movement happens while the "pause0" PauseControl reports a pause.
        if (!pause0.GetComponent<PauseControl>().pause)
        {

            i++;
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
            yy -= j * 60 * GameManager.dt * GameManager.block / 48;
            zz = 100f;
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(xx, yy, zz));
            this.transform.position = worldPos;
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
