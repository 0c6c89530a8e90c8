/*
 * Holds a page id and resolves it through Targets.FindPageWithId, searching the current
 * TortezoMobile application and display target each time GetPage is called.
 */
using System;

namespace Tortezo.Mobile
{
    public class PageReference
    {
        #region Public properties

        public Guid PageId { get; set; }

        #endregion

        #region Public methods

        public Tortezo.Mobile.Components.Page GetPage()
        {
            return Targets.FindPageWithId(TortezoMobile.Application, TortezoMobile.DisplayTarget, PageId);
        }

        #endregion
    }
}
