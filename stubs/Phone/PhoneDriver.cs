// Stand-in for the phone and its OS: what Android does for the app. It gives the app a storage
// folder and the servers' address, starts DrareTra.Mobile.Droid.MainActivity on its main thread,
// runs that thread until the app is idle, shows the screen (Screen.cs) and carries out what a
// person does (tap, type, pick, drag, answer, back) and what comes from outside (gps, ble, push, open).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Activity = Android.App.Activity;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Util;
using DrareTra.Mobile;
using DrareTra.Mobile.Droid;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using Tortezo.Mobile;
using Tortezo.Mobile.Droid;

namespace DrareTra.Phone
{
    /// <summary>
    /// One phone with the app on it. Start and Command must be called from one thread, which
    /// becomes the phone's main thread.
    /// </summary>
    public sealed class PhoneDriver
    {
        /// <summary>
        /// The line that ends every screen the phone prints.
        /// </summary>
        public const string EndMarker = ">";

        /// <summary>
        /// Longest wait for the app to become idle after a command.
        /// </summary>
        public static TimeSpan IdleCap = TimeSpan.FromSeconds(15);

        /// <summary>
        /// How long background work must stay still before the app counts as idle.
        /// </summary>
        private static readonly TimeSpan QuietPeriod = TimeSpan.FromMilliseconds(150);

        /// <summary>
        /// The quiet period while more timers are pending than when the app was last idle: the
        /// app may be waiting on a short delay (Task.Delay) before going on.
        /// </summary>
        private static readonly TimeSpan TimerQuietPeriod = TimeSpan.FromSeconds(1);

        /// <summary>
        /// The picture the camera and the gallery give: a camera-sized PNG (1600 x 1200, a blue
        /// disc on orange).
        /// </summary>
        private static byte[] Photo()
        {
            using (var picture = new SKBitmap(1600, 1200))
            using (var canvas = new SKCanvas(picture))
            using (var paint = new SKPaint { Color = new SKColor(0x1E, 0x64, 0xC8), IsAntialias = true })
            {
                canvas.Clear(new SKColor(0xF0, 0x8C, 0x28));
                canvas.DrawCircle(800, 600, 450, paint);
                using (var data = picture.Encode(SKEncodedImageFormat.Png, 100))
                    return data.ToArray();
            }
        }

        /// <summary>
        /// How long new timers may keep the thread pool busy before they count as the app's own:
        /// a timer that keeps firing (a clock on the screen) is no work that ends.
        /// </summary>
        private static readonly TimeSpan RepeatingTimerPeriod = TimeSpan.FromSeconds(3);

        private long _timers = long.MaxValue;

        /// <summary>
        /// Thread-pool threads at work when the app was last idle (none before it starts, so the
        /// start-up's own worker counts).
        /// </summary>
        private int _workers = 0;

        private readonly List<string> _notes = new List<string>();
        private readonly PageTracker _pages = new PageTracker();
        private Screen _screen;
        private int _openedShown;

        /// <summary>
        /// startIntent: the intent that starts MainActivity (e.g. a tapped notification's); null
        /// for the launcher's.
        /// </summary>
        public PhoneDriver(string serverUrl, string storage, Intent startIntent = null)
        {
            ServerUrl = serverUrl.TrimEnd('/');
            Storage = storage;
            _startIntent = startIntent;
        }

        private readonly Intent _startIntent;

        /// <summary>
        /// The servers the app talks to, e.g. "http://127.0.0.1:41234".
        /// </summary>
        public string ServerUrl { get; }

        /// <summary>
        /// The app's storage folder (its documents folder); the phone's log is phone.log in it.
        /// </summary>
        public string Storage { get; }

        public string LogFile => Path.Combine(Storage, "phone.log");

        public MainActivity Activity { get; private set; }

