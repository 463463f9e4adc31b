using UnityEngine;

[AddComponentMenu("Troopers/Misc/LookAtCamera")]
public class LookAtCamera : MonoBehaviour 
{
	private Vector3 lookAt;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (LevelStatics.myMainCamera)
		{
			lookAt = LevelStatics.myMainCamera.transform.position;
			lookAt.y = transform.position.y;
			transform.LookAt(lookAt);
		}
	}
}
