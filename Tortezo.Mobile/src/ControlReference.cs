/*
 * Holds a control id and resolves it by asking the given parent's FindControlById.
 */
using System;

namespace Tortezo.Mobile
{
  public class ControlReference
    {
        public Guid ControlId { get; set; }

        public Control GetControl(IControlParent page)
        {
            return page.FindControlById(ControlId);
        }

    }
}
