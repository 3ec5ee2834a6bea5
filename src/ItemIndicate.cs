using UnityEngine;
using UnityEngine.UI;

public class ItemIndicate : MonoBehaviour
{
    public UnityEngine.UI.Text Itemtext;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Shown in the order seizai, kando, hashasu, tamakazu.
        Itemtext.text = "S:" + GameManager.seizai + "  K:" + GameManager.kando + "  H:" + GameManager.hashasu + "  D:" + GameManager.tamakazu;
    }
}
