/*
 * Shows the level-up screen. Construct fills in the new level, the bonus, and the maximum bet when
 * this level unlocks a bet. Start hooks both buttons to one close handler, which closes the screen
 * and then calls the callback saved by Construct, so Construct must run before either button is
 * pressed.
 */
using UnityEngine;

namespace MelriRia 
{
	public class BonanzaLevelUpScreen : AbstarctLevelUpScreen
	{
		public tk2dUIItem okButton;
		public tk2dUIItem closeButton;
		public AudioClip m_soundEffect;
		public GameObject levelTextGameObject;
		public GameObject bonusTextGameObject;
		public GameObject betUnlockedTextGameObject;
		
		private ITextComponent levelTextComponent;
		private ITextComponent bonusTextComponent;
		private ITextComponent betUnlockedTextComponent;
		
		private int mDisplayedLevel;
		
		public int displayedLevelProp
		{
			get{ return mDisplayedLevel; }
			set{ mDisplayedLevel = value; }
		}
		
		private long mDisplayedBonusAmount;
		
		public long displayedBonusAmountProp
		{
			get
			{ 
				return mDisplayedBonusAmount; 
			}
			set{ 
				// The setter writes the formatted amount straight to the bonus text, so it needs
				// the text component that Construct looks up.
				bonusTextComponent.text = Tools.getNumericFormatString(value);
				mDisplayedBonusAmount = value;
			}
		}	
		
		void Start()
		{
			screen = GetComponent<Screen>();
			okButton.OnClick += onClose;
			closeButton.OnClick += onClose;
			SoundManager.sharedManager().playEffect(m_soundEffect);
		}
		
		
		private void onClose()
		{
			screen.Close(()=> {onCloseCallback();} );
		}
		
		public override void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback)
		{
			if(levelTextGameObject != null){
				levelTextComponent = (ITextComponent)levelTextGameObject.GetComponentInChildren(typeof(ITextComponent));
			}
			
			if(bonusTextGameObject != null){
				bonusTextComponent = (ITextComponent)bonusTextGameObject.GetComponentInChildren(typeof(ITextComponent));
			}
			
			if(betUnlockedTextGameObject != null)
			{
				// The object is switched on only to find its text component, then switched off
				// again; the bet-unlock check below decides whether it is shown.
				betUnlockedTextGameObject.SetActive(true);
				betUnlockedTextComponent = (ITextComponent)betUnlockedTextGameObject.GetComponentInChildren(typeof(ITextComponent));
				betUnlockedTextGameObject.SetActive(false);
			}

			this.newLevel = newLevel;
			this.bonusAmount = bonusAmount;
			this.onCloseCallback = onCloseCallback;

			mDisplayedBonusAmount = 0;
			// For example, a newLevel of 5 sets the displayed level to 4.
			mDisplayedLevel = newLevel - 1; // Last level
			
			// Try not to fail because of a missing text component
			if(levelTextComponent != null)
			{
				levelTextComponent.text = newLevel.ToString();
			}
			if(bonusTextComponent != null)
			{
				bonusTextComponent.text = Tools.getNumericFormatString(bonusAmount);
			}
			// The bet line is shown only for levels that unlock a bet, with the maximum bet for
			// that level; on every other level it stays hidden.
			if (LevelComponent.hasBetUnlock(newLevel))
			{
				if(betUnlockedTextGameObject != null)
				{
					betUnlockedTextGameObject.SetActive(true);
					betUnlockedTextComponent.text = Tools.getNumericFormatString(LevelComponent.getMaxBetForLevel(newLevel));
				}
			}else if(betUnlockedTextGameObject != null){
				
				betUnlockedTextGameObject.SetActive(false);
			}
			
		}
		
	}
}
