// Stand-in for UnityEngine.UI.Image: a UI graphic that keeps its colour and sprite. Nothing is
// drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }
}
