/*
 * Drives the splash screen. It exposes loader, retry button and status text as notifying
 * properties, plus fixed appearance values from settings. LoadAppAsync runs on a background task
 * and first tries to download the archive, ignoring any failure so a previously extracted copy can
 * still load. Only a failure to load that copy shows the network error and the retry button, whose
 * action reruns the same sequence. ErrorMessages maps exceptions to translated messages.
 */
using static Tortezo.Mobile.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class StartupPageViewModel : BaseViewModel
    {
        Guid _appId;
        bool _showLoader;
        bool _showRetryButton;
        string _statusText;

        /// <summary>
        /// The setters raise change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool ShowLoader
        {
            get
            {
                return _showLoader;
            }
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public bool ShowRetryButton
        {
            get
            {
                return _showRetryButton;
            }
            set
            {
                _showRetryButton = value;
                OnPropertyChanged(nameof(ShowRetryButton));
            }
        }

        public string StatusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }

        /// <summary>
        /// These are set once in the constructor and raise no change notification.
        /// </summary>
        public ImageSource SplaschscreenImageSource { get; set; }

        public Color StatusColor { get; set; }

        public double StatusFontSize { get; set; }

        public Color LoaderColor { get; set; }

        public Action RetryAction { get; set; }

        public StartupPageViewModel(Guid appId)
        {
            _appId = appId;
            ShowLoader = true;
            SplaschscreenImageSource = TortezoSettings.StartupPageSettings.StartupPageBackground;
            StatusColor = TortezoSettings.StartupPageSettings.StatusColor;
            StatusFontSize = TortezoSettings.StartupPageSettings.StatusFontSize;
            LoaderColor = TortezoSettings.StartupPageSettings.LoaderColor;
            // The retry action ignores both arguments and reruns the full download-and-load
            // sequence.
            RetryAction = new Action((control, context) =>
            {
                LoadAppAsync();
            });
        }

        /// <summary>
        /// Fire-and-forget: this returns before any work is done, and errors inside are handled by
        /// the two try blocks.
        /// </summary>
        public void LoadAppAsync()
        {
            Task.Run(async () =>
            {
                // UI state is reset first, so a retry hides the retry button and shows the loader
                // again.
                ShowRetryButton = false;
                ShowLoader = true;
                StatusText = i18n.Translate("splashscreen_loading");

                // download app
                try
                {
                    // The boolean result and any exception are ignored for flow, so loading always
                    // proceeds with whatever is already in AppDirectory.
                    await StartupBusiness.DownloadAppAsync(_appId, TortezoSettings.Channel, TortezoSettings.StableSettings.Version, TortezoSettings.StableSettings.ForceUpdate, TortezoSettings.StableSettings.UpdateDelay, Files.AppDirectory);
                }
                catch (Exception ex)
                {
                    Services.Logger.Log(LogLevel.Warning, "An error occured while downloading app " + ex.Message);
                    DisplayAlert(ex, "Debug download");
                }

                try
                {
                    // The app is read before translations are loaded from app resources and before
                    // it is handed to TortezoMobile.LoadApp; a failure in any of these lands in
                    // the catch.
                    var app = await StartupBusiness.LoadAppFromFileAsync(Files.AppJsonFile);

                    // load translation
                    i18n.LoadDocumentFromAppResources();

                    // load app
                    await TortezoMobile.LoadApp(app);
                }
                catch (Exception ex)
                {
                    Services.Logger.Log(LogLevel.Warning, "An error occured while loading app " + ex.Message + " " + ex.StackTrace);
                    // Any load failure shows the network message, whatever its cause.
                    StatusText = i18n.Translate("error_network");
                    ShowRetryButton = true;
                    ShowLoader = false;
                    DisplayAlert(ex, "Debug load");
                }
            });
        }

        void DisplayAlert(Exception ex, string title)
        {
            // Nothing is shown unless ShowErrorPopup is set. Choosing Send opens a mail draft with
            // the message and stack trace.
            if (TortezoSettings.StartupPageSettings.ShowErrorPopup)
            {
                string message = ex.Message + "\n" + ex.StackTrace;
                // Called from the loading task, so the alert goes through the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool response = await TortezoMobile.MainPage.DisplayAlert(title, message, "Send", "Cancel");
                    if (response)
                    {
                        Device.OpenUri(new Uri("mailto:support@mail.example?subject=Debug&body=" + message));
                    }
                });
            }
        }
    }

    public static class ErrorMessages
    {
        /// <summary>
        /// The exception is logged first. Only WebException and HttpRequestException map to the
        /// network message; everything else gets the generic one.
        /// </summary>
        public static string GetErrorMessageForException(Exception ex)
        {
            Logger.Log(ex);
            var message = string.Empty;
            if (ex is System.Net.WebException || ex is System.Net.Http.HttpRequestException)
            {
                message = i18n.Translate("error_network");
            }
            else
            {
                message = i18n.Translate("error");
            }

            return message;
        }
    }
}
