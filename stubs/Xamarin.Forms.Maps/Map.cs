// Stand-in for Xamarin.Forms.Maps.Map (package not served here): the shared map view. No platform
// draws it, so MoveToRegion itself sets VisibleRegion and raises its change, as a renderer would.
namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
        public static readonly BindableProperty IsShowingUserProperty =
            BindableProperty.Create("IsShowingUser", typeof(bool), typeof(Map), false);

        public bool HasZoomEnabled { get; set; }

        public bool IsShowingUser
        {
            get { return (bool)GetValue(IsShowingUserProperty); }
            set { SetValue(IsShowingUserProperty, value); }
        }

        /// <summary>
        /// Null until the first MoveToRegion.
        /// </summary>
        public MapSpan VisibleRegion { get; private set; }

        /// <summary>
        /// Raises a "VisibleRegion" change on every call, even for the same span.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan;
            OnPropertyChanged(nameof(VisibleRegion));
        }
    }
}
