/*
 * Pulses a button's scale in a repeating grow-and-shrink cycle, fades an optional highlight along
 * with it, and at start registers the button's screen area as a touch cancel zone.
 * WaitToAnimateOut grows the button to 1.2 times its scale and schedules WaitToAnimateIn after
 * animationOutDuration, which shrinks it back and schedules the next grow phase. StartAnimation
 * starts this chain once, isPlay gates each phase, and StopAnimation ends it. Buy buttons start
 * and stop themselves each frame from their UIActionBtn control state.
 */
using System.Collections;
using UnityEngine;

public class AnimateButton : MonoBehaviour
{
	private Transform             myTransform;

	//Animation variables
	public  GameObject            button;
	private AnimateScale          animateScale;
	private Vector3               originalScale;

	public  bool                  isBuyButton;
	private Vector3               downScale;
	private float                 downScaleFactor = 0.7f;
	
	private UIActionBtn           uiActionBtn;

	private bool isPlay;

	public Transform      highlightTransform;
	public float          animationOutDuration = 1f;
	public float          animationInDuration  = 0.8f;
	private float         animationHighlightTimer = 0;

	private bool        animationFlag = true;

	private void Awake()
	{
		myTransform = transform;
		if (button == null) button = transform.gameObject;
		
		// Outside boot_camp the highlight is destroyed, and the null checks on highlightTransform
		// then skip all fade work.
		if(Application.loadedLevelName!="boot_camp")
		{
			if (highlightTransform != null) Destroy(highlightTransform.gameObject);
		}
	}

	/// <summary>
	/// Returns a rect at the screen origin sized to the button's corners projected to screen
	/// pixels, so only the size comes from the button.
	/// </summary>
	private Rect CalculateDeadZone()
	{
		Vector3 topLeft = GetComponent<UIActionBtn>().TopLeft;
		Vector3 topLeftScreenPos = GetComponent<UIActionBtn>().renderCamera.WorldToScreenPoint(transform.TransformPoint(topLeft));
		Vector2 topLeftFinal = new Vector2(topLeftScreenPos.x, topLeftScreenPos.y);

		Vector3 bottomRight = GetComponent<UIActionBtn>().BottomRight;
		Vector3 bottomRightScreenPos = GetComponent<UIActionBtn>().renderCamera.WorldToScreenPoint(transform.TransformPoint(bottomRight));
		Vector2 bottomRightFinal = new Vector2(bottomRightScreenPos.x, bottomRightScreenPos.y);

		Rect cancelActionZone = new Rect(0, 0, Mathf.Abs(bottomRightFinal.x - topLeftFinal.x),Mathf.Abs(bottomRightFinal.y - topLeftFinal.y));
		
		return cancelActionZone;
	}
	
	private Rect CalculateHqDeadZone()
	{
		Rect hqZone = CalculateDeadZone();
		// Moves the zone to the right edge: a zone 120 pixels wide on a 1280 screen gets x 1160.
		hqZone.x = Screen.width - hqZone.width;
		return hqZone;
	}
	
	private void Start()
	{
		originalScale = transform.localScale;
		// Only buy buttons use downScale, and with the 0.7 factor their grow phase targets 0.84 of
		// the original scale.
		if(isBuyButton) downScale = originalScale * downScaleFactor;

		if (isBuyButton) uiActionBtn = transform.GetComponent<UIActionBtn>();

		if (button != null)
		{
			// Map and HQ zones register only outside zombie missions, and in zombie missions the
			// zombie pause button takes the HQ cancel zone.
			if (button.name.Contains("MapButton"))
			{
				if(!MenuProperties.nextMissionIsZombie)
				GameSettings.SetMapButtonCancelZone(CalculateDeadZone());
			}
			else if (button.name.Contains("HqButton"))
			{
				if(!MenuProperties.nextMissionIsZombie)
				GameSettings.SetHQButtonCancelZone(CalculateHqDeadZone());
			}
			else if (button.name.Contains("ZombiePauseButton"))
			{
				if(MenuProperties.nextMissionIsZombie)
				GameSettings.SetHQButtonCancelZone(CalculateHqDeadZone());
			}
		}

	}

