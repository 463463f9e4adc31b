/*
 * Gives a UIActionBtn or UIListItem press feedback by watching its control state each frame. On
 * press it scales up slightly and shows a blue glow, and on release it removes the glow and
 * restores the scale unless DoNotDestroyBlueGlow was called. Buttons inside a UIListItemContainer
 * reuse a child named glow instead of instantiating the Menu/BlueGlow prefab.
 */
using UnityEngine;

public class ButtonAnimations : MonoBehaviour
{
	private Transform myTransform;
	private UIActionBtn button;
	private UIListItem lbutton;

	private UIButton.CONTROL_STATE lastState;

	private Vector3 localScale;
	
	private Vector3 glowScale;
	
	private GameObject instantiatedBlueGlow = null;
	
	private Transform myBlueGlow;
	
	private bool doNotDestroyBlueGlow = false;
	
	public bool changeable = true;
	
	void  Start()
	{
		myTransform = transform;
		
		localScale = myTransform.localScale;
		
		button = myTransform.GetComponent< UIActionBtn >();
		if (button == null)
		{
			lbutton = myTransform.GetComponent< UIListItem >();
			// Glow size is derived from button size: a 100 by 40 changeable button gets a glow
			// scale of about 43.5 by 17.4, and a fixed one about 37 by 14.8.
			if (!changeable)
				glowScale = new Vector3(lbutton.width, lbutton.height, 1)/2.7f;
			else
				glowScale = new Vector3(lbutton.width, lbutton.height, 1)/2.3f;
		}
		else
		{
			lastState = button.controlState;
			if (!changeable)
				glowScale = new Vector3(button.width, button.height, 1)/2.7f;
			else
				glowScale = new Vector3(button.width, button.height, 1)/2.3f;
		}
		
		
		if (myTransform.parent.GetComponent<UIListItemContainer>() != null )
		{
			myBlueGlow = myTransform.FindChild("glow");
			myBlueGlow.localScale = Vector3.zero;
		}
	}
	
	
	void  Update()
	{
		
		UIButton.CONTROL_STATE current;
		
		if (button) current = button.controlState;
		else current = lbutton.controlState;
		
		if (lastState != current)
		{
			
			if (myTransform.parent.GetComponent<UIListItemContainer>() != null && !doNotDestroyBlueGlow)
			{
				myBlueGlow.localScale = Vector3.zero;
			}
			
			// Hidden buttons return before lastState is updated, so the same state change is seen
			// again on later frames until the button becomes visible.
			if (myTransform.localScale == Vector3.zero)
				return;
			
			
			
			if (current == UIButton.CONTROL_STATE.ACTIVE)
			{
				if (lastState == UIButton.CONTROL_STATE.HIGHLIGHT || lastState == UIButton.CONTROL_STATE.PRESSED)
				{
					float s = 1.0f;
					// Removes running scale tweens first, so the return to the resting scale does
					// not fight an unfinished tween.
					foreach (iTween iT in GetComponents<iTween>())
					{
						if (iT.type.Contains("scale"))
							Destroy (iT);
					}
					iTween.ScaleTo(myTransform.gameObject, iTween.Hash("scale", localScale*s, "time", 0.05f, 
																	   "easeType", "easeInCirc", "ignoretimescale", true));
				}
			}
			
			if (current == UIButton.CONTROL_STATE.PRESSED)
			{
				if (instantiatedBlueGlow == null)
				{
					InstatiateGlow();
				}
				
				float s = 1.075f;
				if (!changeable)
					s = 1.0f;
				
				iTween.ScaleTo(myTransform.gameObject, iTween.Hash("scale", localScale*s, "time", 0.05f, 
																   "easeType", "easeInCirc", "ignoretimescale", true));
				
			} else if (lastState == UIButton.CONTROL_STATE.PRESSED)
			{
				
				// With the glow pinned, a release keeps the glow visible and leaves the pressed
				// scale in place.
				if (!doNotDestroyBlueGlow)
				{
					Destroy(instantiatedBlueGlow);
					
					foreach (iTween iT in GetComponents<iTween>())
					{
						if (iT.type.Contains("scale"))
							Destroy (iT);
					}
					
					myTransform.localScale = localScale;
					
					if (myTransform.parent.GetComponent<UIListItemContainer>() != null)
					{
						myBlueGlow.localScale = Vector3.zero;
					}
				} else
				{
					if (myBlueGlow != null)
					{
						myBlueGlow.localScale = Vector3.one;
					}
				}
				
			}
		}
		
		lastState = current;
	}
	
	private void InstatiateGlow()
	{
		
		if (myTransform.parent.GetComponent<UIListItemContainer>() == null)
		{
			
			instantiatedBlueGlow = Instantiate(Resources.Load("Menu/BlueGlow", typeof(GameObject))) as GameObject;
			instantiatedBlueGlow.transform.parent = myTransform;
			instantiatedBlueGlow.transform.localPosition = new Vector3(0, 0, 4);
			instantiatedBlueGlow.transform.localScale = glowScale;
		} else
		{
			myBlueGlow.localScale = Vector3.one;
		}
		
	}
	
	/// <summary>
	/// Pins the glow so that later releases keep it, and creates the glow at once if it is missing.
	/// </summary>
	public void DoNotDestroyBlueGlow()
	{
		doNotDestroyBlueGlow = true;
		if (instantiatedBlueGlow == null)
			InstatiateGlow();
	}
}
