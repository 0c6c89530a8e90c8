/*
 * Base settings for list controls: cell template page, row height, tap action, separator, caching
 * strategy, pull-to-refresh and row sizing, each marked with a PropertyAttribute. Orders 1 and 6
 * are left unused here. Subclasses in this code use them: AggregatorListViewViewModel puts its
 * data source at 1 and distance ordering at 6, and ObjectsListViewModel puts Items at 1.
 * ShowLoader, ShowStatus and Status carry no attribute and raise PropertyChanged, so they hold
 * runtime view state that a bound list can follow.
 */
using Tortezo.Mobile.Attributes;
using System;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ListViewViewModel : ControlViewModel
    {
        private bool _showLoader;
        private bool _showStatus;
        private string _status;

        /// <summary>
        /// The cell template is a page reference, so each row's layout is defined as a page.
        /// </summary>
        [PropertyAttribute(DisplayName = "Cell Template", Order = 2)]
        public PageReference CellPageReference { get; set; }

        [PropertyAttribute(DisplayName = "Row height", Order = 3, DefaultValue = 90)]
        public int RowHeight { get; set; }

        /// <summary>
        /// The framework's Action (not a System.Action), executed with the tapped item.
        /// </summary>
        [PropertyAttribute(DisplayName = "Item tapped action", Order = 4)]
        public Action ItemTappedAction { get; set; }


        [PropertyAttribute(DisplayName = "Separator color", Order = 5, DefaultValue = "#000000")]
        public Color SeparatorColor { get; set; }

        [PropertyAttribute(DisplayName = "Hide separator", Order = 7, DefaultValue = false)]
        public bool HideSeparator { get; set; }

        [PropertyAttribute(DisplayName = "Auto navigate", Order = 8, DefaultValue = false)]
        public bool AutoNavigate { get; set; }

        /// <summary>
        /// RetainElement makes Xamarin.Forms create a cell for each item instead of recycling
        /// cells.
        /// </summary>
        [PropertyAttribute(DisplayName = "Caching Strategy", Order = 9, DefaultValue = ListViewCachingStrategy.RetainElement)]
        public ListViewCachingStrategy CachingStrategy { get; set; }

        [PropertyAttribute(DisplayName = "Enable Pull-to-Refresh", Order = 10, DefaultValue = true)]
        public bool EnablePullToRefresh { get; set; }

        [PropertyAttribute(DisplayName = "Auto Size Rows", Order = 11, DefaultValue = false)]
        public bool AutoSizeRows { get; set; }

        /// <summary>
        /// These three properties are not settings. They notify on every set, even when the value
        /// does not change.
        /// </summary>
        public bool ShowLoader
        {
            get
            {
                return _showLoader;
            }
            set
            {
                _showLoader = value;
                OnPropertyChanged("ShowLoader");
            }
        }

        public bool ShowStatus
        {
            get
            {
                return _showStatus;
            }
            set
            {
                _showStatus = value;
                OnPropertyChanged("ShowStatus");
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }
    }
}
