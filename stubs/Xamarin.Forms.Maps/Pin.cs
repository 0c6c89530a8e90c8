// Stand-in for Xamarin.Forms.Maps.Pin (package not served here): a labelled position.
namespace Xamarin.Forms.Maps
{
    public class Pin
    {
        public string Label { get; set; }

        public Position Position { get; set; }
    }
}
