/*
 * Defines the close-selected event, tagged with the Navigation UI event category.
 */
namespace BrasaNia
{
    [UIEvent( UIEventCategory.Navigation )]
    public enum WindowBaseEvents
    {
        CloseSelected,
    }
}
