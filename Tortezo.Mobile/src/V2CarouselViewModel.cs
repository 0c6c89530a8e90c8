/*
 * Carousel view model made of plain auto-properties, each tagged with a display name and an Order.
 * The Orders group them as carousel settings (1 to 7), then loader (8, 9) and status (10 to 12).
 * The class only stores values and has no logic of its own.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System;
using System.Collections;
namespace Tortezo.Mobile
{
    
    public class V2CarouselViewModel : ControlViewModel
    {
        /// <summary>
        /// An IList, where the collection, grid and list view models take an IEnumerable, so items
        /// here can be reached by position.
        /// </summary>
        [PropertyAttribute(DisplayName ="Carousel - Items Source",Order = 1)]
        // list of objects
        public IList ItemsSource { get; set; }

        [PropertyAttribute(DisplayName = "Carousel - Cell Template", Order = 2)]
        // cell template
        public PageReference CellPageReference { get; set; }

        /// <summary>
        /// SelectedIndex and SelectedItem are independent auto-properties; nothing here keeps them
        /// in step with each other or with ItemsSource.
        /// </summary>
        [PropertyAttribute(DisplayName = "Carousel - Selected Index", Order = 3)]
        public int SelectedIndex { get; set; }

        [PropertyAttribute(DisplayName = "Carousel - Selected Item", Order = 4)]
        public object SelectedItem { get; set; }

        [PropertyAttribute(DisplayName = "Carousel - Item Tapped Action",Order = 5)]
        public Action ItemTappedAction { get; set; }

        /// <summary>
        /// The attribute gives true, but a new instance holds false until a value is assigned.
        /// </summary>
        [PropertyAttribute(DisplayName = "Carousel - Show Space between Items", Order = 6, DefaultValue = true)]
        public bool ShowSpaceBetweenItems { get; set; }

        [PropertyAttribute(DisplayName = "Carousel - Animate Selection Changed", Order = 7, DefaultValue = false)]
        public bool AnimateSelectionChanged { get; set; }

        /*
         * Loader properties
         */
        [PropertyAttribute(DisplayName = "Loader - Visibility", Order = 8, DefaultValue = false)]
        public bool ShowLoader { get; set; }
        [PropertyAttribute(DisplayName = "Loader - Color", Order = 9)]
        public Color LoaderColor { get; set; }

        /*
         * Status properties
         */
        [PropertyAttribute(DisplayName = "Status - Text", Order = 10)]
        public string Status { get; set; }
        [PropertyAttribute(DisplayName = "Status - Visibility", Order = 11 , DefaultValue = false)]
        public bool ShowStatus { get; set; }
        [PropertyAttribute(DisplayName = "Status - Color", Order = 12)]
        public Color StatusColor { get; set; }

    }

}
