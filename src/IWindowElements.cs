/// <summary>
/// Root of the element interfaces: a settable title, which the dialog element interfaces extend.
/// </summary>
public interface IWindowElements
{
    string Title { get; set; }
}
