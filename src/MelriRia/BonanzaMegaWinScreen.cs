/*
 * Shows the mega-win screen. Construct must run before Start, because Start loads the looping fire
 * sound with the resource tag that Construct stores. Show saves the close callback and starts the
 * sequence: the title scales up, then the amount scales up while its number rolls up to the win
 * amount. Until the roll-up completes, the close button only skips animations; after that it
 * closes the screen and calls the saved callback.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia
{

	[RequireComponent(typeof(Screen))]
	public class BonanzaMegaWinScreen : MonoBehaviour, IBigWinScreen
	{
		public tk2dUIItem m_CloseButton;
		public GameObject m_Title;
		public GameObject m_Amount;
		public GameObject fireEffect;
		
		private AudioSource fireSoundSource;
		private Screen screen;
		private bool canClose;
		private float displayedWinAmount;

		private System.Action onScreenCloseAction;

		private GoTween scaleTween;
		private GoTween numberRollUpTween;
		private GoTween amountTween;
		
		private TMPro.TextMeshPro winText;
		
		public float animationSpeed = 2f;
		
		private string resourceRequestTag;
		private BIG_WIN_TYPE bigWinType;
		private float winAmount;
		
		public float displayedWinProp {
			get {return displayedWinAmount;}
			set {
				displayedWinAmount = value;

				// Every tween step on this property rewrites the text, so the text must already be
				// set up by Start.
				winText.text = Tools.getNumericFormatString(displayedWinAmount);
			}
		}
		
		public void Construct(BIG_WIN_TYPE bigWinType, float winAmount, string resourceRequestTag)
		{
			this.resourceRequestTag = resourceRequestTag;
			this.bigWinType = bigWinType;
			this.winAmount = winAmount;
		}
		
		void Start ()
		{
			screen = GetComponent<Screen> ();
			m_CloseButton.OnClick += onClose;
			winText = m_Amount.GetComponent<TMPro.TextMeshPro>();
			winText.text = "0";
			SoundManager.sharedManager().stopSpinSound();
			fireSoundSource = SoundManager.sharedManager().playEffectFromClip(ResourceManager.sharedManager.LoadSound("FireSoundClip", resourceRequestTag));
			fireSoundSource.loop = true;
		}
		
		private IEnumerator startTweeningRoutine()
		{
			yield return new WaitForSeconds(0);
			scaleTween = m_Title.transform.scaleTo(animationSpeed, 1.0f);

			var goTweenConfig = new GoTweenConfig();
			goTweenConfig.setEaseType(GoEaseType.Linear);
			// The tween drives the property named "displayedWinProp" by that name, so renaming the
			// property breaks the roll-up.
			var floatTweenProperty = new FloatTweenProperty("displayedWinProp", winAmount);
			goTweenConfig.addTweenProperty(floatTweenProperty);
			// The roll-up takes three times the scale duration: with animationSpeed 2, the title
			// scales for 2 s, then the amount scales for 2 s while the number rolls for 6 s.
			numberRollUpTween = new GoTween (this, animationSpeed * 3, goTweenConfig, tween => {
			});
			numberRollUpTween.setOnCompleteHandler(tween2 => {
				// canClose becomes true only here, so the screen cannot close before the roll-up
				// completes.
				canClose = true;
			});

			// The amount scale and the roll-up start only after the title finishes scaling.
			scaleTween.setOnCompleteHandler(tween => {
				amountTween = m_Amount.transform.scaleTo(animationSpeed, 1.0f);
				Go.addTween(numberRollUpTween);
			});
			
		}
		
		public void Show (System.Action onScreenClose)
		{
			onScreenCloseAction = onScreenClose;
			StartCoroutine (startTweeningRoutine ());
		}

		private void onClose ()
		{
			// Every press stops the fire sound, even when it only skips animations.
			if(fireSoundSource != null){
				fireSoundSource.Stop();
			}
			if (canClose) {
				SoundManager.sharedManager().playSpinSound();
				screen.Close (onScreenCloseCallback);
			} else {
				// An early press jumps the running tweens to their end instead of closing the
				// screen.
				if(scaleTween != null && scaleTween.state == GoTweenState.Running){
					scaleTween.complete();
				}
				if(amountTween != null){
					if(amountTween.state == GoTweenState.Running){
						amountTween.complete();
					}
				}
				if(numberRollUpTween != null){
					if(numberRollUpTween.state == GoTweenState.Running){
						numberRollUpTween.complete();
					}
				}
			}
		}

		void Update()
		{
		}

		private void onScreenCloseCallback ()
		{
			if(fireEffect != null){
				Destroy(fireEffect);
			}
			
			// The close action stored by Show is called after the fire effect is removed, so Show
			// must have run before the screen closes.
			onScreenCloseAction ();
		}
	}
}
