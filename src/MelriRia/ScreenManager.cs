using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;

namespace MelriRia
{
    /// <summary>
    /// Singleton that stacks screens in depth and blocks input while an ad pauses the game.
    /// </summary>
    public class ScreenManager
    {
        private static ScreenManager screenManager;

        private readonly float baseZPos = -10.0f;
        private readonly float incrementingZPos = -10.0f;
        /// <summary>
        /// Farthest-forward z a screen may get; top screens are placed here and overflowing stacks
        /// are clamped to it.
        /// </summary>
        private readonly float backgroundScreenZPos = -190.0f; // For screens that close other screens but shouldn't be behind other screens

        private List<Screen> screens = new List<Screen>();

        private Screen inputBlockingScreen;

        private ScreenManager()
        {
            // Subscribed once for the lifetime of the shared instance.
            Chartboost.onPause += OnChartboostDidPause;
        }

        ~ScreenManager()
        {
            Chartboost.onPause -= OnChartboostDidPause;
        }

        public static ScreenManager sharedManager()
        {
            if (screenManager == null)
            {
                screenManager = new ScreenManager();
            }
            return screenManager;
        }

        /// <summary>
        /// Pushes a Screen designated by MelriRia.Screen.cs
        /// 
        /// Use this sparingly, if you want open and close background any screen, simply instantiate it.
        /// </summary>
        /// <param name="screen"></param>
        public void pushScreen(Screen screen)
        {
            // Set the correct Z pos

            // Screens destroyed without Close (e.g. by a scene change) never told the manager.
            screens.RemoveAll(s => s == null);

            // This for loop will end up with either the lowest found baseZPos 
            float lowestDefinedZpos = baseZPos;
            // Top screens are skipped so they do not push later screens further forward.
            foreach (Screen s in screens)
            {
                if (!s.isTopScreen)
                {
                    lowestDefinedZpos = Mathf.Min(lowestDefinedZpos, s.gameObject.transform.position.z);
                }
            }

            // Each new screen sits 10 units nearer the camera: with no other screens it gets -20,
            // then -30, and so on.
            float newScreenZPos = lowestDefinedZpos + incrementingZPos;

            if (screen.isTopScreen)
            {
                newScreenZPos = backgroundScreenZPos;
            }

            LogManager.sharedManager.Log(string.Format("Pushing screen '{0}'. new z = {1}", screen.name, newScreenZPos));
            // After 18 stacked screens the next would pass -190, so it is clamped and shares depth
            // with top screens.
            if (newScreenZPos < backgroundScreenZPos)
            {
                LogManager.sharedManager.LogError("too many screens");
                newScreenZPos = backgroundScreenZPos;
            }
            screen.transform.position = new Vector3(
                screen.transform.position.x,
                screen.transform.position.y,
                newScreenZPos
             );

            screens.Add(screen);
            // Removal from the list relies on this subscription firing when the screen closes.
            screen.onClose += OnScreenClose;
        }

        public void blockInput()
        {
            // Only one blocking screen exists at a time; repeated pauses do not stack overlays.
            if (inputBlockingScreen == null)
            {
                GameObject inputBlockPrefab = (GameObject)Resources.Load("Global/InputBlockingScreen");
                GameObject inputBlockObject = GameObject.Instantiate(inputBlockPrefab);
                inputBlockingScreen = inputBlockObject.GetComponent<Screen>();
            }
        }
        public void enableInput()
        {
            if (inputBlockingScreen != null)
            {
                // The blocker animates out through its own Screen, which also removes it from the
                // list.
                inputBlockingScreen.Close();
                inputBlockingScreen = null;
            }
        }

        /// <summary>
        /// Called when the screen closes.
        /// </summary>
        private void OnScreenClose(Screen screen)
        {
            screens.Remove(screen);

            // "screen" is removed from the screens stack
        }

        private void OnChartboostDidPause(bool paused)
        {
            LogManager.sharedManager.Log("OnChartboostDidPause! paused=" + paused);
            if (paused)
            {
                blockInput();
            }
            else
            {
                enableInput();
            }
        }
    }
}
