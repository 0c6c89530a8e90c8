/*
 * Groups static, settable configuration into nested classes covering application id and channel,
 * stable-version updates, push token, startup page look and content, Firebase sending, and
 * master-detail menu images. The classes contain no logic; TortezoMobile.Init writes the startup
 * page group, and RestartApp reads SetStartupPage.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Process-wide settings, read by the framework. Values set before TortezoMobile.Init may be
    /// overwritten for the startup page group.
    /// </summary>
    public static class TortezoSettings
    {
        public static Guid ApplicationId { get; set; }

        public static Channel Channel { get; set; }

        public static class StableSettings
        {
            public static int Version { get; set; }

            public static bool ForceUpdate { get; set; }

            /// <summary>
            /// A public field rather than a property, set to 12 hours when the class is first used.
            /// </summary>
            public static TimeSpan UpdateDelay = TimeSpan.FromHours(12);
        }

        public static class PushSettings
        {
            public static string PushToken { get; set; }
        }

        public static class StartupPageSettings
        {
            public static ImageSource StartupPageBackground { get; set; }

            /// <summary>
            /// StatusFontSize, StatusColor and LoaderColor are set to 16 and blue by
            /// TortezoMobile.Init.
            /// </summary>
            public static double StatusFontSize { get; set; }
            public static Color StatusColor { get; set; }
            public static Color LoaderColor { get; set; }
            public static bool ShowErrorPopup { get; set; }
            /// <summary>
            /// Init sets this to an embedded resource name, resolved against the assembly of
            /// RawJSONFileAssemblyType.
            /// </summary>
            public static string RawJSONFilePath { get; set; }

            public static Type RawJSONFileAssemblyType { get; set; }

            public static Dictionary<string, string> StartupTranslate { get; set; }
            public static string StartupTranslateKey { get; set; }

            public static object StartupPageContext { get; set; }

            /// <summary>
            /// When non-null, RestartApp calls this to build the startup page instead of creating a
            /// StartupPage.
            /// </summary>
            public static Func<Xamarin.Forms.ContentPage> SetStartupPage { get; set; }
        }

        public static class Firebase
        {
            public static bool NotSend { get; set; }
        }

        public static class MasterDetailPageSettings
        {
            public static string MenuImageName { get; set; }

            public static string HomeImageName { get; set; }

            public static bool HideHomeButton { get; set; }
        }
    }
}
