/*
 * Base view model for grids. PropertyAttribute settings give the cell template page, the column
 * count, the row height, the tap action and a pull-to-refresh switch. ShowLoader, ShowStatus and
 * Status are runtime state, and each raises OnPropertyChanged on every assignment. The subclasses
 * in this document supply the items.
 */
using System;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class GridViewModel : ControlViewModel
    {
        /// <summary>
        /// Orders 100 to 104 are set well above the Order 1 that the subclasses use for their item
        /// source.
        /// </summary>
        [PropertyAttribute(DisplayName = "Cell Template", Order = 100)]
        public PageReference CellPageReference { get; set; }
        /// <summary>
        /// Defaults to 3 columns, and RowHeight below defaults to 90.
        /// </summary>
        [PropertyAttribute(DisplayName = "Columns", DefaultValue = 3, Order = 101)]
        public int Columns { get; set; }
        [PropertyAttribute(DisplayName = "Row height", DefaultValue = 90, Order = 102)]
        public int RowHeight { get; set; }
        [PropertyAttribute(DisplayName = "Item tapped action", Order = 103)]
        public Action ItemTappedAction { get; set; }
        /// <summary>
        /// Defaults to true, so pull-to-refresh stays on unless it is turned off.
        /// </summary>
        [PropertyAttribute(DisplayName = "Enable Pull-to-Refresh", DefaultValue = true, Order = 104)]
        public bool EnablePullToRefresh { get; set; }

        private bool _showLoader;

        public bool ShowLoader
        {
            get { return _showLoader; }
            set
            {
                _showLoader = value;
                OnPropertyChanged("ShowLoader");
            }
        }

        private bool _showStatus;

        public bool ShowStatus
        {
            get { return _showStatus; }
            set
            {
                _showStatus = value;
                OnPropertyChanged("ShowStatus");
            }
        }

        private string _status;

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }
    }
}
