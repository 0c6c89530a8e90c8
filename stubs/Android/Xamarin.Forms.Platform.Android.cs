// Stand-in for the Android host: Xamarin.Forms' Android side (Xamarin.Forms.Platform.Android and
// .AppCompat): the Forms activity, renderer bases, effects, image loaders and helpers. Native
// drawing is not rebuilt.
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using AColor = Android.Graphics.Color;
using ABitmap = Android.Graphics.Bitmap;
using AButton = Android.Widget.Button;
using AConfiguration = Android.Content.Res.Configuration;
using AContext = Android.Content.Context;
using AIntent = Android.Content.Intent;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The activity that hosts a Forms application.
    /// </summary>
    public class FormsAppCompatActivity : global::AndroidX.AppCompat.App.AppCompatActivity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected void LoadApplication(Application application)
        {
        }

        public override void OnConfigurationChanged(AConfiguration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        protected override void OnNewIntent(AIntent intent)
        {
            base.OnNewIntent(intent);
        }
    }

    public abstract class PlatformEffect : global::Xamarin.Forms.PlatformEffect<AViewGroup, AView>
    {
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement)
        {
        }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }

        AViewGroup ViewGroup { get; }

        AView View { get; }

        void UpdateLayout();
    }

    public abstract class FormsViewGroup : AViewGroup
    {
        public FormsViewGroup(AContext context) : base(context)
        {
        }
    }

    /// <summary>
    /// Native view of a Forms element.
    /// </summary>
    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(AContext context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public AViewGroup ViewGroup => this;

        public AView View => this;

        public void UpdateLayout()
        {
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    /// <summary>
    /// Renderer whose native control is set with SetNativeControl.
    /// </summary>
    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(AContext context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer(AContext context) : base(context)
        {
        }
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(AContext context) : base(context)
        {
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(AContext context) : base(context)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(AContext context) : base(context)
        {
        }
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, global::Android.Widget.SearchView>
    {
        public SearchBarRenderer(AContext context) : base(context)
        {
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(AContext context) : base(context)
        {
        }
    }

    public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
    {
        public ImageRenderer(AContext context) : base(context)
        {
        }
    }

    public class ScrollViewRenderer : global::AndroidX.Core.Widget.NestedScrollView, IVisualElementRenderer
    {
        public ScrollViewRenderer(AContext context) : base(context)
        {
        }

        public VisualElement Element { get; private set; }

        public AViewGroup ViewGroup => this;

        public AView View => this;

        public void UpdateLayout()
        {
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
        }

        public override void RequestChildFocus(AView child, AView focused)
        {
        }
    }

    public class CellRenderer
    {
        public AView GetCell(Cell item, AView convertView, AViewGroup parent, AContext context)
        {
            return GetCellCore(item, convertView, parent, context);
        }

        protected virtual AView GetCellCore(Cell item, AView convertView, AViewGroup parent, AContext context) => default;
    }

    public static class Platform
    {
        public static IVisualElementRenderer CreateRenderer(VisualElement element) => default;

        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, AContext context) => default;
    }

    public interface IImageSourceHandler
    {
        Task<ABitmap> LoadImageAsync(ImageSource imagesource, AContext context, CancellationToken cancelationToken = default);
    }

    public sealed class ImageLoaderSourceHandler : IImageSourceHandler
    {
        public Task<ABitmap> LoadImageAsync(ImageSource imagesource, AContext context, CancellationToken cancelationToken = default)
        {
            return Task.FromResult<ABitmap>(null);
        }
    }

    public sealed class FileImageSourceHandler : IImageSourceHandler
    {
        public Task<ABitmap> LoadImageAsync(ImageSource imagesource, AContext context, CancellationToken cancelationToken = default)
        {
            return Task.FromResult<ABitmap>(null);
        }
    }

    public sealed class StreamImagesourceHandler : IImageSourceHandler
    {
        public Task<ABitmap> LoadImageAsync(ImageSource imagesource, AContext context, CancellationToken cancelationToken = default)
        {
            return Task.FromResult<ABitmap>(null);
        }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) => default;
    }

    public static class ContextExtensions
    {
        public static float ToPixels(this AContext self, double dp) => default;

        public static double FromPixels(this AContext self, double pixels) => default;
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(AContext context) : base(context)
        {
        }
    }

    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(AContext context) : base(context)
        {
        }
    }
}

namespace Xamarin.Forms
{
    /// <summary>
    /// Start of Xamarin.Forms on Android.
    /// </summary>
    public static class Forms
    {
        /// <summary>
        /// The activity given to Init.
        /// </summary>
        public static AContext Context { get; private set; }

        public static void Init(AContext activity, Bundle bundle)
        {
            Context = activity;
        }
    }

    /// <summary>
    /// Registers a renderer for an element type (assembly attribute).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
