/*
 * Moves a bullet straight down in screen pixels each unpaused frame, by j * 60 * dt * block / 48,
 * and destroys it on touching a "waku" collider; e.g. j 2, dt 1/60 and block 48 give 2 pixels per
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoudanControl : MonoBehaviour
{
    /// <summary>
    /// Speed is read once at creation from GameManager.houdanspeed.
    /// </summary>
    private int j = GameManager.houdanspeed;
    private Vector3 StartPos;
    private Vector3 CurrentPos;
    private int i;

    public GameObject pause0;
    private GameObject houdan;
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
        // Nothing moves while the PauseControl on "pause0" reports a pause.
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
