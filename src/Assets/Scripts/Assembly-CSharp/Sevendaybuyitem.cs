/*
 * Drives one day's cell in the Sevendaybuy reward panel. The cell reads that day's status string
 * from the static Sevendaybuy.sevendaybuytag array to choose which button and tag are shown.
 * Claiming hands the day's reward to Sevendaybuy, then re-reads the status.
 */
using UnityEngine;

public class Sevendaybuyitem : MonoBehaviour
{
    /// <summary>
    /// One-based day number; status lookups use index day - 1.
    /// </summary>
    public int day;

    public GameObject buttonhui, button, YilingquTag, DayTag;

    // Use this for initialization
    void Start()
    {
        // The claim button starts hidden, and stays hidden if the status is none of "0" to "3".
        button.SetActive(false);
        Readfagshow();
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Status "0" shows the grey button, "1" the claimed tag, "2" the live claim button, and "3"
    /// the claimed tag with its child text replaced; any other value changes nothing.
    /// </summary>
    void Readfagshow()
    {
        if (Sevendaybuy.sevendaybuytag[day - 1] == "0")
        {
            buttonhui.SetActive(true);
            button.SetActive(false);
			DayTag.SetActive(true);
			YilingquTag.SetActive(false);
        }
        else if (Sevendaybuy.sevendaybuytag[day - 1] == "1")
        {
            buttonhui.SetActive(false);
            button.SetActive(false);
            DayTag.SetActive(false);
            YilingquTag.SetActive(true);
        }
        else if (Sevendaybuy.sevendaybuytag[day - 1] == "2")
        {
            buttonhui.SetActive(false);
            button.SetActive(true);
			DayTag.SetActive(true);
			YilingquTag.SetActive(false);
        }
        else if (Sevendaybuy.sevendaybuytag[day - 1] == "3")
        {
            buttonhui.SetActive(false);
            button.SetActive(false);
            DayTag.SetActive(false);
            YilingquTag.SetActive(true);
			YilingquTag.transform.GetChild(0).GetComponent<SpriteText>().Text = "已错过";

        }
    }

    void lingqubtn()
    {
        // Days 1, 3 and 5 call PropGift with 10, 20 and 30; any day outside 1 to 7 grants nothing
        // but still reaches LingQuButton.
        switch (day)
        {
            case 1:
                Debug.Log("领取第1天");
                Sevendaybuy.PropGift(10);
                break;
            case 2:
                Debug.Log("领取第2天");
                Sevendaybuy.PropSpecialForever(2);
                break;
            case 3:
                Sevendaybuy.PropGift(20);
                Debug.Log("领取第3天");
                break;
            case 4:
                Sevendaybuy.PropSkin(4);
                break;
            case 5:
                Sevendaybuy.PropGift(30);
                break;
            case 6:
                Sevendaybuy.PropSkin(6);
                break;
            case 7:
                Sevendaybuy.PropSpecialForever(7);
                break;
        }

        Sevendaybuy.LingQuButton(day);
        // Re-reads the status after LingQuButton so the cell matches whatever Sevendaybuy
        // recorded.
        Readfagshow();
    }
}
