/*
 * Picker actions, either pick or take, for photos and videos.
 */
namespace Tortezo.Mobile
{
    public enum MediaPickerType
    {
        PickPhoto,
        TakePhoto,
        PickVideo,
        TakeVideo
    }
}
