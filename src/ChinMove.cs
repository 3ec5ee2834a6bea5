/*
 * Lets the player drag this object with the mouse inside a fixed world-space box, and makes
 * piston1 and sentouki2 follow its horizontal position. The height of piston1 is tied linearly to
 * the dragged height, and nothing moves while the game is paused.
 */
using UnityEngine;

public class ChinMove : MonoBehaviour
{
    public GameObject pause0;
    private Vector3 StartPos;
    private Vector3 StartPos2;
    private Vector3 StartPos3;
    public GameObject piston1;
    public GameObject sentouki2;
    // Start is called before the first frame update
    void Start()
    {
        Transform myTransform = this.GetComponent<Transform>();
        StartPos = myTransform.position;

        Transform myTransform2 = piston1.GetComponent<Transform>();
        StartPos2 = myTransform2.position;

        Transform myTransform3 = sentouki2.GetComponent<Transform>();
        StartPos3 = myTransform3.position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDrag()
    {
        pause0 = GameObject.Find("pause0");
        if (pause0.GetComponent<PauseControl>().pause == false)
        {
            float x = Input.mousePosition.x;
            float y = Input.mousePosition.y;
            float z = 100.0f;


            Vector3 TempPos, TempPos2, TempPos3;//ビジュアル座標を格納

            Transform myTransform = this.GetComponent<Transform>();
            //ワールド座標を取得
            Transform myTransform2 = piston1.GetComponent<Transform>();
            TempPos2 = myTransform2.position;
            Transform myTransform3 = sentouki2.GetComponent<Transform>();
            TempPos3 = myTransform3.position;

            // The mouse is converted at depth 100, and this object takes that depth too, while
            // piston1 keeps its own z and sentouki2 keeps its own y and z.
            TempPos
                = Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
            // These x values are taken before clamping and are overwritten by the clamped x
            // further down.
            TempPos2.x = TempPos.x;
            TempPos3.x = TempPos.x;

            if (TempPos.y > -2.9)
            {
                TempPos.y = -2.9f;
            }
            else if (TempPos.y < -4.8)
            {
                TempPos.y = -4.8f;
            }

            if (TempPos.x < -2.5)
            {
                TempPos.x = -2.5f;
            }
            else if (TempPos.x > 2.5)
            {
                TempPos.x = 2.5f;
            }

            // This maps the clamped y range [-4.8, -2.9] onto [-2.05, -1.8]: a y of -2.9 gives
            // -1.8, and -4.8 gives -1.8 - 0.25 = -2.05; the clamp after it only guards the ends.
            TempPos2.y = (-1.8f + ((TempPos.y + 2.9f) * 0.25f / 1.9f));

            TempPos2.x = TempPos.x;

            TempPos3.x = TempPos.x;

            if (TempPos2.y > -1.8)
            {
                TempPos2.y = -1.8f;
            }
            else if (TempPos2.y < -2.05)
            {
                TempPos2.y = -2.05f;
            }

            // All three transforms are written together, so the three objects never lag one
            // another within a frame.
            myTransform.position = TempPos;
            myTransform2.position = TempPos2;
            myTransform3.position = TempPos3;
        }
    }
}
