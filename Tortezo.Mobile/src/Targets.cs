/*
 * Helpers over an application's display targets. Choosing the target for the current device is
 * delegated to a service, and pages are looked up by id within a target and then, if not found
 * there, up its chain of parent targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tortezo.Mobile.Components;
namespace Tortezo.Mobile
{
    public static class Targets
    {

        public static DisplayTarget SelectBestTargetForCurrentDevice(List<DisplayTarget> targets)
        {
            return Tortezo.Mobile.Services.DisplayTargetSelectorService.SelectBestTargetForCurrentDevice(targets);
        }

        /// <summary>
        /// Returns null when the page has no parent id or the parent target is missing. When the
        /// page has a ParentPageId, the target must have a ParentDisplayTargetId, because its Value
        /// is read without a check.
        /// </summary>
        public static Tortezo.Mobile.Components.Page FindParentPage(Tortezo.Mobile.Components.Application app, DisplayTarget target,Tortezo.Mobile.Components.Page page)
        {
            Tortezo.Mobile.Components.Page parentPage = null;
            if (page.ParentPageId != null)
            {
                var parentTarget = app.Targets.FirstOrDefault(t => t.Id == target.ParentDisplayTargetId.Value);
                if (parentTarget != null)
                {
                    parentPage = parentTarget.Pages.FirstOrDefault(p => p.Id == page.ParentPageId.Value);
                }
            }
            return parentPage;
        }

        public  static Tortezo.Mobile.Components.Page FindPageWithId(Tortezo.Mobile.Components.Application app, DisplayTarget target,Guid pageId)
        {
            Tortezo.Mobile.Components.Page page = null;
            // A page also matches when it names pageId as its parent, so a page derived from
            // pageId in this target is returned before any parent target is searched.
            page = target.Pages.FirstOrDefault(p => p.Id == pageId || (p.ParentPageId.HasValue && p.ParentPageId.Value == pageId));
            if(page == null)
            {
                if (target.ParentDisplayTargetId != null)
                {
                    var parentTarget = app.Targets.FirstOrDefault(t => t.Id == target.ParentDisplayTargetId.Value);
                    if (parentTarget != null)
                    {
                        // Each call climbs one parent target, and null comes back once no ancestor
                        // holds a matching page.
                        page = FindPageWithId(app, parentTarget, pageId);
                    }
                }
            }
            Services.Logger.Debug("FindPageWithId pageId " + pageId.ToString() + " page found : " + page?.Id.ToString());
            return page;
        }
    }
}
