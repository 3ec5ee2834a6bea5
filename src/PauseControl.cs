/*
 * Toggles the pause when this object is clicked: pausing sets timeScale to 0 and shows "PAUSE" and
 * is refused after game over, while resuming is always allowed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseControl : MonoBehaviour
{
    /// <summary>
    /// Polled every frame by the moving objects, which skip their update while it is true.
    /// </summary>
    public bool pause;
    public Text Pausetext;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        if (!pause && !GameManager.gameover)
        {
            pause = true;
            Pausetext.text = "PAUSE";
            Time.timeScale = 0.0f;
        }
        else if (pause)
        {
            pause = false;
            Pausetext.text = "";
            Time.timeScale = 1.0f;
        }
    }
}
