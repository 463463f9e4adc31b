/*
 * Shows VIP days left, stored in PlayerPrefs under VipEndDate, and can move its icon left. Start
 * caches the scale, fills the text and reapplies a left position set earlier.
 */
using UnityEngine;
using System;

public class VIPManager : MonoBehaviour {
    public static VIPManager Instance;
    public SpriteText vipTime;
    public GameObject Icon;
    private Vector3 OriginalScale;


    // Use this for initialization
	void Start () {
        Instance = this;
        OriginalScale = transform.localScale;
        RefreshVIPTime();
        if (MenuProperties.VipIconLeft) {
            setIconLeft();
        }
	}
	
	// Update is called once per frame
	void Update () {

	}

    public static void Refresh()
    {
        if (Instance!=null)
        {
            Instance.RefreshVIPTime();
        }
    }
    public void RefreshVIPTime()
    {
        if (PlayerPrefs.HasKey("VipEndDate"))
        {
            string stringDate = PlayerPrefs.GetString("VipEndDate");
            // The stored string is read as DateTime ticks; a non-numeric value makes
            // Convert.ToInt64 throw.
            long temp = Convert.ToInt64(stringDate);
            System.DateTime dt = new System.DateTime(temp);
            TimeSpan ts1 = dt - System.DateTime.Now;

            // Days truncates toward zero, so 2.5 days left shows 3; the key is deleted once a
            // whole day or more has passed.
            if (ts1.Days + 1 > 0)
            {
                vipTime.Text = (ts1.Days + 1).ToString() + "天";
                transform.localScale = OriginalScale;
            }
            else
            {
                vipTime.Text = " ";
                PlayerPrefs.DeleteKey("VipEndDate");
            }
        }
        else
        {
            vipTime.Text = " ";
        }
    }
    public static void setIconLeft()
    {
        if (Instance != null && Instance.Icon != null)
            Instance.Icon.transform.localPosition = new Vector3(20, 20, 0);
        // The flag is set even with no instance, so the next Start applies the position.
        MenuProperties.VipIconLeft = true;
    }
}
