/*
 * Holds one integer rating, Note, with a default of zero.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class V2RatingViewModel : ControlViewModel
    {
        [Property(DisplayName = "Note", DefaultValue = 0, Order = 1)]
        public int Note { get; set; }
    }
}
