// Stand-in for UnityEngine.Event and EventType: the GUI event being handled, which the host sets
// in Event.current before it calls OnGUI.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7,
        Layout = 8
    }

    public class Event
    {
        public static Event current;

        public EventType type;
        public KeyCode keyCode;

        public bool isKey
        {
            get { return type == EventType.KeyDown || type == EventType.KeyUp; }
        }

        public bool isMouse
        {
            get { return type == EventType.MouseDown || type == EventType.MouseUp; }
        }
    }
}
