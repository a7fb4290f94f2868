/*
 * Swaps the sprites on four child renderers (a background, a reels background and two line
 * indicators) to the sprites set in the inspector, then back again. Awake caches each renderer and
 * the sprite it starts with, so ChangeBackground and RestoreBackground work only after Awake has
 * run. RestoreBackground puts back the sprites captured in Awake, not whatever was shown before
 * the last change.
 */
using UnityEngine;

#pragma warning disable 0414

namespace MelriRia{
	public class LuckyLeprechaunFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger {
		
		public Sprite backgroundImageToPut;
		Sprite defaultBackground;
		SpriteRenderer backgroundRenderer;
		
		public Sprite reelsBackgroundToPut;
		Sprite defaultReelsBackground;
		SpriteRenderer reelsBackgroundRenderer;
		
		public Sprite lineIndicatorToPut;
		Sprite defaultIndicator;
		SpriteRenderer defaultIndicatorRenderer1;
		SpriteRenderer defaultIndicatorRenderer2;
		
		void Awake(){
			
			//Background.
			backgroundRenderer = transform.FindChild(A.j.wg(52113)).GetComponent<SpriteRenderer>();
			defaultBackground = backgroundRenderer.sprite;
			
			//Reels background.
			reelsBackgroundRenderer = transform.FindChild(A.j.wg(52130)).GetComponent<SpriteRenderer>();
			defaultReelsBackground = reelsBackgroundRenderer.sprite;
			
			//Indicators.
			defaultIndicatorRenderer1 = transform.FindChild(A.j.wg(52147)).GetComponent<SpriteRenderer>();
			defaultIndicatorRenderer2 = transform.FindChild(A.j.wg(52182)).GetComponent<SpriteRenderer>();
			// Only the first indicator's starting sprite is kept, so restoring gives both
			// indicators that sprite even if the second one began with a different sprite.
			defaultIndicator = defaultIndicatorRenderer1.sprite;
			
		}
		
		
		//Change the background.
		public void ChangeBackground(){
			
			// If one of the public sprite fields is left unset, its renderer is given null and
			// shows nothing until RestoreBackground runs.
			backgroundRenderer.sprite = backgroundImageToPut;
			reelsBackgroundRenderer.sprite = reelsBackgroundToPut;
			defaultIndicatorRenderer1.sprite = lineIndicatorToPut;
			defaultIndicatorRenderer2.sprite = lineIndicatorToPut;
			
		}
		
		
		//Restore the background.
		public void RestoreBackground(){
			
			backgroundRenderer.sprite = defaultBackground;
			reelsBackgroundRenderer.sprite = defaultReelsBackground;
			defaultIndicatorRenderer1.sprite = defaultIndicator;
			defaultIndicatorRenderer2.sprite = defaultIndicator;
		}
	}

}
