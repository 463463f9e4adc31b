/*
 * Shows a single reward popup built from the "PropsItemBuy" prefab and reports the player's choice
 * to a caller-supplied callback. CreatePopup spawns it only when no instance exists, then Show
 * fills the text and icon and scales it in. ClickButton1 reports OK without closing. ClosePop
 * shrinks it and CloseEvent reports Close before destroying it. ClosePops destroys the instance at
 * once with no callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour {

    public enum PopImage
    {
        GrenadeIcon,
        BazookaIcon,
        AirstrikeIcon,
    }
    public Transform Button1;
    public GameObject Popup;
    public SpriteText TopicText;
    public SpriteText ContentText;
    public Transform BGIcon;
    public Transform RewardIcon;
    private PopupCallMethod CallMethod;

    /// <summary>
    /// Static guard for the single open popup; once destroyed, Unity's null check treats it as
    /// empty again and allows a new one.
    /// </summary>
    private static GameObject InstanceObj;
    
    private static Dictionary<PopImage, Vector3> PopRelationConfig = new Dictionary<PopImage, Vector3> { 
        { PopImage.GrenadeIcon , Vector3.one},

    };
	// Use this for initialization
	void Awake () 
    { 
    }

    void Start()
    {
        
    } 

	void ClickButton1 () 
    {
        if (CallMethod != null)
            CallMethod(PopupResult.OK);
        
	}

    void ClickButton2()
    {
    }


    void ClosePop()
    {
        // ignoretimescale lets the shrink run while the game is paused; CloseEvent on this object
        // fires when the shrink finishes.
        iTween.ScaleTo(Popup, iTween.Hash("scale", Vector3.zero, "easeType", "linear", "time", 0.2f, "ignoretimescale", true, "oncomplete", "CloseEvent", "oncompletetarget", gameObject));

    }

    void CloseEvent()
    {
        if (CallMethod != null)
            CallMethod(PopupResult.Close);
        Destroy(gameObject);
    }

	public void Show(PopImage icon, string depict, PopupCallMethod method) 
    {
        Popup.transform.localScale = Vector3.zero;
        CallMethod = method;
        ContentText.Text = depict;
        // The enum name builds the resource path, e.g. GrenadeIcon loads
        // "PropsItemIcon/GrenadeIcon".
        RewardIcon.renderer.material.mainTexture = Resources.Load("PropsItemIcon/" + icon) as Texture2D;
        iTween.ScaleTo(Popup, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "ignoretimescale", true));
	}

    void OnDrawGizmos()
    {
    }

    public static void CreatePopup(PopupManager.PopImage icon, string depict, PopupCallMethod method)
    {
        // While a popup is open, further requests are dropped and their callback is never called.
        if(!InstanceObj)
        {
            Vector3 spawnPosition = new Vector3(0, 3, -1450);
	  
	    	if (Application.loadedLevelName.Equals(GameSettings.mainMenuSceneName))
	    	{
	    		spawnPosition = new Vector3(0, 3, 5);
	    	}
            InstanceObj = Instantiate(Resources.Load("PropsItemBuy") as GameObject, spawnPosition, Quaternion.identity) as GameObject;
            if (InstanceObj)
                InstanceObj.GetComponent<PopupManager>().Show(icon, depict, method);
        }


    }
    public static void ClosePops()
    {
        if(InstanceObj)
        {
            Destroy(InstanceObj);
        }
    }
}
