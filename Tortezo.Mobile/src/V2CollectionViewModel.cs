/*
 * Collection view model made of auto-properties with display names and Orders 1 to 14. They cover
 * the items and cell template, layout and selection settings, a tap action, then loader and status
 * settings. It stores values only.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
namespace Tortezo.Mobile
{
    
    public class V2CollectionViewModel : ControlViewModel
    {
        /// <summary>
        /// Any IEnumerable is accepted, so no count or index access can be assumed from this
        /// property.
        /// </summary>
        [PropertyAttribute(DisplayName ="Collection View - Items Source",Order = 1)]
        // list of objects
        public IEnumerable ItemsSource { get; set; }

        [PropertyAttribute(DisplayName = "Collection View - Cell Template", Order = 2)]
        // cell template
        public PageReference CellPageReference { get; set; }


        [PropertyAttribute(DisplayName = "Collection View - Flow Direction", Order = 3)]
        public FlowDirection FlowDirection { get; set; }

        /// <summary>
        /// Alignment and expansion are stored apart, while a Xamarin.Forms LayoutOptions combines a
        /// LayoutAlignment with an expands flag. Building one needs HorizontalOptions paired with
        /// HorizontalExpands, or VerticalOptions with VerticalExpands.
        /// </summary>
        [PropertyAttribute(DisplayName = "Collection View - Horizontal Options",Order = 4)]
        public LayoutAlignment HorizontalOptions { get; set; }

        [PropertyAttribute(DisplayName = "Collection View - Horizontal expands",Order = 5)]
        public bool HorizontalExpands { get; set; }

        [PropertyAttribute(DisplayName = "Collection View - Vertical Options",Order = 6)]
        public LayoutAlignment VerticalOptions { get; set; }

        [PropertyAttribute(DisplayName ="Collection View - Vertical expands",Order = 7)]
        public bool VerticalExpands { get; set; }

        /// <summary>
        /// Xamarin.Forms SelectionMode; with no attribute default, a new instance holds the enum's
        /// zero value, None.
        /// </summary>
        [PropertyAttribute(DisplayName = "Collection View - Selection Mode", Order = 8)]
        public SelectionMode SelectionMode { get; set; }

        [PropertyAttribute(DisplayName = "Collection View - Item Tapped Action",Order = 9)]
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
