// Stand-in for the Unity engine: a UI text; nothing is drawn, the start prints what it holds.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public int fontSize = 14;
    }
}
