using System;
using System.Threading.Tasks;
using Tortezo.Mobile;
using static Tortezo.Mobile.Services;

namespace DrareTra.Mobile
{
    /// <summary>
    /// The photo of the account and bike forms, from the camera or the library.
    /// </summary>
    public static class PhotoBusiness
    {
        /// <summary>
        /// Asks for the camera when taking a photo (an alert when refused), then gives the picture
        /// resized to size × size. Null when refused, cancelled or failed.
        /// </summary>
        public static async Task<byte[]> PickPhotoAsync(bool takePhoto, int size)
        {
            try
            {
                if (takePhoto && !await PermissionsService.RequestCamera())
                {
                    await TortezoMobile.MainPage.DisplayAlert(Strings.PERMISSIONS_CAMERA_TITLE, Strings.PERMISSIONS_CAMERA_MESSAGE, Strings.OK);
                    return null;
                }

                var picker = Services.Get<IMediaPicker>();
                var file = takePhoto
                    ? await picker.TakePhotoAsync(new CameraMediaStorageOptions())
                    : await picker.SelectPhotoAsync(new CameraMediaStorageOptions());
                if (file != null)
                {
                    return Services.Get<IImageService>().ResizeImage(FileIOSync.ReadAllBytes(file.Path), size, size);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
            return null;
        }
    }
}
