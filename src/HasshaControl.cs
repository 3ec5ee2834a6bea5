using UnityEngine;

/// <summary>
/// A volley pickup that falls like the coin, scaled to the cell size, and is removed when it touches
/// a waku wall.
/// </summary>
public class HasshaControl : MonoBehaviour
{
    Vector3 StartPos;

    Vector3 CurrentPos;

    int i;

    /// <summary>
    /// Read once when the component is created, so later changes to fallspeed3 don't affect
    /// pickups already alive.
    /// </summary>
    float j = GameManager.fallspeed3;

    public GameObject pause0;

    void Start()
    {
        Transform myTransform = GetComponent<Transform>();

        StartPos = myTransform.position;
    }

    void Update()
    {
        pause0 = GameObject.Find("pause0");

        if (pause0.GetComponent<PauseControl>().pause == false)
        {
            i++;

        Vector3 screenPos;

        Transform myTransform = GetComponent<Transform>();

        CurrentPos = myTransform.position;

        float x = CurrentPos.x;
        float y = CurrentPos.y;
        float z = 100f;

        screenPos = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));

        x = screenPos.x;
        y = screenPos.y;

        // Uses the averaged frame time, and 48 pixels is the reference cell size. Example: j 0.4,
        // dt 1/60, block 96 gives a fall of 0.8 pixels per frame.
        y -= (j * 60f * GameManager.dt) * (GameManager.block / 48f);

        z = 100f;
        
        screenPos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));

        transform.position = screenPos;

        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "waku")
        {
            Destroy(this.gameObject);
        }
    }

}
