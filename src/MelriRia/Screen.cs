using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The collider lets the screen catch touches so input does not fall through to whatever lies
    /// behind it.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public class Screen : MonoBehaviour
    {
        public delegate void CloseDelegate(Screen screen);
        public event CloseDelegate onClose;

        public delegate void FinishSlideIn();
        public event FinishSlideIn onFinishSlideIn;

        public delegate void FinishSlideOut();
        public event FinishSlideOut onFinishSlideOut;

        // Let this screen know it is the top screen so the screen manager doesn't push
        // the screen in front of another existing screen
        public bool isTopScreen;

        // Visual movement stuff
        public bool slidesIn;
        /// <summary>
        /// World-space offset the screen travels when it slides in; Start first moves it back by
        /// this amount so the tween ends where the screen was placed.
        /// </summary>
        public Vector3 slideInMovement;

        public bool slidesOut;
        public Vector3 slideOutMovement;
        /// <summary>
        /// Ease used for the slide-out tween; the slide-in ease is always ExpoOut.
        /// </summary>
        public GoEaseType slideOutEase;

        public bool scalesIn;

        public SpriteRenderer fadeLayer;
        /// <summary>
        /// Target alpha of the fade layer when the screen opens; closing fades it to 0.
        /// </summary>
        public float fadeAmount = 0.5f;
        public float fadeDuration = 0.5f;


        // The object to be animated on screen close
        //
        // If null, the game object that this script is assigned to will be animated
        public GameObject objectToAnimate;
        
        /// <summary>
        /// Events are cleared so subscribers held by a destroyed screen are released.
        /// </summary>
        private void OnDestroy()
        {
            // clear delegates
            onClose = null;
            onFinishSlideIn = null;
            onFinishSlideOut = null;
            fadeLayer = null;
            objectToAnimate = null;
        }

        private bool _isClosing;
        public bool isClosing
        {
            get
            {
                return _isClosing;
            }
            private set
            {
                _isClosing = value;
            }
        }

        // Shows the screen with default animation
        public void Start()
        {
            // Start runs once, so a screen begins open and may later be closed exactly once.
            isClosing = false;

            // object to animate defaults to this game object
            if (objectToAnimate == null)
            {
                objectToAnimate = gameObject;
            }

            if (fadeLayer != null)
            {
                // Alpha is reset to 0 first so the fade always rises from transparent to
                // fadeAmount, whatever alpha the prefab had.
                fadeLayer.color = new Color(fadeLayer.color.r, fadeLayer.color.g, fadeLayer.color.b, 0);
                Fade(fadeLayer, fadeDuration, fadeAmount, delegate
                    {
                        // noop
                    });
            }

            // Slide in screen
            if (slidesIn)
            {
                // offset the position by movement
                objectToAnimate.transform.position += -slideInMovement;

                GoTweenConfig tweenConfig = new GoTweenConfig();
                PositionTweenProperty movementTween = new PositionTweenProperty(slideInMovement, true, true);
                tweenConfig.addTweenProperty(movementTween);
                tweenConfig.setEaseType(GoEaseType.ExpoOut);
                // Relative move over 0.5 s, e.g. a movement of (0, 10, 0) starts the screen 10
                // units below and brings it back up.
                GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, tweenConfig, delegate(AbstractGoTween obj)
                {
                    if (onFinishSlideIn != null)
                    {
                        onFinishSlideIn();
                    }
                });
                Go.addTween(tween);
            }

            // Scale in screen
            if (scalesIn)
            {
                GoTweenConfig tweenConfig = new GoTweenConfig();
                ScaleTweenProperty scaleTween = new ScaleTweenProperty(objectToAnimate.transform.localScale, false);
                // The tween runs towards the scale the animated object had on entry; the scale is
                // shrunk to 0.2 only after the tween is built so that target is read first.
                tweenConfig.addTweenProperty(scaleTween);

                tweenConfig.setEaseType(GoEaseType.ExpoIn);
                GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, tweenConfig, delegate(AbstractGoTween obj)
                {
                    // noop
                });
                Go.addTween(tween);
                // Z scale of 0 during the tween; the tween restores the original scale.
                objectToAnimate.transform.localScale = new Vector3(0.2f, 0.2f, 0);
            }
            // Pushing last lets the manager set the final z after the slide offset has been
            // applied.
            ScreenManager.sharedManager().pushScreen(this);
        }

        public void Close(System.Action onAnimationComplete)
        {
            // Repeated Close calls are ignored, so the callback, onClose and Destroy each happen
            // only once.
            if (isClosing)
            {
                return;
            }

            isClosing = true;
            // hard coded anim
            if (slidesOut)
            {
                if (fadeLayer != null)
                {
                    Fade(fadeLayer, fadeDuration, 0, delegate
                        {
                            // noop
                        });
                }

                GoTweenConfig tweenConfig = new GoTweenConfig();
                PositionTweenProperty movementTween = new PositionTweenProperty(slideOutMovement, true, true);
                tweenConfig.addTweenProperty(movementTween);

                tweenConfig.setEaseType(slideOutEase);
                GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, tweenConfig, delegate(AbstractGoTween obj)
                {
                    // Callback runs before onClose and Destroy, so it still sees the screen object
                    // alive.
                    onAnimationComplete();
                    if (onClose != null)
                    {
                        onClose(this);
                    }

                    // Destroy is deferred to frame end, so onFinishSlideOut still runs on this
                    // instance.
                    Destroy(gameObject);

                    if (onFinishSlideOut != null)
                    {
                        onFinishSlideOut();
                    }
                });
                Go.addTween(tween);
            }
            else
            {
                onAnimationComplete();
                // Without slide-out, onClose is invoked with no null check, so the screen must
                // have been pushed (which subscribes the manager) before this path closes it.
                onClose(this);
                Destroy(gameObject);
            }
        }

        private void Fade(SpriteRenderer target, float duration, float newAlpha,
            System.Action onCompletion)
        {
            GoTweenConfig config = new GoTweenConfig();
            config.setEaseType(GoEaseType.SineIn);
            // Only alpha changes; the colour channels are kept from the current colour.
            ColorTweenProperty prop = new ColorTweenProperty("color", new Color(target.color.r, target.color.g, target.color.b, newAlpha), false);
            config.addTweenProperty(prop);

            // simple usage create the GoTween
            GoTween tween = new GoTween(target, duration, config, delegate(AbstractGoTween obj)
                {
                    onCompletion();
                });
            Go.addTween(tween);
        }

        // Default close will animate out and destroy the object
        public void Close()
        {
            Close(delegate()
                {
                    // noop

                });
        }
    }
}
