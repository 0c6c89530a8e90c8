/*
 * Registers an empty ContentPage subclass under its own page identifier.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Page("tortezo.cellpage", 1)]
    public class CellPage : ContentPage
    {
        public CellPage()
        {
        }
    }
}
