/*
 * Navigates to a page by Guid with an optional context and replacement of the current screen, or
 * goes back.
 */
using System;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public interface INavigationService
    {
        void Navigate(Guid pageId, object context = null, bool replaceCurrentScreen = false);
        bool GoBack(Xamarin.Forms.Page page);
    }
}
