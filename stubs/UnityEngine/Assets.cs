// Stand-in for UnityEngine's art assets: AudioClip and Sprite are blank placeholders with a name
// (a clip also has its length in seconds), as the art is not shipped.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AudioClip : Object
    {
        public float length;
    }

    [Serializable]
    public class Sprite : Object
    {
    }
}
