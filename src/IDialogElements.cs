/// <summary>
/// Window elements that add a settable message text to the inherited title.
/// </summary>
public interface IDialogElements : IWindowElements
{
    string Message { get; set; }
}
