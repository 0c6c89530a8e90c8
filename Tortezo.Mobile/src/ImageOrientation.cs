namespace Tortezo.Mobile
{
    /// <summary>
    /// Left is 0, the default; ImageTop is another name for Top, and LeftTop is value 5.
    /// </summary>
    public enum ImageOrientation
    {
        Left,
        Top,
        Right,
        Bottom,
        Center,
        LeftTop,
        ImageTop = Top
    }
}
