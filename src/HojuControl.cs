/*
 * Fills a gauge over time. While SikoControl.taiki is true and the game is not paused, k grows by
 * 0.48 * w per second, and memori2's world x follows k. w rises from 1 to 4 as GameManager.seizai
 * goes from 1 to 7; any other value counts as 1. Past 2.5, k returns to 0 and taiki is cleared.
 * Example: seizai 1 takes about 5.2 s, and seizai 7 about 1.3 s.
 */
using UnityEngine;

public class HojuControl : MonoBehaviour
{
    float w = 1f;

    float k;

    public GameObject pause0;
    public GameObject memori2;

    // Start is called before the first frame update
    void Start()
    {
        // The gauge starts idle and moves only once taiki is set true.
        SikoControl.taiki = false;
    }

    // Update is called once per frame
    void Update()
    {
        pause0 = GameObject.Find("pause0");

        if (pause0.GetComponent<PauseControl>().pause == false)
        {
            if (SikoControl.taiki)
            {
                switch (GameManager.seizai)
                {
                    case 1:
                        w = 1f;
                        break;

                    case 2:
                        w = 1.5f;
                        break;

                    case 3:
                        w = 2f;
                        break;

                        case 4:
                        w = 2.5f;
                        break;

                        case 5:
                        w = 3f;
                        break;

                        case 6:
                        w = 3.5f;
                        break;

                        case 7:
                        w = 4f;
                        break;

                        default:
                        w = 1f;
                        break;
                }

                k += (0.006f * w) * 80f * Time.deltaTime;
                Transform tf2 = memori2.GetComponent<Transform>();
                Vector3 p2 = tf2.position;

                p2.x = k;

                if ( k > 2.5)
                {
                    k = 0f;
                    SikoControl.taiki = false;
                }

                tf2.position = p2;
            }

        }

    }

}
