using System;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Settings of the search bar. The text searches the referenced ISearchable control, unless
    /// TextChanged is set, which then handles every change instead.
    /// </summary>
    public class SearchBarViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName = "Placeholder", Order = 1)]
        public string Placeholder { get; set; }

        [PropertyAttribute(DisplayName = "Placeholder Color", Order = 2, DefaultValue = "#222222")]
        public Color PlaceholderColor { get; set; }

        [PropertyAttribute(DisplayName = "Text Color", Order = 3, DefaultValue = "#000000")]
        public Color TextColor { get; set; }

        [PropertyAttribute(DisplayName = "Cancel Button Color", Order = 4, DefaultValue = "#000000")]
        public Color CancelButtonColor { get; set; }

        [PropertyAttribute(DisplayName = "Searchable Control", Order = 5)]
        public ControlReference SearchableControlReference { get; set; }

        public EventHandler<TextChangedEventArgs> TextChanged { get; set; }
    }
}
