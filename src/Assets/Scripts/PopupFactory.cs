/*
 * Builds popups as plain GameObjects, and every public entry point funnels into Create. Create
 * adds a named SpriteText child for the title, the body and each button label. It then adds a
 * PopupController that holds the image, both button actions and the callback, and logs the text.
 * Single-button and custom variants pass null as the second label, so no Button2 child is made and
 * the controller treats its first button as OK.
 */
using UnityEngine;

public static class PopupFactory
{
    public static void CreateSingleButton(PopupController.PopupImage image, string body, string button)
    {
        Create(image, string.Empty, body, button, null, PopupController.ButtonActionType.Close, PopupController.ButtonActionType.Close, null);
    }

    public static void CreateSingleButton(PopupController.PopupImage image, string title, string body, string button)
    {
        Create(image, title, body, button, null, PopupController.ButtonActionType.Close, PopupController.ButtonActionType.Close, null);
    }

    public static void CreateCustomPopup(string title, string body, PopupCallMethod callback, PopupController.PopupImage image)
    {
        // Custom popups label their one button with the text looked up for the key OK, and both
        // button actions are Close.
        Create(image, title, body, TextManager.GetText("OK"), null, PopupController.ButtonActionType.Close, PopupController.ButtonActionType.Close, callback);
    }

    public static void CreateCustomPopupAward(PopupController.PopupImage image, string title, string body, PopupCallMethod callback)
    {
        Create(image, title, body, TextManager.GetText("OK"), null, PopupController.ButtonActionType.Close, PopupController.ButtonActionType.Close, callback);
    }

    public static void CreateTwoButton(PopupController.PopupImage image, string title, string body, string button1, string button2,
        PopupController.ButtonActionType action1, PopupController.ButtonActionType action2)
    {
        Create(image, title, body, button1, button2, action1, action2, null);
    }

    static void Create(PopupController.PopupImage image, string title, string body, string button1, string button2,
        PopupController.ButtonActionType action1, PopupController.ButtonActionType action2, PopupCallMethod callback)
    {
        GameObject popup = new GameObject("Popup");
        AddText(popup, "Title", title);
        AddText(popup, "Body", body);
        AddText(popup, "Button1", button1);
        // Only a null label skips Button2; an empty string still creates the child, which turns
        // the first button into Cancel.
        if (button2 != null)
            AddText(popup, "Button2", button2);

        PopupController controller = popup.AddComponent<PopupController>();
        controller.image = image;
        controller.button1Action = action1;
        controller.button2Action = action2;
        controller.callMethod = callback;

        Debug.Log("Popup: " + title + "\n" + body);
    }

    static void AddText(GameObject popup, string name, string text)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = popup.transform;
        child.AddComponent<SpriteText>().Text = text;
    }
}
