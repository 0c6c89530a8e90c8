/*
 * Keeps one shared object per service type in a lock-guarded dictionary and hands the objects out
 * through typed static properties. Each property looks its type up on every read, so it sees later
 * replacements. Platform code registers first; Init then creates a framework default only for
 * types that are still empty, so it never overwrites a platform registration. Types with no
 * default in Init, such as ILogger, IGeolocator or IAnalytics, stay null until something registers
 * them. Two ILogger extension methods give shorthand for debug messages and exceptions.
 */
using System;
using System.Collections.Generic;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Service locator: one instance per interface type. The platform registers its services
    /// before TortezoMobile.Init, Init only fills what is still missing, and the app may replace
    /// any of them afterwards.
    /// </summary>
    public static partial class Services
    {
        /// <summary>
        /// Keyed by the exact type passed to RegisterService. Get&lt;T&gt; looks up typeof(T)
        /// alone, so an object registered under its class is not found when asking for an interface
        /// it implements.
        /// </summary>
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        /// <summary>
        /// Registering again for the same type replaces the earlier instance.
        /// </summary>
        public static void RegisterService(Type serviceType, object instance)
        {
            lock (_services)
            {
                // Registering null stores null, which Get treats as missing, so a later Init fills
                // that slot with its default.
                _services[serviceType] = instance;
            }
        }

        /// <summary>
        /// Returns null when nothing is registered for T.
        /// </summary>
        public static T Get<T>() where T : class
        {
            lock (_services)
            {
                object service;
                _services.TryGetValue(typeof(T), out service);
                // The as cast gives null rather than throwing when the stored object is not a T.
                return service as T;
            }
        }

        /// <summary>
        /// Registers the framework defaults for every service that is still missing.
        /// </summary>
        public static void Init()
        {
            RegisterIfMissing<Files>(() => new Files());
            RegisterIfMissing<AggregatorCache>(() => new AggregatorCache());
            RegisterIfMissing<IDisplayTargetSelectorService>(() => new TortezoDisplayTargetSelector());
            RegisterIfMissing<IFontsService>(() => new TortezoFontsService());
            RegisterIfMissing<IDistanceFormatterService>(() => new TortezoDistanceFormatterService());
            RegisterIfMissing<IViewModelActivator>(() => new TortezoViewModelActivator());
            RegisterIfMissing<IStartupService>(() => new TortezoStartupService());
            RegisterIfMissing<INavigationService>(() => new TortezoNavigationService());
            RegisterIfMissing<IPushNotifications>(() => new TortezoPushNotifications());
        }

        private static void RegisterIfMissing<T>(Func<T> create) where T : class
        {
            // create runs only when the slot is empty, so no default is constructed when the
            // platform has already supplied one.
            if (Get<T>() == null)
            {
                RegisterService(typeof(T), create());
            }
        }

        #region Services

        public static ILogger Logger => Get<ILogger>();
        public static IFileIOSync FileIOSync => Get<IFileIOSync>();
        public static Files Files => Get<Files>();
        public static AggregatorCache AggregatorCache => Get<AggregatorCache>();
        public static ICryptography Cryptography => Get<ICryptography>();
        public static IDisplayService DisplayService => Get<IDisplayService>();
        public static IDisplayTargetSelectorService DisplayTargetSelectorService => Get<IDisplayTargetSelectorService>();
        public static IFontsService FontsService => Get<IFontsService>();
        public static IDistanceFormatterService DistanceFormatterService => Get<IDistanceFormatterService>();
        public static IGeolocator Geolocator => Get<IGeolocator>();
        public static ILanguageService LanguageService => Get<ILanguageService>();
        public static INavigationService NavigationService => Get<INavigationService>();
        public static IStartupService StartupService => Get<IStartupService>();
        public static IViewModelActivator ViewModelActivator => Get<IViewModelActivator>();
        public static IPermissionsService PermissionsService => Get<IPermissionsService>();
        public static IShare Share => Get<IShare>();
        public static IPushNotifications PushNotifications => Get<IPushNotifications>();
        public static IAnalytics Analytics => Get<IAnalytics>();

        #endregion

        #region Logger

        public static void Debug(this ILogger logger, string message)
        {
            logger.Log(LogLevel.Debug, message);
        }

        public static void Log(this ILogger logger, Exception ex)
        {
            // The exception is logged at Warning level as its message and stack trace joined by a
            // space.
            logger.Log(LogLevel.Warning, ex.Message + " " + ex.StackTrace);
        }

        #endregion
    }
}
