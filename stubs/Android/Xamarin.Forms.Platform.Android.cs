// Stand-in for the Android host: Xamarin.Forms' Android side (Xamarin.Forms.Platform.Android and
// .AppCompat): the Forms activity (which starts the app and shows its alerts to the host), the
// headless platform that Forms.Init sets up on the main looper, renderer bases, effects, image
// loaders and helpers. Native drawing is not rebuilt.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;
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

        /// <summary>
        /// The alerts and action sheets the app shows, oldest first, each until it is answered.
        /// </summary>
        public List<Popup> Popups { get; } = new List<Popup>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Makes application the current one and starts it. Every page of the app, a new main page
        /// included, is enabled as the platform's, so that its alerts and action sheets reach Popups.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Looper.MainLooper.Post(() => Popups.Add(new Popup(Popups, alert))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => Looper.MainLooper.Post(() => Popups.Add(new Popup(Popups, sheet))));
            application.DescendantAdded += (sender, e) => EnablePlatform(e.Element);
            application.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(Application.MainPage)) EnablePlatform(application.MainPage); };
            EnablePlatform(application);
            application.SendStart();
        }

        private List<Page> _shownPages = new List<Page>();

        /// <summary>
        /// What the renderers do as the screen changes (called by the host when the main looper
        /// is empty): the pages now on the screen appear, those that left it disappear.
        /// </summary>
        public void UpdateScreen()
        {
            var shown = new List<Page>();
            var mainPage = Application.Current?.MainPage;
            if (mainPage != null)
                AddShown(mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage, shown);
            var gone = _shownPages.Where(p => !shown.Contains(p)).Reverse().ToList();
            var appearing = shown.Where(p => !_shownPages.Contains(p)).ToList();
            _shownPages = shown;
            foreach (var page in gone)
                page.SendDisappearing();
            foreach (var page in appearing)
                page.SendAppearing();
        }

        private static void AddShown(Page page, List<Page> shown)
        {
            shown.Add(page);
            if (page is NavigationPage navigation && navigation.CurrentPage != null)
                AddShown(navigation.CurrentPage, shown);
            else if (page is MasterDetailPage masterDetail)
            {
                if (masterDetail.Master != null)
                    AddShown(masterDetail.Master, shown);
                if (masterDetail.Detail != null)
                    AddShown(masterDetail.Detail, shown);
            }
            else if (page is TabbedPage tabs && tabs.CurrentPage != null)
                AddShown(tabs.CurrentPage, shown);
        }

        private static void EnablePlatform(Element element)
        {
            if (element is Page page)
                page.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren)
                EnablePlatform(child);
        }

        /// <summary>
        /// The back key: the top modal page handles it or is popped; else the main page handles
        /// it; else the app leaves the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            var mainPage = Application.Current?.MainPage;
            var modals = mainPage?.Navigation.ModalStack;
            if (modals != null && modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                    mainPage.Navigation.PopModalAsync();
                return;
            }
            if (mainPage != null && mainPage.SendBackButtonPressed())
                return;
            base.OnBackPressed();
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

    /// <summary>
    /// An alert or action sheet on the screen, with the buttons a person can press.
    /// </summary>
    public sealed class Popup
    {
        private readonly List<Popup> _shown;
        private readonly Action<string> _answer;

        internal Popup(List<Popup> shown, AlertArguments alert)
        {
            _shown = shown;
            Title = alert.Title;
            Message = alert.Message;
            Buttons = new[] { alert.Accept, alert.Cancel }.Where(b => b != null).ToList();
            Cancel = alert.Cancel;
            _answer = button => alert.SetResult(button != null && button == alert.Accept);
        }

        internal Popup(List<Popup> shown, ActionSheetArguments sheet)
        {
            _shown = shown;
            Title = sheet.Title;
            Buttons = new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Cancel }).Where(b => b != null).ToList();
            Cancel = sheet.Cancel;
            _answer = button => sheet.SetResult(button);
        }

        public string Title { get; }

        public string Message { get; }

        public IReadOnlyList<string> Buttons { get; }

        /// <summary>
        /// What the back key answers (null for an alert or sheet without a cancel button).
        /// </summary>
        public string Cancel { get; }

        /// <summary>
        /// Presses button (null: dismisses) and closes the popup.
        /// </summary>
        public void Answer(string button)
        {
            _shown.Remove(this);
            _answer(button);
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
        /// The activity given to Init (or the first activity started).
        /// </summary>
        public static AContext Context { get; internal set; }

        /// <summary>
        /// The addresses the app asked Android to open (Device.OpenUri), oldest first.
        /// </summary>
        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        /// <summary>
        /// The app's private folder where Xamarin.Forms keeps downloaded images (its user store).
        /// </summary>
        public static string UserStoreFolder = Path.Combine(Path.GetTempPath(), "DrareTra.UserStore");

        /// <summary>
        /// Sets up Xamarin.Forms on this phone: the platform services on the main looper, the
        /// screen, the phone idiom and the system resources.
        /// </summary>
        public static void Init(AContext activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo(activity);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }
    }

    /// <summary>
    /// Xamarin.Forms' platform on the phone: work for the main thread goes to the main looper,
    /// timers and animation frames too.
    /// </summary>
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();

        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            Looper.MainLooper.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new LooperTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public string GetMD5Hash(string input)
        {
            return GetHash(input);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 18;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return Http.GetStreamAsync(uri);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new FolderStorageFile(Forms.UserStoreFolder);
        }

        public void OpenUriAction(Uri uri)
        {
            lock (Forms.OpenedUris)
                Forms.OpenedUris.Add(uri);
        }

        /// <summary>
        /// The callback runs on the main looper every interval until it answers false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Looper.MainLooper.PostDelayed(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }, interval);
        }

        public void QuitApplication()
        {
            (Forms.Context as global::Android.App.Activity)?.Finish();
        }

        /// <summary>
        /// Nothing is drawn, so a view asks no size of its own.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest();
        }
    }

    /// <summary>
    /// The user store as a plain folder (UriImageSource needs one to exist, for its image cache).
    /// </summary>
    internal sealed class FolderStorageFile : IIsolatedStorageFile
    {
        private readonly string _root;

        public FolderStorageFile(string root)
        {
            _root = root;
        }

        private string Full(string path)
        {
            return Path.Combine(_root, path);
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Full(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Full(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    /// <summary>
    /// Animation frames every 16 ms on the main looper while an animation runs.
    /// </summary>
    internal sealed class LooperTicker : Ticker
    {
        private int _run;

        protected override void EnableTimer()
        {
            int run = ++_run;
            Looper.MainLooper.PostDelayed(() => Frame(run), TimeSpan.FromMilliseconds(16));
        }

        protected override void DisableTimer()
        {
            _run++;
        }

        private void Frame(int run)
        {
            if (run != _run)
                return;
            SendSignals();
            if (run == _run)
                Looper.MainLooper.PostDelayed(() => Frame(run), TimeSpan.FromMilliseconds(16));
        }
    }

    /// <summary>
    /// The screen of the activity, portrait.
    /// </summary>
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        private readonly Size _pixels;
        private readonly double _density;

        public AndroidDeviceInfo(AContext context)
        {
            var size = new global::Android.Graphics.Point();
            ((global::Android.App.Activity)context).WindowManager.DefaultDisplay.GetRealSize(size);
            _pixels = new Size(size.X, size.Y);
            _density = context.Resources.DisplayMetrics.Density;
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => _pixels;

        public override Size ScaledScreenSize => new Size(_pixels.Width / _density, _pixels.Height / _density);

        public override double ScalingFactor => _density;
    }

    /// <summary>
    /// No system styles: the app sets its own.
    /// </summary>
    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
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
