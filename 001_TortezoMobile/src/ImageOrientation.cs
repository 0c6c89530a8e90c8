namespace Tortezo.Mobile
{
    /// <summary>
    /// Left is 0, the default; Center is the last member, value 4.
    /// </summary>
    public enum ImageOrientation
    {
        Left,
        Top,
        Right,
        Bottom,
        Center
    }
}
