/*
 * Control wrapping a CustomWebView that shows either translated HTML or a URL. CreateView makes
 * the view and hooks navigation, and OnContextChanged copies settings, binds Url and shows the
 * content. With AutoSize it also listens for content height changes, and a change to HtmlContent
 * shows the content again. Source updates are posted to the main thread.
 */
using Tortezo.Mobile.Attributes;
using System;
using Xamarin.Forms;
namespace Tortezo.Mobile
{
    [ControlAttribute("tortezo.webview",1,"WebView",selectable: true,editorColor: "#DAF781")]
    public class WebView : Control
    {
        private CustomWebView _webview;
        private double _calculatedHeight;

        [ViewModelAttribute]
        public WebViewViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _webview = new CustomWebView();
            _webview.Navigating += _webview_Navigating;
            return _webview;
        }

        void _webview_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // The navigation is cancelled whenever the CustomWebView's Navigate returns true for
            // the target URL.
            e.Cancel = _webview.Navigate(e.Url);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == "HtmlContent")
            {
                Services.Logger.Debug("***webview content change");
                DisplayContent();
            }
        }

        protected override void OnContextChanged(object context)
        {
            _webview.AlwaysNavigateInside = ViewModel.AlwaysNavigateInside;
            _webview.AutoSize = ViewModel.AutoSize;
            SetBinding(_webview, Xamarin.Forms.WebView.SourceProperty, "Url", BindingMode.Default, null, null);
            DisplayContent();
            if (ViewModel.AutoSize)
            {
                _webview.ContentHeightChanged += _webview_HeightChanged;
            }
        }

        void _webview_HeightChanged(object sender, ContentHeightChangedEventArgs e)
        {
            // Changes of 3 or less are ignored: with RequestHeight 200, a new height of 202 gives
            // delta 2 and is only logged, while 210 gives delta 10 and resizes.
            var delta = Math.Abs(RequestHeight - e.NewHeight);
            if (delta > 3)
            {
                _calculatedHeight = e.NewHeight;
                // The height is recorded even when hidden, but the view and parent are only
                // resized and laid out again while visible.
                if (ViewModel.IsVisible)
                {
                    _webview.HeightRequest = e.NewHeight;
                    RequestHeight = e.NewHeight;
                    Parent.ForceLayout();
                }
            }
            else
            {
                Services.Logger.Debug("WebView height NO RELOAD DELTA " + delta.ToString());
            }

        }

        private void DisplayContent()
        {

            // content and url are exclusive
            if (!string.IsNullOrEmpty(ViewModel.HtmlContent))
            {
                // HtmlContent wins over Url when both are set, and the HTML is passed through
                // i18n.Translate before display.
                Device.BeginInvokeOnMainThread(() =>
                {
                    var content = new HtmlWebViewSource
                    {
                        Html = i18n.Translate(ViewModel.HtmlContent)
                    };
                    _webview.Source = content;
                });
            }
            else if (ViewModel.Url != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _webview.Source = (WebViewSource)ViewModel.Url;
                });
            }
            // Runs at once, before the queued source change executes.
            _webview.BackgroundColor = Color.Transparent;
        }
    }
}
