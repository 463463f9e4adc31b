/// <summary>
/// Outcome handed to a popup's callback; PopupController itself reports only OK and Cancel.
/// </summary>
public enum PopupResult
{
    OK,
    Close,
    Cancel
}
