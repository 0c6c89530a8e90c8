using System;
using System.Threading.Tasks;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Image button that picks a photo; the picked file's path is kept in CurrentFilePath and sent
    /// under Name by the editable-control readers.
    /// </summary>
    public class MediaPickerViewModel : ImageButtonViewModel
    {
        private string _currentFilePath;

        [PropertyAttribute(DisplayName = "Name", Order = 10)]
        public string Name { get; set; }

        public string CurrentFilePath
        {
            get { return _currentFilePath; }
            set
            {
                _currentFilePath = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Asks the platform picker for a photo; a cancelled or failed pick leaves the path as it
        /// was.
        /// </summary>
        public void PickMedia(MediaPickerView view)
        {
            Task.Run(async () =>
            {
                try
                {
                    var file = await Services.Get<IMediaPicker>().SelectPhotoAsync(new CameraMediaStorageOptions());
                    if (file != null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            view.CurrentFilePath = file.Path;
                            CurrentFilePath = file.Path;
                        });
                    }
                }
                catch (Exception ex)
                {
                    Services.Logger.Log(ex);
                }
            });
        }
    }
}
