/*
 * Android renderer for CustomWebView that sets up the native WebView, serves app resource URLs
 * from local files, applies an optional custom font and reports the page's content height.
 * OnElementChanged installs CustomWebViewClient, which passes link navigation to
 * CustomWebView.Navigate and answers intercepted requests. Once a page finishes, the client
 * injects the font and then measures scrollHeight. Script results come back through
 * OnReceiveValue, which turns numbers into InvokeContentHeightChanged calls.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Xamarin.Forms.Platform.Android;
using AWebView = Android.Webkit.WebView;
using AWebViewClient = Android.Webkit.WebViewClient;
using Uri = Android.Net.Uri;

namespace Tortezo.Mobile.Droid
{
    public class WebViewRenderer : Xamarin.Forms.Platform.Android.WebViewRenderer
    {
        private CustomWebView _customWebView;
        private AWebView _webview;
        bool _sizeChanged;
        private CustomWebViewClient _client;

        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Control.Settings.BuiltInZoomControls = false;
                // JavaScript is needed by the font injection and the scrollHeight script run after
                // each page load.
                Control.Settings.JavaScriptEnabled = true;
                Control.Settings.AllowContentAccess = true;
                Control.Settings.AllowFileAccess = true;
                Control.Settings.AllowFileAccessFromFileURLs = false;
                Control.Settings.AllowUniversalAccessFromFileURLs = false;
            }

            _customWebView = e.NewElement as CustomWebView;

            _webview = Control;
            _client = new CustomWebViewClient(_customWebView);
            _webview.SetWebViewClient(_client);
            _webview.SetWebChromeClient(new Android.Webkit.WebChromeClient());
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "Javascript")
            {
                // This script's result also goes to the client's OnReceiveValue, so a numeric
                // result is reported as a content height.
                _webview.EvaluateJavascript(_customWebView.Javascript, _client);
            }
        }

        #region CustomWebViewClient

        public class CustomWebViewClient : AWebViewClient, Android.Webkit.IValueCallback
        {
            CustomWebView _customWebView;
            bool _isFont;
            Android.Webkit.WebView _view;

            public CustomWebViewClient(CustomWebView customwebview)
            {
                _customWebView = customwebview;
            }

            public override bool ShouldOverrideUrlLoading(AWebView view, string url)
            {
                // Navigate's answer is returned unchanged: true keeps the WebView from loading the
                // URL itself, false lets it load.
                return _customWebView.Navigate(url);
            }

            public override Android.Webkit.WebResourceResponse ShouldInterceptRequest(Android.Webkit.WebView view, string url)
            {
                //External files like font-src, etc.

                Android.Webkit.WebResourceResponse response = null;

                string filePath = null;

                // Only app resource URLs are served locally. Any other URL, or a resource file
                // that does not exist, returns null so the WebView fetches it normally.
                if (Services.Files.IsAppResource(url))
                {
                    filePath = Services.Files.AppResourceFilePath(url);
                }

                if (filePath != null)
                {
                    var fileExtension = Path.GetExtension(filePath);

                    if (Services.FileIOSync.FileExists(filePath))
                    {
                        var stream = new MemoryStream(Services.FileIOSync.ReadAllBytes(filePath));
                        // The MIME type comes from the file extension, and the whole file is read
                        // into memory before it is served.
                        response = new Android.Webkit.WebResourceResponse(MimeTypes.GetMimeType(fileExtension), "utf-8", stream);
                    }
                }

                return response;
            }

            public override void OnPageFinished(AWebView view, string url)
            {
                base.OnPageFinished(view, url);

                _view = view;

                var font = Services.FontsService.GetHttpFont(false, false);

                if (font != null)
                {
                    // The flag marks the next script result as the font injection's, so
                    // OnReceiveValue follows it with the height measurement and the height is
                    // taken after the font has changed the layout.
                    _isFont = true;

                    // Doubled braces are literal braces in this interpolated string; the font URL
                    // goes into an @font-face rule and the body switches to that family.
                    string javascriptFontFunc = $@"
var newStyle = document.createElement('style');
newStyle.appendChild(document.createTextNode(""@font-face {{ font-family: 'CustomFont'; src: url('{font}'); }}""));
document.head.appendChild(newStyle);
document.body.style.fontFamily = 'CustomFont';
";

                    view.EvaluateJavascript(javascriptFontFunc, this);
                }
                else
                {
                    _isFont = false;

                    view.EvaluateJavascript("document.documentElement.scrollHeight", this);
                }
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {
                if (value != null)
                {
                    Services.Logger.Debug("OnReceiveValue : "+ value.ToString());
                    try
                    {
                        // Non-integer results, such as the string the font script returns, throw
                        // here and are ignored; scrollHeight yields a plain number such as 1234.
                        int height = Convert.ToInt32(value.ToString());

                        _customWebView.InvokeContentHeightChanged(height);

                    }catch(Exception )
                    {
                    }
                }

                // After the font script's result arrives, the height is requested once; clearing
                // the flag first makes that height result end the chain.
                if(_isFont)
                {
                    _isFont = false;

                    _view.EvaluateJavascript("document.documentElement.scrollHeight", this);
                }
            }

            #endregion
        }
    }
}
