// Stand-in for UnityEngine.Time: the frame times that the host gives with Tick, scaled by
// timeScale for game time.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        public static float deltaTime
        {
            get { return unscaledDeltaTime * timeScale; }
        }

        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        /// <summary>
        /// The host's frame step: dt seconds of real time have passed.
        /// </summary>
        public static void Tick(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            time += dt * timeScale;
        }
    }
}
