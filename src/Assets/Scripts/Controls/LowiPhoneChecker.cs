using UnityEngine;

[AddComponentMenu("Troopers/Misc/LowiPhoneChecker")]
public class LowiPhoneChecker : MonoBehaviour 
{
	private Transform tempTransform;
	
	public void Awake()
	{
		if (GameSettings.IsLowiPhoneGeneration())
		{
			for(int i = 0; i<transform.GetChildCount(); i++)
			{
				tempTransform = transform.GetChild(i);
				
				// Destroy Audio clips to save player from downloading more
				if (tempTransform.audio != null && tempTransform.audio.clip != null)
					Destroy(tempTransform.audio.clip);
			}
			
			Destroy(gameObject);
		}
	}
}
