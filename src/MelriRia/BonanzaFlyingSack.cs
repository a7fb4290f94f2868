/*
 * Runs a bonus screen where a sack flies along a spline path and the player must tap it before it
 * finishes. The shared pressed flag decides the outcome. A tap stops the sack, shows a rising
 * "WIN" label and fires a stream of coins at the target position, then closes and reports the
 * preset amount with true. If the path ends untapped, the screen closes and reports 0 with false.
 * The coin amount, the coin target and the close action must all be set before the tap, because
 * the end sequence reads them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


namespace MelriRia
{

	[RequireComponent(typeof(Screen))]
	public class BonanzaFlyingSack : MonoBehaviour, IFlyingSackScreen
	{
		
		public GameObject m_SackObject;
		public GameObject scoreTextObj;
		public GameObject coinPrefab;
		public AudioClip pressedSound;
		public GameObject particlesObj;
		public GoDummyPath sackPath;
		public GameObject m_instructionsScreen;

		public float sackSpeed = 1000;

		private Vector3 targetMidPosition;
		private ITextComponent scoreText;
		private Vector3 targetPosition;
		private long coinAmount;
		private Screen screenComponent;
		private Animator sackAnimator;
		private Action<long, bool> onClosedAction;
		private IParticleSystem splashParticles;
		private bool pressed;
		private GoSpline pathSpline;
		private tk2dUIItem m_SackButton;
		private GoTween sackTween;
		
		private void Awake ()
		{
			SoundManager.sharedManager ().stopSpinSound ();
			
			screenComponent = GetComponent<Screen> ();
			scoreTextObj.SetActive (false);
			
			pressed = false;
			
			coinAmount = 0;
			// The instructions stay visible only on the first run; that run stores the marker, so
			// every later run hides them.
			if (PlayerPreferencesWriter.HasKey ("BonanzaSackInstruction")) {
				if (PlayerPreferencesWriter.GetString ("BonanzaSackInstruction") == "NotFirstTime") {
					m_instructionsScreen.SetActive (false);
				}
			} else {
				PlayerPreferencesWriter.SetString ("BonanzaSackInstruction", "NotFirstTime");
				PlayerPreferencesWriter.Save ();
			}

			sackAnimator = m_SackObject.GetComponentInChildren<Animator> ();
			scoreText = (ITextComponent)scoreTextObj.GetComponent (typeof(ITextComponent));
			splashParticles = (IParticleSystem)particlesObj.GetComponent (typeof(IParticleSystem));
			
			m_SackButton = m_SackObject.GetComponentInChildren<tk2dUIItem> ();
			// Tapping is the only way to reach the winning path.
			m_SackButton.OnDown += startEndSequence;
		}

		private void startEndSequence() {
			// pressed makes extra taps do nothing, and it tells the movement routine and the
			// path-completion handler that the player has already won.
			if (!pressed) {
				m_instructionsScreen.SetActive (false);
				pressed = true;
				if (sackTween != null) {
					// This removes the path from the tween, so the sack stops where it was tapped;
					// the tween's completion handler then sees pressed and does not close the
					// screen.
					sackTween.clearTweenProperties ();
				}
				splashParticles.Stop ();
				Vector3 position = m_SackObject.gameObject.transform.position;
				StartCoroutine ("endSequence", position);
			}
		}

		private IEnumerator endSequence (Vector3 position)
		{

			SoundManager.sharedManager().playEffect(pressedSound);
			showWin(coinAmount);
			float timeToMove = shootCoinsAtBalance();
			// The screen stays open until the last coin lands, then it closes and reports the win.
			yield return new WaitForSeconds(timeToMove);
			onClose();
		}

		// Make the coins fly from the center of the sack to the balance
		private float shootCoinsAtBalance()
		{
			const int numberOfCoins = 20;
			const float durationPerCoin = 0.25f;
			const float delayPerCoin = 0.1f;

			StartCoroutine(shootingRoutine(sackAnimator.transform.position, targetMidPosition,
				targetPosition, durationPerCoin, delayPerCoin,
				numberOfCoins, coinPrefab));
			
			// Coins are launched delayPerCoin apart and each flies for durationPerCoin, so the
			// last one lands at (20 - 1) * 0.1 + 0.25 = 2.15 s.
			float timeToMove = (numberOfCoins - 1) * delayPerCoin + durationPerCoin;
			
			return timeToMove;
		}
		
		public void informAboutCoinTargetPosition(Vector3 targetPosition)
		{
			// The z of the sack is kept so the coins stay on the sack's plane.
			this.targetPosition = new Vector3(targetPosition.x, targetPosition.y, m_SackObject.gameObject.transform.position.z);
			// The offset point is the middle control point of the coin spline, which bends the
			// flight instead of running in a straight line.
			this.targetMidPosition = this.targetPosition + new Vector3(-50, 10, 0);
		}

		public void StartMoving()
		{
			StartCoroutine(startMovingRoutine());
		}

		private IEnumerator startMovingRoutine()
		{
			yield return new WaitForSeconds(0.2f);
			// A sack tapped before it sets off stays where it is.
			if (pressed)
			{
				yield break;
			}
			var path = sackPath.nodes;

			for (var i = 0; i < path.Count; i++)
			{
				// Every path node is moved onto the sack's z, so the path only moves the sack in x
				// and y.
				path[i] = new Vector3(path[i].x, path[i].y, m_SackObject.transform.position.z);
			}

			pathSpline = new GoSpline(path);
			pathSpline.buildPath();

			// The duration keeps the speed constant: a path 2000 units long at sackSpeed 1000
			// takes 2 s.
			float flyDuration = pathSpline.pathLength / sackSpeed;

			sackTween = m_SackObject.transform.FollowPath(flyDuration, pathSpline);
			sackTween.setOnCompleteHandler(tween => {
				if (!pressed)
				{
					screenComponent.Close(() =>
					{
						if (onClosedAction != null)
						{
							// An untapped sack ends with no coins and false.
							onClosedAction(0, false);
						}
					});
				}
			});
			Go.addTween(sackTween);
		}
		
		public void setOnClosedAction (Action<long, bool> action)
		{
			onClosedAction = action;
		}

		public void setInitialCoinAmount (long coinAmount, int totalBet)
		{
			this.coinAmount = coinAmount;
		}

		public void onClose ()
		{
			screenComponent.Close ();
			if (onClosedAction != null) {
				onClosedAction (coinAmount, true);
			}
		}
		
		private void showWin (long amount)
		{
			scoreTextObj.SetActive (true);
			scoreText.text = "WIN " + amount;
			// The label starts at the sack, 3 units lower in z.
			scoreTextObj.transform.position = m_SackObject.transform.position + new Vector3 (0, 0, -3);
			
			GoTweenConfig goTweenConfig = new GoTweenConfig ();
			goTweenConfig.setEaseType (GoEaseType.ExpoInOut);
			PositionTweenProperty newPosition = new PositionTweenProperty (new Vector3 (0.0f, 100f, 0.0f), true, true);
			goTweenConfig.addTweenProperty (newPosition);
			goTweenConfig.setEaseType (GoEaseType.QuadOut);

			const float timeToMove = 3;

			// Over 3 s the label drifts 100 units up from its start and, if it is TextMeshPro,
			// fades out; at the end it is hidden.
			GoTween autoHideTween = new GoTween (scoreText.transform, timeToMove, goTweenConfig, tween => {
				scoreTextObj.SetActive (false);
			});

			TMPro.TextMeshPro tmptext = scoreTextObj.GetComponent<TMPro.TextMeshPro> ();
			if (tmptext != null) {
				Go.addTween (tmptext.Fade (timeToMove, 0));
			}
			
			Go.addTween (autoHideTween);
		}
		
		private IEnumerator shootingRoutine(Vector3 from, Vector3 mid, Vector3 to,
		                                    float durationPerCoin, float delayPerCoin,
		                                    int numberOfCoins, GameObject coinPrefab)
		{
			// All coins share one spline, from the start through the offset midpoint to the
			// target.
			List<Vector3> pathPoints = new List<Vector3> {from, mid, to};
			GoSpline spline = new GoSpline(pathPoints);
			spline.buildPath();

			for (int i = 0; i < numberOfCoins; i++)
			{
				GameObject coin = Instantiate(coinPrefab);
				coin.transform.position = from + new Vector3(0, 0, -0.001f);
				
				GoTween coinTween = coin.transform.FollowPath(durationPerCoin, spline);
				coinTween.setOnCompleteHandler(a =>
				{
					SoundManager.sharedManager().playEffect("CoinFalls");
					Transform transform = (Transform)((GoTween)a).target;
					GameObject destroyingObject = transform.gameObject;
					destroyingObject.SetActive(false);
					// Each landing coin plays a sound and is hidden at once, then destroyed 0.1 s
					// later.
					Destroy(destroyingObject, 0.1f);
				});
				coinTween.easeType = GoEaseType.ExpoOut;
				Go.addTween(coinTween);
				// Spacing the coins by delayPerCoin produces the stream that the timing in
				// shootCoinsAtBalance assumes.
				yield return new WaitForSeconds(delayPerCoin);
			}
		}
	}
}
