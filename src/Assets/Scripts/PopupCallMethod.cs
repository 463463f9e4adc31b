/// <summary>
/// Callback a popup holds; it receives the result of the button that closed the popup.
/// </summary>
public delegate void PopupCallMethod(PopupResult result);
