/*
 * Extends WebView with navigation interception, JavaScript requests and content-height reporting,
 * each exposed as methods and events for outside code to call.
 */
using System;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class CustomWebView : Xamarin.Forms.WebView
    {
        bool _isFirstTime = true;
        string _currentNavigateUrl = "";

        public bool AlwaysNavigateInside { get; set; }
        public bool AutoSize { get; set; }

        public event EventHandler<ContentHeightChangedEventArgs> ContentHeightChanged;
        public event EventHandler<string> NavigationUrlChange;
        /// <summary>
        /// Always raises NavigationUrlChange first; returns true only when the URL was handed to
        /// UriHandler, and AlwaysNavigateInside forces false.
        /// </summary>
        public bool Navigate(string url)
        {
            Logger.Debug($"***customwebview navigate {url}");
            NavigationUrlChange?.Invoke(this, url);

            bool handled = false;

            if (AlwaysNavigateInside)
                return handled;

            // On iOS the first call is never handled, so the initial load stays inside the view; a
            // URL equal to the last handled one is also skipped.
            if (Device.RuntimePlatform != Device.iOS || !_isFirstTime)
            {
                if (string.IsNullOrWhiteSpace(_currentNavigateUrl) || (url != _currentNavigateUrl))
                {
                    UriHandler.HandleUriAsync(url);

                    handled = true;

                    _currentNavigateUrl = url;
                }
            }

            _isFirstTime = false;

            return handled;
        }

        public string Javascript { get; set; }

        /// <summary>
        /// Stores the script and raises a "Javascript" property change so a listener can run it.
        /// </summary>
        public void InvokeJavascript(string js)
        {
            Javascript = js;

            OnPropertyChanged("Javascript");
        }


        public void InvokeContentHeightChanged(double newHeight)
        {
            ContentHeightChanged?.Invoke(this, new ContentHeightChangedEventArgs { NewHeight = newHeight });
        }
    }


    public class ContentHeightChangedEventArgs
    {
        public double NewHeight { get; set; }
    }
}
