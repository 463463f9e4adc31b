/*
 * Drives one popup's buttons. A press opens the network settings through MM when its action is
 * CheckNet, passes a result to the stored callback if there is one, then destroys the popup
 * object.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
    public enum PopupImage
    {
        Nothing,
        Basic,
        Congratulations,
        CommandPointAward,
        MedalAward,
        GrenadeAward,
        BazookaAward,
        AirStrikeAward,
        SpecialistAward,
        UNIFORM02Award
    }

    public enum ButtonActionType
    {
        Close,
        CheckNet
    }

    public PopupImage image;
    public ButtonActionType button1Action;
    public ButtonActionType button2Action;
    public PopupCallMethod callMethod;

    void OnButton1()
    {
        // When a second button exists, the first one acts as Cancel; a lone first button reports
        // OK.
        ButtonPressed(button1Action, transform.Find("Button2") != null ? PopupResult.Cancel : PopupResult.OK);
    }

    void OnButton2()
    {
        ButtonPressed(button2Action, PopupResult.OK);
    }

    void ButtonPressed(ButtonActionType action, PopupResult result)
    {
        if (action == ButtonActionType.CheckNet)
            MM.OpenNetSet();

        if (callMethod != null)
            callMethod(result);

        Destroy(gameObject);
    }
}
