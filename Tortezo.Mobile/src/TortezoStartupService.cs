using System.Threading.Tasks;
using static Tortezo.Mobile.Services;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Default startup: the startup page of the display target replaces the splash screen, with
    /// its constraints computed beforehand.
    /// </summary>
    public class TortezoStartupService : IStartupService
    {
        public virtual Task NavigateToHome()
        {
            TortezoMobile.Navigate(TortezoMobile.GetStartupPageId(), TortezoSettings.StartupPageSettings.StartupPageContext, true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Computes the startup page's constraints for the screen, less the status and navigation
        /// bars when the bar is opaque, as Page.ComputeBounds does.
        /// </summary>
        public virtual void PreRenderPages()
        {
            double height = DisplayService.GetHeight();
            if (TortezoMobile.Application != null && !TortezoMobile.Application.BarTranslucent)
            {
                height = height - DisplayService.GetStatusBarHeight() - DisplayService.GetNavigationBarHeight();
            }
            TortezoMobile.PreRenderer.PreComputePageConstraints(TortezoMobile.GetStartupPageId(), DisplayService.GetWidth(), height);
        }
    }
}
