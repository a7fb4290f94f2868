// Stand-in for the Chartboost ad service: no ads are shown; the host raises the pause an ad would.
using System;

namespace ChartboostSDK
{
    public class Chartboost
    {
        public static event Action<bool> onPause;

        // The host's call: true as an ad is shown and pauses the game, false as it closes.
        public static void SimulatePause(bool paused)
        {
            if (onPause != null) onPause(paused);
        }
    }
}
