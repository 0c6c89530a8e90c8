/*
 * Container view model with one property, the content to show, of type ContainerView.Content.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class V2ContainerViewModel : ControlViewModel
    {
        [PropertyAttribute("Content", 1, null, null)]
        public ContainerView.Content ContentPage { get; set; }
    }
}
