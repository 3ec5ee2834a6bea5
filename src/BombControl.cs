/*
 * Animates an explosion sprite while the game is unpaused, stepping through the bomb sprites at
 * about 12 frames per second; after the last frame it shows the first sprite again and Hakai
 * removes the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BombControl : MonoBehaviour
{
    public bool bom =true;
    private Vector3 StartPos;
    private Vector3 CurrentPos;

      public bool bakuha;
      public GameObject pause0;
      public Sprite[] bomb;
      private int animIndex;
      /// <summary>
      /// Fractional frame clock: k grows by 12 per second, so 0.5 s in it is 6 and sprite 6 shows.
      /// </summary>
      float k;
    void Start()
    {
    }

    void Update()
    {
      pause0 = GameObject.Find("pause0");
              if (!pause0.GetComponent<PauseControl>().pause)
              {
                bom = true;
              if (bom == true)
              {
                              k = k + 12.0f * Time.deltaTime;
                              animIndex = (int)k;
      // With 8 sprites this is reached once k passes 8, about 0.67 s in.
      if (animIndex >= bomb.Length) {

              animIndex = 0;
              GetComponent<SpriteRenderer>().sprite = bomb[animIndex];
              StartCoroutine(Hakai());
              return;
            }

                              GetComponent<SpriteRenderer>().sprite = bomb[animIndex];

                                }

      }
    }


    /// <summary>
    /// Removes the explosion 0.1 seconds after its last frame; Bakuhatsu in each boss waits for
    /// this to clear the stage.
    /// </summary>
    public IEnumerator Hakai(){
      yield return new WaitForSeconds (0.1f);
      Destroy (gameObject);
    }
}
