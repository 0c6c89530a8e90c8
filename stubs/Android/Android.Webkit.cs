// Stand-in for the Android host: Android.Webkit (web view, its settings and clients).
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public void SetWebViewClient(WebViewClient client)
        {
        }

        public void SetWebChromeClient(WebChromeClient client)
        {
        }

        /// <summary>
        /// Nothing runs in this stub: the script is never evaluated and the callback is never
        /// called, unlike Android, which passes the script's result to the callback.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool BuiltInZoomControls { get; set; }

        public bool JavaScriptEnabled { get; set; }

        public bool AllowContentAccess { get; set; }

        public bool AllowFileAccess { get; set; }

        public bool AllowFileAccessFromFileURLs { get; set; }

        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => default;

        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => default;

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, System.IO.Stream data)
        {
        }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }
}
