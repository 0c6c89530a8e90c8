/*
 * TabbedPage subclass that adds no members beyond its base constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Tortezo.Mobile
{
    public class CustomTabbedPage : Xamarin.Forms.TabbedPage
    {
        public CustomTabbedPage() : base()
        {
        }
    }
}
