/*
 * Each frame stretches the bar along x in proportion to size and shifts its x position with it;
 * size 0.5 gives scale 3.05 and x 11.25.
 */
using UnityEngine;

public class BarSize : MonoBehaviour
{
	public float size = 0.0f;
	
	private float zoom = 0;
	
	void Start ()
	{
		zoom = 6.1f;
		
	}
	
	public void SetColor(Color c)
	{
		transform.renderer.material.SetColor("_Color", c);
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 temp = transform.localPosition;
		temp.x = 5*size * zoom - 4;
		transform.localPosition = temp;
		
		temp = transform.localScale;
		temp.x = size * zoom;
		transform.localScale = temp;
	}
}
