// Stand-in for UnityEngine.UI.Text: a UI label that keeps its text and colour. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}
