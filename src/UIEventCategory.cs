/// <summary>
/// Categories used in UIEvent attributes to group the navigation and dialog event enums.
/// </summary>
public enum UIEventCategory
{
    Navigation,
    Dialogs,
}