        /// <summary>
        /// Points the app at the servers and its storage, starts MainActivity as Android would,
        /// and returns the first screen once the app is idle.
        /// </summary>
        public string Start()
        {
            Directory.CreateDirectory(Storage);
            Log.Logcat = new StreamWriter(LogFile, true) { AutoFlush = true };
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => Log.Debug("phone", "crash: " + e.ExceptionObject);

            var server = new Uri(ServerUrl);
            StartupBusiness.Scheme = server.Scheme;
            StartupBusiness.StudioHostName = server.Authority;
            App.AuthScheme = server.Scheme;
            App.AuthHostName = server.Authority;
            WS.Scheme = server.Scheme;
            WS.Hostname = server.Authority;
            EPNSClient.API_URL = ServerUrl;
            AggregatorCache.Scheme = server.Scheme;
            VMLogin.GoogleProfileUrl = ServerUrl + "/plus/v1/people/me?access_token=";
            FileIOSync.BaseFolder = Storage;
            FileIO.BaseFolder = Storage;
            var photo = Path.Combine(Storage, "DCIM", "photo.png");
            Directory.CreateDirectory(Path.GetDirectoryName(photo));
            File.WriteAllBytes(photo, Photo());
            Tortezo.Mobile.Droid.MediaPicker.PicturePath = photo;
            // The phone's owner at Facebook and Google: one per storage folder.
            var owner = Regex.Replace(Path.GetFileName(Storage).ToLowerInvariant(), "[^a-z0-9]", "");
            Xamarin.Auth.Presenters.OAuthLoginPresenter.NextUser = owner.Length == 0 ? "user" : owner.Substring(Math.Max(0, owner.Length - 8));
            Xamarin.Forms.Forms.UserStoreFolder = Path.Combine(Storage, "UserStore");
            // The app installed, as DrareTra.Mobile.Droid's AndroidManifest.xml describes it, and this phone's id.
            Android.Content.PM.PackageManager.Package = "draretra.mobile.droid";
            Android.Content.PM.PackageManager.VersionCode = 1;
            Android.Content.PM.PackageManager.LaunchActivity = typeof(MainActivity);
            Android.Provider.Settings.Secure.Values[Android.Provider.Settings.Secure.AndroidId] = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(Storage))).Substring(0, 16).ToLowerInvariant();

