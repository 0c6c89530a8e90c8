/*
 * Screen metrics source: width, height and bar heights, plus an event raised when the orientation
 * changes.
 */
using System;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public interface IDisplayService
    {
        event EventHandler OnOrientationChanged;

        double GetWidth();
        double GetHeight();

        double GetNavigationBarHeight();
        double GetStatusBarHeight();
        double GetTabsHeight();
    }
}
