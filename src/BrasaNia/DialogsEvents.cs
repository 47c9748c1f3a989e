/*
 * Lists the confirm and reject selection events, tagged with the Dialogs UI event category.
 */
namespace BrasaNia
{
    [UIEvent( UIEventCategory.Dialogs )]
    public enum DialogsEvents
    {
        ConfirmSelected,
        RejectSelected,
    }
}
