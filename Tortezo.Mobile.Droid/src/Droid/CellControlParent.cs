/*
 * Serves as the control parent for controls hosted in a cell. It holds the child controls, finds
 * one by id (the first match, or null when none matches) and reports the view-model type of the
 * page the cell belongs to. ForceLayout has an empty body, so layout requests to this parent
 * change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tortezo.Mobile.Droid
{
    public class CellControlParent : IControlParent
    {
        public List<Control> Controls { get; set; }

        public object Context { get; set; }

        public Xamarin.Forms.Rectangle Bounds { get; set; }

        private Components.Page _page;

        public CellControlParent(object context, Components.Page page)
        {
            _page = page;

            Context = context;
            Controls = new List<Control>();
        }

        public Control FindControlById(Guid id)
        {
            return Controls.FirstOrDefault(c => c.Id == id);
        }

        public void ForceLayout()
        {
        }

        public string GetViewModelType()
        {
            return _page.PageViewModelType;
        }
    }
}
