/*
 * Describes a display target: device kind, target operating systems, width and height, startup and
 * loading page ids, and its pages. ComputeIdentifier joins the device, the sorted OS names and the
 * size into one underscore-separated key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tortezo.Mobile.Components
{
	public class DisplayTarget
    {
        #region Known Device Constants
        /// <summary>
        /// Candidate values for TargetedDevice and TargetedOS; those properties are free strings,
        /// so nothing here restricts them to these values.
        /// </summary>
        public const string DevicePhone = "phone";
        public const string DeviceTablet = "tablet";
        public const string DeviceWebSite = "web";
        public const string OSAndroid = "android";
        public const string OSiOS = "ios";
        public const string OSWinPhone = "wp";
        #endregion
        public Guid Id
        {
            get;
            set;
        }
        public Guid? ParentDisplayTargetId
        {
            get;
            set;
        }
        public string StartupPageId
        {
            get;
            set;
        }
        public string LoadingPageId
        {
            get;
            set;
        }

        public List<Page> Pages { get; set; }
        public string TargetedDevice
        {
            get;
            set;
        }
        public List<string> TargetedOS
        {
            get;
            set;
        }
        public int Width
        {
            get;
            set;
        }
        public int Height
        {
            get;
            set;
        }

        /// <summary>
        /// Marked Obsolete, so any use raises a compiler warning.
        /// </summary>
        [Obsolete]
        public string NavigationBarBackgroundColor
        {
            get;
            set;
        }


        [Obsolete]
        public string NavigationBarTextColor
        {
            get;
            set;
        }

        /// <summary>
        /// Sorting the OS names makes the key independent of list order: device "phone", OS
        /// ["ios","android"] and 320 by 480 give "phone_android_ios_320_480". A null or empty OS
        /// list gives "phone_320_480", and a null device becomes an empty segment, as in
        /// "_320_480".
        /// </summary>
        public string ComputeIdentifier()
        {
            if (TargetedOS != null && TargetedOS.Count > 0)
            {
                var supportedOS = string.Join("_", TargetedOS.OrderBy(t => t));
                return $"{TargetedDevice}_{supportedOS}_{Width}_{Height}";
            }
            else
            {
                return $"{TargetedDevice}_{Width}_{Height}";
            }
        }

        public DisplayTarget()
        {
            Pages = new List<Page>();
        }
    }
}
