// Stand-in for the Android host: Android.Content (contexts, intents, receivers, service
// connections) with Android.Content.PM and Android.Content.Res.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    /// <summary>
    /// What every activity, service and application can reach. Each context holds its own
    /// Resources.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string BluetoothService = "bluetooth";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string SensorService = "sensor";
        public const string VibratorService = "vibrator";

        public virtual Resources Resources { get; } = new Resources();

        public virtual AssetManager Assets => default;

        /// <summary>
        /// The phone's package manager, which knows the one app installed.
        /// </summary>
        public virtual PackageManager PackageManager => PackageManager.Installed;

        public virtual string PackageName => PackageManager.Package;

        public virtual ContentResolver ContentResolver => default;

        /// <summary>
        /// The phone's system services: one of each for the whole process, whichever context asks.
        /// </summary>
        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>
        {
            [BluetoothService] = new Android.Bluetooth.BluetoothManager(),
            [LocationService] = new Android.Locations.LocationManager(),
            [NotificationService] = new Android.App.NotificationManager(),
            [SensorService] = new Android.Hardware.SensorManager(),
            [VibratorService] = new Vibrator()
        };

        /// <summary>
        /// The system service registered under name (LocationService, NotificationService, ...);
        /// null for another name.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return SystemServices.TryGetValue(name, out Java.Lang.Object service) ? service : null;
        }

        public virtual void StartActivity(Intent intent)
        {
        }

        /// <summary>
        /// The app's running services, one per service class, and the binder each gave its first
        /// client (Android asks a service for its binder once and hands it to every client); the
        /// started ones and the bound clients, which keep a service alive.
        /// </summary>
        private static readonly Dictionary<Type, Android.App.Service> RunningServices = new Dictionary<Type, Android.App.Service>();
        private static readonly Dictionary<Type, IBinder> Binders = new Dictionary<Type, IBinder>();
        private static readonly HashSet<Type> StartedServices = new HashSet<Type>();
        private static readonly List<(Type type, IServiceConnection conn)> Connections = new List<(Type, IServiceConnection)>();
        private static int _startId;

        /// <summary>
        /// Starts the service of the intent's class on the main thread, as Android does: made with
        /// its parameterless constructor when it is not running yet, then OnStartCommand.
        /// </summary>
        public virtual ComponentName StartService(Intent service)
        {
            if (!IsService(service.ComponentType))
                return null;
            Looper.MainLooper.Post(() =>
            {
                StartedServices.Add(service.ComponentType);
                RunService(service.ComponentType).OnStartCommand(service, default, ++_startId);
            });
            return new ComponentName();
        }

        /// <summary>
        /// Stops the service of the intent's class; as on Android, it is destroyed once no client
        /// is bound to it.
        /// </summary>
        public virtual bool StopService(Intent service)
        {
            if (!IsService(service.ComponentType))
                return false;
            Looper.MainLooper.Post(() =>
            {
                StartedServices.Remove(service.ComponentType);
                DestroyIfUnused(service.ComponentType);
            });
            return true;
        }

        /// <summary>
        /// Unbinds conn; a service neither started nor bound any more is destroyed.
        /// </summary>
        public virtual void UnbindService(IServiceConnection conn)
        {
            Looper.MainLooper.Post(() =>
            {
                foreach (var bound in Connections.FindAll(c => c.conn == conn))
                {
                    Connections.Remove(bound);
                    DestroyIfUnused(bound.type);
                }
            });
        }

        public virtual ComponentName StartForegroundService(Intent service) => StartService(service);

        /// <summary>
        /// Binds conn to the service of the intent's class (made first, with Bind.AutoCreate): on
        /// the main thread, conn.OnServiceConnected gets the binder of the service's OnBind.
        /// </summary>
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            if (!IsService(service.ComponentType))
                return false;
            Looper.MainLooper.Post(() =>
            {
                if (!RunningServices.ContainsKey(service.ComponentType) && (flags & Bind.AutoCreate) == 0)
                    return;
                var running = RunService(service.ComponentType);
                if (!Binders.TryGetValue(service.ComponentType, out IBinder binder))
                    Binders[service.ComponentType] = binder = running.OnBind(service);
                Connections.Add((service.ComponentType, conn));
                conn.OnServiceConnected(new ComponentName(), binder);
            });
            return true;
        }

        private static bool IsService(Type type)
        {
            return type != null && typeof(Android.App.Service).IsAssignableFrom(type);
        }

        /// <summary>
        /// The running service of that class, made when it is not running yet (main thread only).
        /// </summary>
        private static Android.App.Service RunService(Type type)
        {
            if (!RunningServices.TryGetValue(type, out var running))
                RunningServices[type] = running = (Android.App.Service)Activator.CreateInstance(type);
            return running;
        }

        private static void DestroyIfUnused(Type type)
        {
            if (StartedServices.Contains(type) || Connections.Exists(c => c.type == type) || !RunningServices.Remove(type, out var running))
                return;
            Binders.Remove(type);
            running.OnDestroy();
        }
    }

    public class ContextWrapper : Context
    {
    }

    /// <summary>
    /// An action, an optional data URI and extras kept in a Bundle.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        private Bundle _extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        /// <summary>
        /// Null until an extra is put, as on Android.
        /// </summary>
        public Bundle Extras => _extras;

        /// <summary>
        /// The component class given to the (Context, Type) constructor.
        /// </summary>
        public Type ComponentType { get; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetPackage(string packageName) => this;

        public Intent SetType(string type) => this;

        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, long value) => Put(name, value);

        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public bool HasExtra(string name)
        {
            return _extras != null && _extras.Values.ContainsKey(name);
        }

        public static Intent CreateChooser(Intent target, string title) => default;

        private Intent Put(string name, object value)
        {
            if (_extras == null)
                _extras = new Bundle();
            _extras.Values[name] = value;
            return this;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);

        void OnServiceDisconnected(ComponentName name);
    }

    public sealed class ComponentName : Java.Lang.Object
    {
    }

    public class ContentResolver : Java.Lang.Object
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum LaunchMode
    {
        SingleTop = 1,
        SingleInstance = 3
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    /// <summary>
    /// The package manager of a phone with one app installed, described by the host from the app's
    /// manifest: its package, version code and launch activity.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Installed = new PackageManager();

        public static string Package { get; set; }

        public static int VersionCode { get; set; }

        /// <summary>
        /// The activity whose intent filter is MAIN/LAUNCHER.
        /// </summary>
        public static Type LaunchActivity { get; set; }

        public Intent GetLaunchIntentForPackage(string packageName) => new Intent(null, LaunchActivity);

        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo { VersionCode = VersionCode };
    }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; set; }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// Resources of a context: its display metrics and configuration, and lookups by id or name.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// 0 when no resource has that name.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => default;

        public int GetDimensionPixelSize(int id) => default;

        public bool GetBoolean(int id) => default;

        /// <summary>
        /// The attribute values of the activity's style, as the host packaged them.
        /// </summary>
        public class Theme : Java.Lang.Object
        {
            private readonly Dictionary<int, int> _values = new Dictionary<int, int>();

            /// <summary>
            /// Gives the attribute resid a dimension, as an item of the style does (called by the
            /// host).
            /// </summary>
            public void SetDimension(int resid, int value, ComplexUnitType unit)
            {
                _values[resid] = TypedValue.ComplexDimension(value, unit);
            }

            /// <summary>
            /// False when the theme does not define the attribute.
            /// </summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                if (!_values.TryGetValue(resid, out int data))
                    return false;
                outValue.Data = data;
                return true;
            }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; }
    }

    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2
    }

    public class AssetManager : Java.Lang.Object
    {
    }
}
