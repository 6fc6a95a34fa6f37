// Stand-in for UnityEngine.KeyCode: the keys the game names.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