            Looper.PrepareMainLooper();
            HttpWatch.Start();
            Activity = new MainActivity();
            if (_startIntent != null)
                Activity.Intent = _startIntent;
            // The activity's theme, MainTheme of DrareTra.Mobile.Droid Resources/values/styles.xml.
            Activity.Theme.SetDimension(Tortezo.Mobile.Droid.Resource.Attribute.actionBarSize, 56, ComplexUnitType.Dip);
            Run(() => Activity.PerformCreate(null));
            // TortezoMobile.Init (in App's constructor) has made the registry; no page is rendered
            // before the main looper runs.
            TortezoMobile.RegisterPageCustomizer(_pages);
            WaitUntilIdle();
            return Show();
        }

        /// <summary>
        /// Carries out one command line, waits until the app is idle and returns what the phone
        /// prints: notes, then the screen, then the end marker. Null for quit.
        /// </summary>
        public string Command(string line)
        {
            var words = (line ?? "quit").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0].ToLowerInvariant() : "screen";
            var rest = words.Length > 1 ? words[1].Trim() : "";
            Log.Debug("phone", "command: " + line);
            try
            {
                switch (verb)
                {
                    case "quit":
                        return null;
                    case "screen":
                        break;
                    case "tap":
                        Tap(rest);
                        break;
                    case "type":
                        Type(rest);
                        break;
                    case "pick":
                        Pick(rest);
                        break;
                    case "drag":
                        Drag(rest);
                        break;
                    case "answer":
                        Answer(rest);
                        break;
                    case "back":
                        Back();
                        break;
                    case "gps":
                        Gps(rest);
                        break;
                    case "ble":
                        Ble(rest);
                        break;
                    case "bluetooth":
                        Bluetooth(rest);
                        break;
                    case "push":
                        Push(rest);
                        break;
                    case "open":
                        Open(rest);
                        break;
                    default:
                        _notes.Add("unknown command: " + verb + " (tap N, type N TEXT, pick N ROW, drag N ROW LAT LON, answer BUTTON, back, gps LAT LON, ble ADDRESS NAME HEXRECORD RSSI, bluetooth on|off, push JSON, open URI, screen, quit)");
                        break;
                }
            }
            catch (FormatException e)
            {
                _notes.Add(verb + ": " + e.Message);
            }
            WaitUntilIdle();
            return Show();
        }

        #region A person

        private Screen.Shown Control(string number)
        {
            if (!int.TryParse(number, out int n) || _screen.Control(n) == null)
                throw new FormatException("no control " + number + " on the screen");
            if (Activity.Popups.Count > 0)
                throw new FormatException("a popup is open: answer it first");
            return _screen.Control(n);
        }

        private void Tap(string rest)
        {
            var control = Control(rest);
            if (control.Tap == null)
            {
                _notes.Add("tap: " + control.Kind + " " + rest + (control.Pick != null ? " has rows: pick " + rest + " ROW" : " does nothing when tapped"));
                return;
            }
            Run(control.Tap);
        }

        private void Type(string rest)
        {
            var words = rest.Split(' ', 2);
            var control = Control(words[0]);
            if (control.Type == null)
                throw new FormatException(control.Kind + " " + words[0] + " takes no typing");
            Run(() => control.Type(words.Length > 1 ? words[1] : ""));
        }

        private void Pick(string rest)
        {
            var words = rest.Split(' ', 2);
            var control = Control(words[0]);
            if (control.Pick == null)
                throw new FormatException(control.Kind + " " + words[0] + " has no rows");
            if (words.Length < 2 || !int.TryParse(words[1], out int row) || row < 1 || row > control.Rows)
                throw new FormatException("no row " + (words.Length > 1 ? words[1] : "") + " in " + control.Kind + " " + words[0] + " (rows 1.." + control.Rows + ")");
            Run(() => control.Pick(row - 1));
        }

        /// <summary>
        /// Drags pin ROW of map N to LAT LON and lets it go, on a map whose pins are draggable.
        /// </summary>
        private void Drag(string rest)
        {
            var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 4 || !double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat) || !double.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double lon))
                throw new FormatException("drag N ROW LAT LON, e.g. drag 4 2 45.76 4.83");
            var control = Control(words[0]);
            if (control.Drag == null)
                throw new FormatException(control.Kind + " " + words[0] + " has no pins to drag");
            if (!int.TryParse(words[1], out int row) || row < 1 || row > control.Rows)
                throw new FormatException("no pin " + words[1] + " on " + control.Kind + " " + words[0] + " (pins 1.." + control.Rows + ")");
            Run(() => control.Drag(row - 1, new Xamarin.Forms.Maps.Position(lat, lon)));
        }

        private void Answer(string button)
        {
            var popup = Activity.Popups.LastOrDefault();
            if (popup == null)
                throw new FormatException("no popup is open");
            var pressed = popup.Buttons.FirstOrDefault(b => string.Equals(b.Trim(), button, StringComparison.OrdinalIgnoreCase));
            if (pressed == null)
                throw new FormatException("the popup has no button " + button + " (" + string.Join(", ", popup.Buttons) + ")");
            Run(() => popup.Answer(pressed));
        }

        /// <summary>
        /// The back key: it dismisses an open popup, else goes to the activity.
        /// </summary>
        private void Back()
        {
            var popup = Activity.Popups.LastOrDefault();
            if (popup != null)
                Run(() => popup.Answer(popup.Cancel));
            else
                Run(Activity.OnBackPressed);
        }

        #endregion

        #region The world

        private void Gps(string rest)
        {
            var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2 || !double.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat) || !double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double lon))
                throw new FormatException("gps LAT LON, e.g. gps 45.76 4.83");
            var manager = (LocationManager)Activity.GetSystemService(Context.LocationService);
            var fix = new Location(LocationManager.GpsProvider) { Latitude = lat, Longitude = lon, Accuracy = 5 };
            int listeners = manager.SetTestProviderLocation(LocationManager.GpsProvider, fix);
            _notes.Add("gps: " + Listeners(listeners) + " (kept as the last known fix)");
        }

        private void Ble(string rest)
        {
            var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 4 || !int.TryParse(words[3], out int rssi))
                throw new FormatException("ble ADDRESS NAME HEXRECORD RSSI, e.g. ble AA:BB:CC:DD:EE:FF Sensor 0201061AFF4C00 -60");
            byte[] record;
            try
            {
                record = Convert.FromHexString(words[2]);
            }
            catch (FormatException)
            {
                throw new FormatException("HEXRECORD must be hex digits, two per byte");
            }
            var adapter = ((BluetoothManager)Activity.GetSystemService(Context.BluetoothService)).Adapter;
            _notes.Add("ble: " + Listeners(adapter.ReceiveAdvertisement(words[0], words[1], record, rssi)));
        }

        /// <summary>
        /// The phone's Bluetooth switched on or off in its settings.
        /// </summary>
        private void Bluetooth(string rest)
        {
            var adapter = ((BluetoothManager)Activity.GetSystemService(Context.BluetoothService)).Adapter;
            if (rest == "on")
                adapter.Enable();
            else if (rest == "off")
                adapter.Disable();
            else
                throw new FormatException("bluetooth on|off");
            _notes.Add("bluetooth: " + rest);
        }

        /// <summary>
        /// A push as the push service sends it ({"title", "text", "payload"}): a RECEIVE broadcast
        /// with these extras, to the app's receiver whose [IntentFilter] takes it.
        /// </summary>
        private void Push(string json)
        {
            var intent = Extras(json, new Intent(GcmService.ACTION_RECEIVE));
            var receiverType = new[] { typeof(MainActivity).Assembly, typeof(TortezoMainActivity).Assembly }
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
            if (receiverType == null)
            {
                _notes.Add("push: no listener (no receiver of the app takes " + intent.Action + ")");
                return;
            }
            _notes.Add("push: " + receiverType.Name);
            Run(() => ((BroadcastReceiver)System.Activator.CreateInstance(receiverType)).OnReceive(Application.Context, intent));
        }

        /// <summary>
        /// The tap on a notification: it leaves the shade if it cancels itself, and its intent
        /// goes to the running activity it names (OnNewIntent).
        /// </summary>
        private void OpenNotification(int id)
        {
            var shade = (NotificationManager)Activity.GetSystemService(Context.NotificationService);
            var notification = shade.Shown[id];
            if ((notification.Flags & NotificationFlags.AutoCancel) != 0)
                shade.Cancel(id);
            var intent = notification.ContentIntent?.Intent;
            if (intent == null || intent.ComponentType != Activity.GetType() || Activity.IsFinishing)
            {
                _notes.Add("notification: " + (intent?.ComponentType?.Name ?? "nothing") + " is not running (the phone started with --intent-extras starts the app from a notification)");
                return;
            }
            _notes.Add("notification: " + intent.ComponentType.Name + ".OnNewIntent");
            Activity.PerformNewIntent(intent);
        }

        /// <summary>
        /// Puts the members of a JSON object on intent as string extras (other values as their
        /// JSON text), as the push service and the notification pass them.
        /// </summary>
        public static Intent Extras(string json, Intent intent)
        {
            JObject extras;
            try
            {
                extras = JObject.Parse(json);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new FormatException("a JSON object is expected, e.g. {\"title\":\"Hello\",\"text\":\"Body\",\"payload\":{\"k\":\"v\"}}: " + e.Message);
            }
            foreach (var extra in extras.Properties())
                intent.PutExtra(extra.Name, extra.Value.Type == JTokenType.String ? (string)extra.Value : extra.Value.ToString(Newtonsoft.Json.Formatting.None));
            return intent;
        }

        /// <summary>
        /// A link opened on the phone: the app's activity whose [IntentFilter] takes its scheme
        /// (and path) starts with an ACTION_VIEW intent carrying it.
        /// </summary>
        private void Open(string uri)
        {
            // Android's parts of a link: scheme ":" ["//" authority] path ["?" query].
            var parts = Regex.Match(uri, "^([^:/?#]+):(//[^/?#]*)?([^?#]*)");
            if (!parts.Success)
                throw new FormatException("open URI, e.g. open garsatra://guides");
            string scheme = parts.Groups[1].Value, path = parts.Groups[3].Value;
            var activityType = new[] { typeof(MainActivity).Assembly, typeof(TortezoMainActivity).Assembly }
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttributes<IntentFilterAttribute>().Any(f =>
                    f.DataSchemes != null && f.DataSchemes.Contains(scheme) && (f.DataPath == null || f.DataPath == path)));
            if (activityType == null)
            {
                _notes.Add("open: no listener (no activity of the app takes " + scheme + ": links)");
                return;
            }
            var activity = (Activity)System.Activator.CreateInstance(activityType);
            activity.Intent = new Intent(Intent.ActionView).SetData(Android.Net.Uri.Parse(uri));
            _notes.Add("open: " + activityType.Name);
            Run(() => activity.PerformCreate(null));
        }

        private static string Listeners(int count)
        {
            return count == 0 ? "no listener" : count == 1 ? "1 listener" : count + " listeners";
        }

        #endregion

        #region Main thread

        /// <summary>
        /// Runs work on the main thread as Android would; an exception the app lets through is
        /// shown and logged (on a phone the app would crash).
        /// </summary>
        private void Run(System.Action work)
        {
            try
            {
                work();
            }
            catch (Exception e)
            {
                _notes.Add("app error: " + e.GetType().Name + ": " + e.Message);
                Log.Debug("phone", "app error: " + e);
            }
        }

        /// <summary>
        /// Runs the main looper until the app is idle: nothing left on the main thread's queue
        /// (timers and animation frames included), no request in flight, no startup page loading,
        /// no more thread-pool threads at work than at the last idle, and the thread pool still for
        /// a quiet period (longer while new timers are pending, unless they have kept it busy for
        /// RepeatingTimerPeriod). Gives up after IdleCap.
        /// </summary>
        public void WaitUntilIdle()
        {
            var looper = Looper.MainLooper;
            var total = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            var newTimers = new Stopwatch();
            long completed = -1;
            while (total.Elapsed < IdleCap)
            {
                bool ran = false;
                while (RunOne())
                    ran = true;
                if (looper.MessageCount == 0)
                {
                    // What the renderers do when the screen changes: pages appear and disappear.
                    Run(Activity.UpdateScreen);
                    ran |= looper.MessageCount > 0;
                }
                long timers = System.Threading.Timer.ActiveCount;
                _timers = Math.Min(_timers, timers);
                if (timers <= _timers)
                    newTimers.Reset();
                else if (!newTimers.IsRunning)
                    newTimers.Start();
                else if (newTimers.Elapsed >= RepeatingTimerPeriod)
                    _timers = timers;
                ThreadPool.GetMaxThreads(out int maxWorkers, out _);
                ThreadPool.GetAvailableThreads(out int freeWorkers, out _);
                int workers = maxWorkers - freeWorkers;
                _workers = Math.Min(_workers, workers);
                long nowCompleted = ThreadPool.CompletedWorkItemCount;
                bool busy = ran || looper.MessageCount > 0 || HttpWatch.InFlight > 0 || StartupLoading() || ThreadPool.PendingWorkItemCount > 0 || nowCompleted != completed || workers > _workers;
                completed = nowCompleted;
                if (busy)
                    quiet.Restart();
                else if (quiet.Elapsed >= (timers > _timers ? TimerQuietPeriod : QuietPeriod))
                {
                    _timers = timers;
                    Log.Debug("phone", "idle after " + total.ElapsedMilliseconds + " ms");
                    return;
                }
                looper.WaitForMessage(TimeSpan.FromMilliseconds(10));
            }
            // What still runs now (a loop of the app, a repeating timer) no longer counts as new.
            _timers = System.Threading.Timer.ActiveCount;
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int free, out _);
            _workers = max - free;
            _notes.Add("the app is still busy after " + IdleCap.TotalSeconds + " s");
        }

        /// <summary>
        /// The startup page is on the screen with its loader running: the app is still being
        /// fetched and loaded.
        /// </summary>
        private static bool StartupLoading()
        {
            var page = (Xamarin.Forms.Application.Current?.MainPage as Xamarin.Forms.NavigationPage)?.CurrentPage as Tortezo.Mobile.StartupPage;
            return ((page?.Content as Xamarin.Forms.Layout)?.BindingContext as Tortezo.Mobile.StartupPageViewModel)?.ShowLoader == true;
        }

        private bool RunOne()
        {
            bool ran = true;
            Run(() => ran = Looper.MainLooper.RunOne());
            return ran;
        }

        #endregion

        /// <summary>
        /// Notes, the screen and the end marker, each line ended by a newline.
        /// </summary>
        private string Show()
        {
            var text = new StringBuilder();
            lock (Xamarin.Forms.Forms.OpenedUris)
            {
                foreach (var uri in Xamarin.Forms.Forms.OpenedUris.Skip(_openedShown))
                    _notes.Add("opened: " + uri);
                _openedShown = Xamarin.Forms.Forms.OpenedUris.Count;
            }
            foreach (var note in _notes)
                text.Append("! ").Append(note).Append('\n');
            _notes.Clear();
            _screen = new Screen(Activity, _pages, OpenNotification);
            foreach (var line in _screen.Lines)
                text.Append(line).Append('\n');
            text.Append(EndMarker).Append('\n');
            return text.ToString();
        }
    }

    /// <summary>
    /// Counts the HTTP requests in flight, from HttpClient's diagnostic events.
    /// </summary>
    internal sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        private static int _inFlight;
        private static bool _started;

        public static int InFlight => Volatile.Read(ref _inFlight);

        public static void Start()
        {
            if (_started)
                return;
            _started = true;
            DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref _inFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref _inFlight);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }
    }
}
