/*
 * Extends the v200 sampling parameters with two flags for partial data. Each setter raises a
 * change notification with the old and new values, but only when the value really changes.
 */
namespace BrivaTia.v250.Concretes
{
    public class SamplingParam : BrivaTia.v200.Concretes.SamplingParam
    {
        bool _recordPartial;
        public bool recordPartial
        {
            get { return _recordPartial; }
            set
            {
                // Setting the value it already holds returns early, so writing true twice raises
                // just one notification.
                if (_recordPartial == value)
                    return;
                // Reading the old and new values through the getter lets the notification carry
                // exactly what a reader would see before and after the write.
                var oldValue = recordPartial;
                _recordPartial = value;
                var newValue = recordPartial;
                OnPropertyChanged(nameof(recordPartial), oldValue, newValue);
            }
        }

        bool _includePartialInRecipe;
        public bool includePartialInRecipe
        {
            get { return _includePartialInRecipe; }
            set
            {
                if (_includePartialInRecipe == value)
                    return;
                var oldValue = includePartialInRecipe;
                _includePartialInRecipe = value;
                var newValue = includePartialInRecipe;
                OnPropertyChanged(nameof(includePartialInRecipe), oldValue, newValue);
            }
        }
    }
}