	private void Update()
	{
		if (isBuyButton)
		{
			if (uiActionBtn.controlState == UIButton.CONTROL_STATE.ACTIVE)
			{
				StartAnimation();
			}
			else if (uiActionBtn.controlState == UIButton.CONTROL_STATE.DISABLED)
			{
				StopAnimation();
			}
		}

		if (highlightTransform != null && isPlay)
		{
			if (transform.name.Contains("Grenade"))
			{
				if (!PlayerInventory.DoesPlayerHaveItem(ItemBase.ItemName.Grenade))
				{
					highlightTransform.renderer.enabled = false;
				}else{
					highlightTransform.renderer.enabled = true;
				}
			}
			
			if (animationFlag) {
				Color highlightColor = highlightTransform.renderer.material.color;
				animationHighlightTimer += Time.deltaTime;
				if (animationHighlightTimer < animationOutDuration) {
					// Alpha reaches 1 at 40% of the phase. With the default 1 second phase it is
					// 0.5 at 0.2 seconds, and past the phase length it stops changing.
					highlightColor.a = animationHighlightTimer / (animationOutDuration * 0.4f);
				}
				
				highlightTransform.renderer.material.SetColor("_Color", highlightColor);
			}else{
				Color highlightColor = highlightTransform.renderer.material.color;
				animationHighlightTimer += Time.deltaTime;
				if (animationHighlightTimer < animationInDuration) {
					// Uses the same slope downward, so with a 0.8 second phase alpha is 0.5 at
					// 0.16 seconds.
					highlightColor.a = 1f - animationHighlightTimer / (animationInDuration * 0.4f);
				}
				
				highlightTransform.renderer.material.SetColor("_Color", highlightColor);
			}
		}
	}



	public void StartAnimation()
	{
		if (isPlay == false)
		{
			isPlay = true;
			animationFlag = true;
			animationHighlightTimer = 0;
			StartCoroutine(WaitToAnimateOut(0f));
		}
	}
	
	IEnumerator WaitToAnimateOut(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if(isPlay)
		{
			animationFlag = true;
			animationHighlightTimer = 0;
			animateScale = AnimateScale.Do(button, 
													EZAnimation.ANIM_MODE.To,
												 	isBuyButton?(downScale*1.2f):(originalScale*1.2f),
                                             		new EZAnimation.Interpolator(EZAnimation.elasticOut),
                                             		animationOutDuration,
                                             		0,
                                             		null,
                                             		null
                                             		);
		}
		// The next phase is scheduled even when isPlay is false, so only StopAllCoroutines in
		// StopAnimation ends the chain.
		StartCoroutine(WaitToAnimateIn(animationOutDuration));
	}
	
	IEnumerator WaitToAnimateIn(float seconds){
		yield return new WaitForSeconds(seconds);
		if(isPlay)
		{
		animationFlag = false;
		animationHighlightTimer = 0;
		animateScale = AnimateScale.Do(button, 
												EZAnimation.ANIM_MODE.To,
                                           		originalScale,
                                           		new EZAnimation.Interpolator(EZAnimation.elasticOut),
                                           		animationInDuration,
                                           		0,
                                           		null,
                                           		null
                                           		);
		}
		StartCoroutine(WaitToAnimateOut(animationInDuration));
	}

	public void StopAnimation()
	{
		if (isPlay)
		{
			isPlay = false;
			StopAllCoroutines();
			
			if( highlightTransform != null)
			{
				Color highlightColor = highlightTransform.renderer.material.color;
				highlightColor.a = 0;
				highlightTransform.renderer.material.SetColor("_Color", highlightColor);
			}
			
			if (animateScale != null)
			{
				animateScale.Stop();
				
				// Eases back to the original scale over 1 second instead of snapping.
				AnimateScale.Do(button, 
						EZAnimation.ANIM_MODE.To,
                        originalScale,
                        new EZAnimation.Interpolator(EZAnimation.elasticOut),
                        1,
                        0,
                        null,
                        null
                        );
			}
		}
	}
	
	public bool IsAnimating()
	{
		return isPlay;
	}
}
