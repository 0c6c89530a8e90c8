/*
 * Holds the framework's process-wide state as static members: the renderer and pre-renderer, the
 * navigation root, the loaded application with its chosen display target, and registries for page
 * and control types, converters and customizers. Init must run before anything else, because it
 * creates every registry, registers the built-in pages, controls and converters, and then starts
 * actions, services and translations; until then the registry fields are null. LoadApp comes next:
 * it stores the application, picks the target, fills GlobalContext, pre-renders pages and
 * navigates home. The renderer and services later resolve types, converters and customizers
 * through the Find methods.
 */
using System;
using System.Collections.Generic;
using Tortezo.Mobile.Components;
using Xamarin.Forms;
using System.Linq;
using Tortezo.Mobile.Attributes;
using System.Reflection;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public static class TortezoMobile
    {
        public const string VERSION = "Tortezo.Mobile v2.3.1-alpha2";

        public static Renderer Renderer { get; private set; }

        public static PreRenderer PreRenderer { get; private set; }

        public static NavigationPage MainPage { get; set; }

        public static Components.Application Application { get; set; }

        public static DisplayTarget DisplayTarget { get; set; }

        public static IConverter DefaultConverter { get; set; }

        public static Dictionary<string, object> GlobalContext { get; set; }

        public static Color BarTextColor { get; set; }

        public static Color BarBackgroundColor { get; set; }

        public static bool LastPageIsReplaceCurrentScreen { get; set; }

        public static bool AllControlsAreTranslucents { get; set; }

        /// <summary>
        /// Keys are built by GetIdentifier from the attribute's identifier and version, e.g. "x" at
        /// version 2 becomes "x-v2".
        /// </summary>
        private static Dictionary<string, Type> _controls;

        private static Dictionary<string, Type> _pages;

        /// <summary>
        /// Keyed by assembly-qualified type name, so Color and Color? are distinct keys and each
        /// needs its own registration.
        /// </summary>
        private static Dictionary<string, IConverter> _converters;

        private static Dictionary<Guid, List<IPageCustomizer>> _pageCustomizers;

        private static List<IPageCustomizer> _defaultPageCustomizers;

        private static Dictionary<Guid, List<ICellCustomizer>> _cellCustomizers;

        private static List<ICellCustomizer> _defaultCellCustomizers;

        /// <summary>
        /// Keyed by the control type's assembly-qualified name rather than by a control id.
        /// </summary>
        private static Dictionary<string, List<IControlCustomizer>> _controlCustomizers;

        private static List<Guid> _rotationPages;

        /// <summary>
        /// Calling Init again replaces all registries and GlobalContext with empty ones before
        /// registering the built-ins again, which drops any registrations made in between.
        /// </summary>
        public static void Init(NavigationPage mainPage)
        {
            // These assignments overwrite startup page values an app set earlier, so apps must
            // change them after Init.
            TortezoSettings.StartupPageSettings.RawJSONFileAssemblyType = typeof(StartupPage);
            TortezoSettings.StartupPageSettings.RawJSONFilePath = "Tortezo.Mobile.TortezoMobile.startup.json";
            TortezoSettings.StartupPageSettings.StatusColor = Color.Blue;
            TortezoSettings.StartupPageSettings.StatusFontSize = 16f;
            TortezoSettings.StartupPageSettings.LoaderColor = Color.Blue;
            _controls = new Dictionary<string, Type>();
            _pages = new Dictionary<string, Type>();
            _converters = new Dictionary<string, IConverter>();
            _pageCustomizers = new Dictionary<Guid, List<IPageCustomizer>>();
            _cellCustomizers = new Dictionary<Guid, List<ICellCustomizer>>();
            _controlCustomizers = new Dictionary<string, List<IControlCustomizer>>();
            _defaultPageCustomizers = new List<IPageCustomizer>();
            _defaultCellCustomizers = new List<ICellCustomizer>();
            _rotationPages = new List<Guid>();
            GlobalContext = new Dictionary<string, object>();
            DefaultConverter = new DefaultConverter();
            MainPage = mainPage;
            Renderer = new Renderer();
            PreRenderer = new PreRenderer();
            RegisterPage(typeof(MasterDetailPage));
            RegisterPage(typeof(ContentPage));
            RegisterPage(typeof(TabbedPage));
            RegisterPage(typeof(CellPage));
            RegisterControl(typeof(Label));
            RegisterControl(typeof(Button));
            RegisterControl(typeof(Image));
            RegisterControl(typeof(WebView));
            RegisterControl(typeof(DistanceLabel));
            RegisterControl(typeof(AggregatorListView));
            RegisterControl(typeof(ScrollView));
            RegisterControl(typeof(AggregatorCarouselView));
            RegisterControl(typeof(ImageButton));
            RegisterControl(typeof(UserControl));
            RegisterControl(typeof(AggregatorMapView));
            RegisterControl(typeof(Editor));
            RegisterControl(typeof(Entry));
            RegisterControl(typeof(MicrosoftFlowButton));
            RegisterControl(typeof(CarouselIndicator));
            RegisterControl(typeof(FilterButton));
            RegisterControl(typeof(ActivityIndicator));
            RegisterControl(typeof(Switch));
            RegisterControl(typeof(ComboBox));
            RegisterControl(typeof(BoxView));
            RegisterControl(typeof(SearchBar));
            RegisterControl(typeof(MediaPicker));
            RegisterControl(typeof(ObjectsCarouselView));
            RegisterControl(typeof(ObjectsListView));
            RegisterControl(typeof(ObjectsMapView));
            RegisterControl(typeof(DatePicker));
            RegisterControl(typeof(TimePicker));
            RegisterControl(typeof(MediaPlayer));
            RegisterControl(typeof(ImageControl));
            RegisterControl(typeof(ZoomContainer));
            RegisterControl(typeof(ObjectsGrid));
            RegisterControl(typeof(AggregatorGrid));
            RegisterControl(typeof(SoundRecorder));
            RegisterControl(typeof(GeolocationPickerMapControl));
            RegisterControl(typeof(VersionLabel));
            RegisterControl(typeof(V2ListView));
            RegisterControl(typeof(V2ComboBox));
            RegisterControl(typeof(V2Grid));
            RegisterControl(typeof(V2DatePicker));
            RegisterControl(typeof(V2ComboBoxButtons));
            RegisterControl(typeof(V2Carousel));
            RegisterControl(typeof(V2Container));
            RegisterControl(typeof(V2Map));
            RegisterControl(typeof(V2SearchBar));
            RegisterControl(typeof(V2ClickBox));
            RegisterControl(typeof(V2RatingView));
            RegisterControl(typeof(V2Compass));
            RegisterControl(typeof(V2TimePicker));
            RegisterControl(typeof(V2Slider));
            RegisterControl(typeof(V2Toolbar));
            RegisterControl(typeof(V2StackPanel));
            RegisterControl(typeof(V2CollectionView));
            RegisterConverter(typeof(Color), new ColorConverter());
            RegisterConverter(typeof(Color?), new ColorConverter());
            RegisterConverter(typeof(object), new ObjectConverter());
            RegisterConverter(typeof(List<string>), new StringListConverter());
            // Runs after every registry is filled, so initialization code that looks up controls,
            // pages or converters finds the built-ins.
            Action.Init();
            Services.Init();
            i18n.LoadCurrentLanguage();
            i18n.LoadGenericTranslations();
            Services.Logger.Log(LogLevel.Info, VERSION);
        }

        /// <summary>
        /// Application must be assigned before target selection and pre-rendering, because
        /// PreRenderer and Targets lookups read the static Application and DisplayTarget.
        /// </summary>
        public static async Task LoadApp(Components.Application application)
        {
            Application = application;
            DisplayTarget = Targets.SelectBestTargetForCurrentDevice(application.Targets);
            FillGlobalContext(Application, DisplayTarget);
            Services.StartupService.PreRenderPages();
            await Services.StartupService.NavigateToHome();
        }

        public static void Navigate(Guid pageId, object context = null, bool replaceCurrentScreen = false)
        {
            Services.NavigationService.Navigate(pageId, context, replaceCurrentScreen);
        }

        public static void RegisterRotationPage(Guid pageId)
        {
            // Duplicates are allowed; ShouldRotatePage only checks membership.
            _rotationPages.Add(pageId);
        }

        public static bool ShouldRotatePage(Guid pageId)
        {
            return _rotationPages.Contains(pageId);
        }

        /// <summary>
        /// Pops to the root, then on the main thread builds a fresh NavigationPage holding the
        /// startup page (from SetStartupPage when provided) and makes it both
        /// TortezoMobile.MainPage and the Xamarin application's main page.
        /// </summary>
        public static async void RestartApp()
        {
            await TortezoMobile.MainPage.Navigation.PopToRootAsync();
            Device.BeginInvokeOnMainThread(
                () => {
                    var rootPage = MainPage.Navigation.NavigationStack.Last();
                    Xamarin.Forms.Page page = null;
                    if (TortezoSettings.StartupPageSettings.SetStartupPage != null)
                        page = TortezoSettings.StartupPageSettings.SetStartupPage();
                    else
                        page = new StartupPage();
                          NavigationPage newMainPage = new NavigationPage();

                          TortezoMobile.MainPage = newMainPage;
                          TortezoMobile.MainPage.Navigation.PushAsync(page).Wait();

                          Xamarin.Forms.Application.Current.MainPage = newMainPage;
                });
        }

        /// <summary>
        /// Returns whatever page is last on the navigation stack once Navigate returns. new Guid
        /// throws FormatException if LoadingPageId is not a valid Guid string.
        /// </summary>
        public static Xamarin.Forms.Page ShowLoadingPageAsync()
        {
            
            TortezoMobile.Navigate(new Guid(DisplayTarget.LoadingPageId));
            return TortezoMobile.MainPage.Navigation.NavigationStack.Last();
        }

        public static void RegisterPageCustomizer(IPageCustomizer customizer)
        {
            _defaultPageCustomizers.Add(customizer);
        }

        /// <summary>
        /// The per-page list is created on first registration; order of registration is kept.
        /// </summary>
        public static void RegisterPageCustomizer(Guid pageId, IPageCustomizer customizer)
        {
            if (_pageCustomizers.ContainsKey(pageId) == false)
            {
                _pageCustomizers[pageId] = new List<IPageCustomizer>();
            }
            _pageCustomizers[pageId].Add(customizer);
        }

        /// <summary>
        /// Result order runs from the page's own customizers, through those of each parent page
        /// found recursively, and ends with the default customizers, each appended once.
        /// </summary>
        public static List<IPageCustomizer> FindPageCustomizers(Components.Page page)
        {
            List<IPageCustomizer> customizers = new List<IPageCustomizer>();
            
            if (_pageCustomizers.ContainsKey(page.Id))
            {
                // Copying keeps the appends below from changing the registered list.
                customizers = new List<IPageCustomizer>(_pageCustomizers[page.Id]);
            }

            Components.Page parentPage = Targets.FindParentPage(TortezoMobile.Application, TortezoMobile.DisplayTarget, page);
            if(parentPage != null)
            {
                customizers.AddRange(FindPageCustomizers(parentPage));
            }
            // A parent's list already ends with the defaults.
            customizers.AddRange(_defaultPageCustomizers.Where(c => !customizers.Contains(c)));
            return customizers;
        }

        public static void RegisterCellCustomizer(ICellCustomizer customizer)
        {
            _defaultCellCustomizers.Add(customizer);
        }

        public static void RegisterCellCustomizer(Guid cellId, ICellCustomizer customizer)
        {
            if (_cellCustomizers.ContainsKey(cellId) == false)
            {
                _cellCustomizers[cellId] = new List<ICellCustomizer>();
            }
            _cellCustomizers[cellId].Add(customizer);
        }

        /// <summary>
        /// Cell-specific customizers come first, then all defaults, with no duplicate check, so a
        /// default also registered for the cell appears twice.
        /// </summary>
        public static List<ICellCustomizer> FindCellCustomizers(Guid cellId)
        {
            List<ICellCustomizer> customizers = new List<ICellCustomizer>();

            if (_cellCustomizers.ContainsKey(cellId))
            {
                customizers = new List<ICellCustomizer>(_cellCustomizers[cellId]);
            }

            customizers.AddRange(_defaultCellCustomizers);
            return customizers;
        }

        public static void RegisterControlCustomizer(Type controlType, IControlCustomizer customizer)
        {
            if (_controlCustomizers.ContainsKey(controlType.AssemblyQualifiedName) == false)
            {
                _controlCustomizers[controlType.AssemblyQualifiedName] = new List<IControlCustomizer>();
            }
            _controlCustomizers[controlType.AssemblyQualifiedName].Add(customizer);
        }

        /// <summary>
        /// Returns the registered list itself, or null when none exists, unlike the page and cell
        /// lookups, which return new lists; callers must check for null.
        /// </summary>
        public static List<IControlCustomizer> FindControlCustomizers(Type controlType)
        {
            List<IControlCustomizer> customizers = null;

            if (_controlCustomizers.ContainsKey(controlType.AssemblyQualifiedName))
            {
                customizers = _controlCustomizers[controlType.AssemblyQualifiedName];
            } 
            return customizers;
        }

        public static void RegisterConverter(Type type, IConverter converter)
        {
            // Assignment, not Add, so a later registration for the same type replaces the earlier
            // converter.
            _converters[type.AssemblyQualifiedName] = converter;
        }

        public static IConverter FindConverter(Type type)
        {
            // Any type without its own converter falls back to DefaultConverter.
            IConverter converter = DefaultConverter;
            if (_converters.ContainsKey(type.AssemblyQualifiedName))
            {
                converter = _converters[type.AssemblyQualifiedName];
            }
            return converter;
        }

        public static void RegisterControl(Type type)
        {
            // GetCustomAttribute returns null when the type lacks ControlAttribute, which makes
            // the next line throw NullReferenceException. Dictionary.Add throws ArgumentException
            // if the identifier and version are already registered.
            var attr = type.GetTypeInfo().GetCustomAttribute<ControlAttribute>();
            _controls.Add(GetIdentifier(attr.Identifier, attr.Version), type);
        }

        public static Type FindControl(string identifier, int version)
        {
            var concatenatedIdentifier = GetIdentifier(identifier, version);
            if (_controls.ContainsKey(concatenatedIdentifier))
            {
                return _controls[concatenatedIdentifier];
            }
            // Lookups never fall back to another version: only the exact identifier and version
            // pair matches.
            throw new Exception($"No control found with identifier {concatenatedIdentifier}. Use Tortezo.RegisterControl to register your own controls.");
        }

        public static void RegisterPage(Type type)
        {
            var attr = type.GetTypeInfo().GetCustomAttribute<PageAttribute>();
            var types = type.GenericTypeArguments.Select(t => t.FullName).ToArray();

            // As with controls, a missing PageAttribute or a repeated identifier and version
            // throws here.
            _pages.Add(GetIdentifier(attr.Identifier, attr.Version), type);
        }

        public static Type FindPage(string identifier, int version)
        {
            var concatenatedIdentifier = GetIdentifier(identifier, version);
            if (_pages.ContainsKey(concatenatedIdentifier))
            {
                return _pages[concatenatedIdentifier];
            }
            throw new Exception($"No page found with identifier {concatenatedIdentifier}. Use Tortezo.RegisterPage to register your own pages.");
        }

        private static void FillGlobalContext(Components.Application application, DisplayTarget target)
        {
            // Overwrites these two keys on every LoadApp and leaves other entries in place.
            GlobalContext["BackgroundColor"] = Color.Blue;
            GlobalContext["StartupPageId"] = target.StartupPageId;
        }

        private static string GetIdentifier(string identifier, int version)
        {
            return identifier + "-v" + version.ToString();
        }

        /// <summary>
        /// Example: with StartupPageId empty or not parseable as a Guid, the id of the target's
        /// first page is returned; the FormatException from new Guid is swallowed. First throws if
        /// the target has no pages.
        /// </summary>
        public static Guid GetStartupPageId()
        {
            Guid startupPage = DisplayTarget.Pages.First().Id;
            if (string.IsNullOrWhiteSpace(DisplayTarget.StartupPageId) == false)
            {
                try
                {
                    startupPage = new Guid(DisplayTarget.StartupPageId);
                }
                catch (Exception e)
                {

                }
            }
            return startupPage;
        }
    }
}
