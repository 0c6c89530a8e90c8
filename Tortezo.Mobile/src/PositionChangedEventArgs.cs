/*
 * Three small event argument types that carry an item position, one of them also the tapped item's
 * context.
 */
namespace Tortezo.Mobile
{
    public class PositionChangedEventArgs
    {
        public int Position { get; set; }
    }

    public class SelectItemAtIndexArgs
    {
        public int Position { get; set; }
    }

    public class CarouselItemTappedEventArgs
    {
        public int Position { get; set; }
        public object Context { get; set; }
    }
}
