/*
 * NavigationPage subclass that adds only two pass-through constructors.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage() : base() { }
        public CustomNavigationPage(Xamarin.Forms.Page root) : base(root) { }
    }
}
