/*
 * Swaps the main background, reel background and both line indicator sprites to inspector-assigned
 * free-spin sprites and back. Awake finds the four child renderers by name and saves their
 * original sprites, so it must run before either method. The saved sprites are not overwritten
 * later, so repeated swaps still restore the originals.
 */
using UnityEngine;

namespace MelriRia
{
    public class LuckyLeprechaunFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
	{
		public Sprite backgroundImageToPut;
		private	Sprite backgroundSpriteSaved;
		private SpriteRenderer backgroundSpriteRenderer;
		
		
		public Sprite reelsBackgroundToPut;
		
		private	Sprite reelsBackgroundSpriteSaved;
		private SpriteRenderer reelBackgroundSpriteRenderer;

		public Sprite lineIndicatorToPut;
		private Sprite lineIndicatorSaved;
		
		private SpriteRenderer lineIndLeftSpriteRenderer;
		private SpriteRenderer lineIndRightSpriteRenderer;
		void Awake()
		{
			Transform mainBackground = transform.FindChild("MainBackground"); 
			backgroundSpriteRenderer = mainBackground.GetComponent<SpriteRenderer>();
			backgroundSpriteSaved = backgroundSpriteRenderer.sprite;
			
			Transform reelBkg = transform.FindChild("ReelsBackground");
			reelBackgroundSpriteRenderer = reelBkg.GetComponent<SpriteRenderer>();
			reelsBackgroundSpriteSaved = reelBackgroundSpriteRenderer.sprite;


			Transform lineImgLeft = transform.FindChild("LineIndicatorLeft");
			lineIndLeftSpriteRenderer = lineImgLeft.GetComponent<SpriteRenderer>();

			Transform lineImgRight = transform.FindChild("LineIndicatorRight");
			lineIndRightSpriteRenderer = lineImgRight.GetComponent<SpriteRenderer>();
			
			// Only the left indicator's original is saved, and RestoreBackground puts it on both
			// sides.
			lineIndicatorSaved = lineIndLeftSpriteRenderer.sprite;
		}
		/// <summary>
		/// An unassigned public sprite leaves that renderer with no sprite.
		/// </summary>
		public void ChangeBackground()
		{
			backgroundSpriteRenderer.sprite = backgroundImageToPut;
			reelBackgroundSpriteRenderer.sprite = reelsBackgroundToPut;
			lineIndLeftSpriteRenderer.sprite = lineIndicatorToPut;
			lineIndRightSpriteRenderer.sprite = lineIndicatorToPut;
		}
		
		public void RestoreBackground()
		{
			backgroundSpriteRenderer.sprite = backgroundSpriteSaved;
			reelBackgroundSpriteRenderer.sprite = reelsBackgroundSpriteSaved;
			lineIndLeftSpriteRenderer.sprite = lineIndicatorSaved;
			lineIndRightSpriteRenderer.sprite = lineIndicatorSaved;
		}
	}
}
