/*
 * Shows a big-win popup that slides its title and amount upward, rolls the shown amount from zero
 * to the won value, and loops a counting sound until the player closes it. Construct must run
 * first, because Start loads the counter sound with the stored resource tag. Show then stores the
 * close callback and starts the animation coroutine. The roll-up writes through displayedWinProp,
 * whose setter reformats the text, and its completion sets canClose. A close tap before that only
 * jumps running tweens to their end; once canClose is set, a tap closes the Screen, which then
 * runs closeScreen and the stored callback.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class BonanzaBigWinScreen : MonoBehaviour, IBigWinScreen
    {
        public tk2dUIItem m_CloseButton;
        public GameObject m_Title;
        public GameObject m_Amount;
        public GameObject fallingCoinsEffect;
        private AudioSource audioPlayer;

        private Screen screen;
        private bool canClose;
        private bool isClosing;
        public float animationSpeed = 1f;

        /// <summary>
        /// Backing value of the rolled-up amount. It is only changed through displayedWinProp, so
        /// the text always matches it.
        /// </summary>
        private float _displayedWinProp;

        /// <summary>
        /// The FloatTweenProperty in startTweeningRoutine targets this property by its name string,
        /// so renaming it breaks the roll-up. The setter writes amountTxt, so nothing may set it
        /// before Start has assigned that field.
        /// </summary>
        public float displayedWinProp
        {
            get { return _displayedWinProp; }
            set
            {
                _displayedWinProp = value;
                amountTxt.text = Tools.getNumericFormatString(_displayedWinProp);
            }
        }

        /// <summary>
        /// Set by Show and called without a null check in closeScreen, so Show has to run before
        /// the screen can close.
        /// </summary>
        private System.Action onScreenClose;
        private GoTween titleTween;
        private GoTween amountTween;
        private GoTween numberRollUpTween;
        private GoTween shrinkTween;
        private GoTween growTween;
        private GoTweenFlow bigWinLoop;
        private GoTweenFlow bigWinLoop2;
        private GoTweenChain bigWinTitleBeat;

        private TMPro.TextMeshPro amountTxt;
        private string _resourceTag;
        private BIG_WIN_TYPE bigWinType;
        private float winAmount;

        /// <summary>
        /// Only stores values. The tag must be set before Start runs, because Start loads the
        /// counter sound with it.
        /// </summary>
        public void Construct(BIG_WIN_TYPE bigWinType, float winAmount, string resourceRequestTag)
        {
            _resourceTag = resourceRequestTag;
            this.bigWinType = bigWinType;
            this.winAmount = winAmount;
        }

        void Start()
        {
            screen = GetComponent<Screen>();

            m_CloseButton.OnClick += onClose;

            amountTxt = m_Amount.GetComponent<TMPro.TextMeshPro>();
            amountTxt.text = "0";

            SoundManager.sharedManager().stopSpinSound();

            // The counter sound loops until onClose stops it. That happens on the first close tap,
            // even when the tap only skips the animation.
            audioPlayer = SoundManager.sharedManager().playEffectFromClip(ResourceManager.sharedManager.LoadSound("Bonanza/Sounds/win_counter", _resourceTag));
            audioPlayer.loop = true;
        }

        IEnumerator startTweeningRoutine()
        {
            yield return new WaitForSeconds(0.2f);

            // Moves the title 600 units up in local space over animationSpeed seconds.
            titleTween = m_Title.transform.localPositionTo(animationSpeed, new Vector3(m_Title.transform.localPosition.x, m_Title.transform.localPosition.y + 600, m_Title.transform.localPosition.z));
            // Builds an endless ping-pong between scale 0.9 and 1 as a beat effect. It starts only
            // when the title tween completes.
            GoTweenCollectionConfig loopConfig = new GoTweenCollectionConfig();
            loopConfig.loopType = GoLoopType.PingPong;
            loopConfig.iterations = -1;
            bigWinTitleBeat = new GoTweenChain(loopConfig);
            bigWinTitleBeat.append(m_Title.transform.scaleTo(animationSpeed, 0.9f));
            bigWinTitleBeat.append(m_Title.transform.scaleTo(animationSpeed, 1f));
            titleTween.setOnCompleteHandler(delegate(AbstractGoTween tween)
            {
                bigWinTitleBeat.play();
            });

            amountTween = m_Amount.transform.localPositionTo(animationSpeed, new Vector3(m_Amount.transform.localPosition.x, m_Amount.transform.localPosition.y + 600, m_Amount.transform.localPosition.z));
            GoTweenConfig bigWinNumberRollUp = new GoTweenConfig();
            bigWinNumberRollUp.setEaseType(GoEaseType.Linear);

            // Drives displayedWinProp linearly to winAmount over twice animationSpeed; with
            // animationSpeed 1, a win of 5000 counts up for 2 seconds.
            FloatTweenProperty numberRollUp = new FloatTweenProperty("displayedWinProp", winAmount);

            bigWinNumberRollUp.addTweenProperty(numberRollUp);

            numberRollUpTween = new GoTween(this, animationSpeed * 2f, bigWinNumberRollUp, delegate(AbstractGoTween t)
            {
                // noop
            });
            // canClose is set only here, so a tap can close the screen only after the roll-up has
            // reached its end.
            numberRollUpTween.setOnCompleteHandler(delegate(AbstractGoTween tween2)
            {
                this.canClose = true;
            });

            Go.addTween(titleTween);
            Go.addTween(amountTween);
            shrinkTween = m_Title.transform.scaleTo(animationSpeed, 1f);
            growTween = m_Amount.transform.scaleTo(animationSpeed, 1f);
            Go.addTween(numberRollUpTween);

        }

        public void Show(System.Action onScreenClose)
        {
            this.onScreenClose = onScreenClose;
            StartCoroutine(startTweeningRoutine());
        }

        void onClose()
        {
            if (isClosing)
            {
                return;
            }

            if (audioPlayer != null)
            {
                audioPlayer.Stop();
            }
            // After the roll-up, the tap closes the screen and restarts the spin sound that Start
            // stopped.
            if (canClose)
            {
                SoundManager.sharedManager().playSpinSound();
                screen.Close(closeScreen);
            }
            else
            {
                // Before the roll-up ends, a tap skips ahead: each tween that is still running
                // jumps to its final state, and the screen stays open.
                if (titleTween != null)
                {
                    if (titleTween.state == GoTweenState.Running)
                    {
                        titleTween.complete();
                    }
                }
                if (amountTween != null)
                {
                    if (amountTween.state == GoTweenState.Running)
                    {
                        amountTween.complete();
                    }
                }
                if (shrinkTween != null)
                {
                    if (shrinkTween.state == GoTweenState.Running)
                    {
                        shrinkTween.complete();
                    }
                }
                if (growTween != null)
                {
                    if (growTween.state == GoTweenState.Running)
                    {
                        growTween.complete();
                    }
                }
                if (numberRollUpTween != null)
                {
                    if (numberRollUpTween.state == GoTweenState.Running)
                    {
                        numberRollUpTween.complete();
                    }
                }


            }


        }

        private void Update()
        {
        }

        void closeScreen()
        {
            if (fallingCoinsEffect != null)
            {
                Destroy(fallingCoinsEffect);
            }
            onScreenClose();
        }
    }
}
