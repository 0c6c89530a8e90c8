/*
 * Extends the Forms label with bindable Underline and Html values and a plain Lines count; none of
 * them changes how the label draws in this class.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class LabelView : Xamarin.Forms.Label
    {
        public static readonly BindableProperty UnderlineProperty =BindableProperty.Create("Underline", typeof(bool), typeof(bool), false);
        public static readonly BindableProperty HtmlProperty = BindableProperty.Create("Html", typeof(string), typeof(string));
        /// <summary>
        /// Plain property, not bindable, so it can't be a binding target, and setting it raises no
        /// change notice.
        /// </summary>
        public int Lines { get; set; }

       

        public bool Underline
        {
            get { return (bool)GetValue(UnderlineProperty); }
            set { SetValue(UnderlineProperty, value); }
        }

        public string Html
        {
            get { return (string)GetValue(HtmlProperty); }
            set { SetValue(HtmlProperty, value); }
        }
    }
}
