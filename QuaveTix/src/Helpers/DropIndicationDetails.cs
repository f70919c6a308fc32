/*
 * Holds a drag-and-drop's source, target, optional drop index and dragged item.
 */
namespace QuaveTix.Helpers
{
    public class DropIndicationDetails
    {
        public object DraggedFromSource { get; set; }
        public object DraggedToTarget { get; set; }
        public int? DropIndex { get; set; }
        public object CurrentDraggedItem { get; set; }
    }
}
