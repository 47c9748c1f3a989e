/*
 * Adds a reject button label on top of the alert dialog: the chain of base constructors sets the
 * title, message and confirm text before this constructor sets the reject text.
 */
using UnityEngine;

public interface IConfirmDialogElements : IAlertDialogElements
{
    string RejectButtonText { get; set; }
}

namespace BrasaNia
{
    public abstract class ConfirmDialog : AlertDialog
    {
        public ConfirmDialog ( GameObject prefab, string title, string message, string confirmButtonText, string rejectButtonText ) : base( prefab, title, message, confirmButtonText )
        {
            IConfirmDialogElements elements = this.Elements<IConfirmDialogElements>();
            elements.RejectButtonText = rejectButtonText;
        }
    }
}
