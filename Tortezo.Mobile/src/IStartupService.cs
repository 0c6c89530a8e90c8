/*
 * Startup steps: asynchronous navigation to home and pre-rendering of pages.
 */
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public interface IStartupService
    {
        Task NavigateToHome();

        void PreRenderPages();
    }
}
