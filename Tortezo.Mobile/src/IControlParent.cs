/*
 * Container of child controls with a shared Context and Bounds, a relayout call, child lookup by
 * Guid and a view model type name.
 */
using System;
using System.Collections.Generic;

namespace Tortezo.Mobile
{
    public interface IControlParent
    {
        List<Control> Controls { get; set; }
        object Context { get; set; }
        void ForceLayout();
        Control FindControlById(Guid id);

        string GetViewModelType();

        Xamarin.Forms.Rectangle Bounds { get; set; }
    }
}
