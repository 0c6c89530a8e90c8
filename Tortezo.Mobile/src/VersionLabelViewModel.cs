namespace Tortezo.Mobile
{
    /// <summary>
    /// The version label takes the label settings as they are.
    /// </summary>
    public class VersionLabelViewModel : LabelViewModel
    {
    }
}
