/*
 * Grid view model of auto-properties, ordered 1 to 14. They cover items, cell and header cell
 * templates, column count and row heights, pull-to-refresh with its action, a tap action, then
 * loader and status settings. It stores values only.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
namespace Tortezo.Mobile
{
    
    public class V2GridViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName ="Grid - Items Source",Order = 1)]
        // list of objects
        public IEnumerable ItemsSource { get; set; }

        [PropertyAttribute(DisplayName = "Grid - Cell Template", Order = 2)]
        // cell template
        public PageReference CellPageReference { get; set; }

        /// <summary>
        /// A second PageReference, separate from the cell template, used for the header cell, with
        /// its own height at Order 6.
        /// </summary>
        [PropertyAttribute(DisplayName = "Grid - Header Cell Template", Order = 3)]
        public PageReference HeaderCellPageReference { get; set; }

        /// <summary>
        /// Attribute defaults give 3 columns and 90 for both row heights; a new instance holds 0 in
        /// each until a value is assigned.
        /// </summary>
        [PropertyAttribute(DisplayName = "Grid - Columns", Order = 4 , DefaultValue = 3)]
        public int Columns { get; set; }

        [PropertyAttribute(DisplayName ="Grid - Row Height", Order = 5 , DefaultValue = 90)]
        public int RowHeight { get; set; }

        [PropertyAttribute(DisplayName = "Grid - Header Row Height", Order = 6, DefaultValue = 90)]
        public int HeaderRowHeight { get; set; }

        /// <summary>
        /// Pull-to-refresh defaults to off; RefreshAction sits next to it at Order 8.
        /// </summary>
        [PropertyAttribute(DisplayName ="Grid - Enable Pull-to-Refresh",Order = 7 , DefaultValue = false)]
        public bool EnablePullToRefresh { get; set; }

        [PropertyAttribute(DisplayName = "Grid - Refresh Action",Order = 8)]
        public Action RefreshAction { get; set; }

        [PropertyAttribute(DisplayName = "Grid - Item Tapped Action",Order = 9)]
        public Action ItemTappedAction { get; set; }

        /*
         * Loader properties
         */
        [PropertyAttribute(DisplayName = "Loader - Visibility", Order = 10, DefaultValue = false)]
        public bool ShowLoader { get; set; }
        /// <summary>
        /// The loader colour and the status colour have no attribute default.
        /// </summary>
        [PropertyAttribute(DisplayName ="Loader - Color", Order =11)]
        public Color LoaderColor { get; set; }

        /*
         * Status properties
         */
        [PropertyAttribute(DisplayName ="Status - Text",Order =12)]
        public string Status { get; set; }
        [PropertyAttribute(DisplayName = "Status - Visibility",Order =13 , DefaultValue = false)]
        public bool ShowStatus { get; set; }
        [PropertyAttribute(DisplayName ="Status - Color",Order = 14)]
        public Color StatusColor { get; set; }
    }

}
