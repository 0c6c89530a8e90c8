/*
 * Wraps a RatingXamView and binds its Note two-way, so a rating changed in the view is written
 * back to the context's Note.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.ratingview", 1, "V2 - Rating", true, "#AABBCC")]
    public class V2RatingView : Control
    {
        protected RatingXamView _ratingview;

        [ViewModel] public V2RatingViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _ratingview = new RatingXamView();
            return _ratingview;
        }

        protected override void OnContextChanged(object context)
        {
            SetBinding(_ratingview, RatingXamView.NoteProperty, "Note", BindingMode.TwoWay);
        }
    }
}
