/*
 * Adds a confirm button label to a dialog: the base Dialog constructor runs first with prefab,
 * title and message, then the elements, viewed as IAlertDialogElements, get the confirm text.
 */
using UnityEngine;

public interface IAlertDialogElements : IDialogElements
{
    string ConfirmButtonText { get; set; }
}

namespace BrasaNia
{
    public abstract class AlertDialog : Dialog
    {
        public AlertDialog ( GameObject prefab, string title, string message, string confirmButtonText ) : base( prefab, title, message )
        {
            IAlertDialogElements elements = this.Elements<IAlertDialogElements>();
            elements.ConfirmButtonText = confirmButtonText;
        }
    }
}
