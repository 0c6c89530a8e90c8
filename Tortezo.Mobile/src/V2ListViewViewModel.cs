/*
 * List view model of auto-properties, ordered 1 to 14. They cover items, cell template, row
 * sizing, separator, caching strategy, pull-to-refresh with its action, a tap action, then loader
 * and status settings. It stores values only.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
namespace Tortezo.Mobile
{
    
    public class V2ListViewViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName ="List - Items Source", Order=1)]
        // list of objects
        public IEnumerable ItemsSource { get; set; }

        [PropertyAttribute(DisplayName = "List - Cell Template", Order = 2)]
        // cell template
        public PageReference CellPageReference { get; set; }

        /// <summary>
        /// RowHeight defaults to 90; in Xamarin.Forms, a ListView with HasUnevenRows true sizes
        /// rows by their content rather than by RowHeight.
        /// </summary>
        [PropertyAttribute(DisplayName = "List - Row Height",Order = 3, DefaultValue = 90)]
        public int RowHeight { get; set; }
        
        /// <summary>
        /// HideSeparator defaults to true, so by the attribute the separator is hidden unless
        /// changed.
        /// </summary>
        [PropertyAttribute(DisplayName ="List - Hide Separator",Order=4,DefaultValue = true)]
        public bool HideSeparator { get; set; }

        [PropertyAttribute(DisplayName = "List - AutoSize Rows", Order = 5, DefaultValue = false)]
        public bool HasUnevenRows { get; set; }

        /// <summary>
        /// Xamarin.Forms ListViewCachingStrategy defaulting to RetainElement, which creates a cell
        /// per item, whereas RecycleElement would reuse cells.
        /// </summary>
        [PropertyAttribute(DisplayName = "List - Caching Strategy", Order = 6, DefaultValue = ListViewCachingStrategy.RetainElement)]
        public ListViewCachingStrategy CachingStrategy { get; set; }

        [PropertyAttribute(DisplayName ="List - Enable Pull-to-Refresh", Order = 7, DefaultValue = false)]
        public bool EnablePullToRefresh { get; set; }

        [PropertyAttribute(DisplayName ="List - Refresh Action",Order = 8)]
        public Action RefreshAction { get; set; }

        [PropertyAttribute(DisplayName = "List - Item Tapped Action",Order = 9)]
        public Action ItemTappedAction { get; set; }

        /*
         * Loader properties
         */
        [PropertyAttribute(DisplayName = "Loader - Visibility", Order = 10, DefaultValue = false)]
        public bool ShowLoader { get; set; }
        [PropertyAttribute(DisplayName = "Loader - Color", Order = 11)]
        public Color LoaderColor { get; set; }

        /*
         * Status properties
         */
        [PropertyAttribute(DisplayName = "Status - Text", Order = 12)]
        public string Status { get; set; }
        [PropertyAttribute(DisplayName = "Status - Visibility", Order = 13 , DefaultValue = false)]
        public bool ShowStatus { get; set; }
        [PropertyAttribute(DisplayName = "Status - Color", Order = 14)]
        public Color StatusColor { get; set; }
    }

}
