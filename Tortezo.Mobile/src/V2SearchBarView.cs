using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Search bar whose magnifier icon is tinted with IconColor by the platform renderer.
    /// </summary>
    public class V2SearchBarView : Xamarin.Forms.SearchBar
    {
        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(V2SearchBarView), Color.Default);

        public Color IconColor
        {
            get { return (Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }
    }
}
