/*
 * Declares the view models for content, master-detail and tabbed pages; the latter two add page
 * references that their pages render as children.
 */
using Tortezo.Mobile.Components;

namespace Tortezo.Mobile {
    public class ContentPageViewModel : PageViewModel {
        public ContentPageViewModel() { }
    }

    public class MasterDetailPageViewModel : PageViewModel {
        public MasterDetailPageViewModel() { }

        /// <summary>
        /// MasterDetailPage dereferences this without a null check, so it must be set.
        /// </summary>
        [Tortezo.Mobile.Attributes.Property]
        public PageReference MasterPageReference { get; set; }
        /// <summary>
        /// This is optional: when it is null or resolves to no page, MasterDetailPage builds a
        /// ContentPage from its own controls instead.
        /// </summary>
        [Tortezo.Mobile.Attributes.Property]
        public PageReference DetailPageReference { get; set; }
    }

    public class TabbedPageViewModel : PageViewModel {
        public TabbedPageViewModel() { }

        /// <summary>
        /// TabbedPage adds tabs in order from Tab1 to Tab5 and skips any null reference, so at most
        /// five tabs exist.
        /// </summary>
        [Tortezo.Mobile.Attributes.Property]
        public PageReference Tab1Reference { get; set; }
        [Tortezo.Mobile.Attributes.Property]
        public PageReference Tab2Reference { get; set; }
        [Tortezo.Mobile.Attributes.Property]
        public PageReference Tab3Reference { get; set; }
        [Tortezo.Mobile.Attributes.Property]
        public PageReference Tab4Reference { get; set; }
        [Tortezo.Mobile.Attributes.Property]
        public PageReference Tab5Reference { get; set; }

    }
}
