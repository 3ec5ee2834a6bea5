using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //スタートボタンが押されたら
    public void PushStartButton()
    {
        //GameSceneを呼び出す
        SceneManager.LoadScene ("GameScene");
    }
}
