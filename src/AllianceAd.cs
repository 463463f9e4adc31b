/*
 * Shows a panel built from a prefab in Resources, parented under this object, and hides it when a
 * tap's raycast hits an object named BackButton. Activate builds the prefab only once and keeps it
 * in instance, so later calls just re-enable this object.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using Random = UnityEngine.Random;

public class AllianceAd : MonoBehaviour
{
	public GameObject 	ad;
	public Transform	blackScreen;
	private Camera myCamera;
	private GameObject instance;
	
	void Start ()
	{
		myCamera = CameraSelector.GetOrtho();
	}
	
	void Update () 
	{
		//检测触摸
		if(Input.GetMouseButtonDown(0))
		{
			Vector2 mousePos = Pointer.Position(0); // mouse button clicked.
			// The closest GUI or MenuBackground collider within 1000 units decides the action.
			int layerMask = 1 << LayerMask.NameToLayer("GUI") | 1 << LayerMask.NameToLayer("MenuBackground");
			RaycastHit hit;
			Ray ray = myCamera.ScreenPointToRay(new Vector3(mousePos.x, mousePos.y));
			if (Physics.Raycast(ray, out hit, 1000, layerMask))
			{
				Debug.Log(hit.transform.name);
				
				if (hit.transform.name.Equals ("BackButton")) {
					DeActivate();
				}
			}
		}		
	}
	
	public void Activate()
	{
		gameObject.SetActive(true);
		
		if(instance==null)
		{
			// This disables every existing child but leaves them off when the root is re-enabled.
			gameObject.SetActiveRecursively(false);
			gameObject.SetActive(true);
		
			instance = Instantiate(Resources.Load("Notifications/AddUpPay", typeof(GameObject)), Vector3.forward, Quaternion.identity) as GameObject;
			instance.transform.parent = transform;
			
			instance.transform.localScale = Vector3.one * 0.86f;
		}
	}
	
	public void DeActivate()
	{
		gameObject.SetActive(false);
	}
	
	public void OpenAppStore()
	{
		Application.OpenURL("http://itunes.apple.com/app/idAPP_STORE_ID");
	}
}
