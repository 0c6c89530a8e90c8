/*
 * Computes absolute X, Y, width and height for every control of a page from its declared
 * constraints and caches each result by control id. PreComputePageConstraints finds the page for
 * TortezoMobile.Application and TortezoMobile.DisplayTarget, so both must be set first, and then
 * hands each control to PreComputeControl. PreComputeControl returns a cached entry if there is
 * one; otherwise it resolves the four constraints through PreComputeConstraint and stores the
 * result. When a constraint refers to another control, PreComputeConstraint calls back into
 * PreComputeControl, so the referenced control is computed first whatever its position in the
 * page's list.
 */
using System;
using System.Collections.Generic;
using Tortezo.Mobile.Components;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System.Linq;
using ConstraintType = Tortezo.Mobile.Components.ConstraintType;

namespace Tortezo.Mobile
{
    public class PreRenderer
    {
        /// <summary>
        /// Cache shared by all pages and keyed only by control id, so a control keeps its first
        /// computed values even if a later pass uses other parent sizes.
        /// </summary>
        public Dictionary<Guid, ComputedConstraints> _computeds;

        public PreRenderer()
        {
            _computeds = new Dictionary<Guid, ComputedConstraints>();
        }

        /// <summary>
        /// Returns null for a control whose page has not been pre-computed yet.
        /// </summary>
        public ComputedConstraints GetComputedConstraints(Guid controlId)
        {
            ComputedConstraints computedConstraints = null;
            if(_computeds.ContainsKey(controlId))
            {
                computedConstraints = _computeds[controlId];
            }
            return computedConstraints;
        }

        public void PreComputePageConstraints(Guid pageId, double parentWidth, double parentHeight)
        {
            var page = Targets.FindPageWithId(TortezoMobile.Application, TortezoMobile.DisplayTarget, pageId);
            foreach (var control in page.Controls)
            {
                PreComputeControl(parentWidth, parentHeight, page, control);
            }
        }

        private ComputedConstraints PreComputeControl(double parentWidth, double parentHeight, Components.Page page, Components.Control control)
        {
            ComputedConstraints computedConstraint = null;
            // An early return here serves both the page loop and the recursive calls from
            // PreComputeConstraint, so a control referenced by several others is computed once.
            if(_computeds.ContainsKey(control.Id))
            {
                return _computeds[control.Id];
            }
            var x = PreComputeConstraint(parentWidth, parentHeight, page, control, ConstraintType.X);
            var y = PreComputeConstraint(parentWidth, parentHeight, page, control, ConstraintType.Y);
            var width = PreComputeConstraint(parentWidth, parentHeight, page, control, ConstraintType.Width);
            var height = PreComputeConstraint(parentWidth, parentHeight, page, control, ConstraintType.Height);
            computedConstraint = new ComputedConstraints()
            {
                X = x,
                Y = y,
                Width = width,
                Height = height
            };
            _computeds.Add(control.Id, computedConstraint);

            return computedConstraint;
        }

        public double PreComputeConstraint(double parentWidth, double parentHeight, Components.Page page, Components.Control control, ConstraintType type)
        {
            double constraintValue = -1;
            Components.Constraint constraint = null;
            switch (type)
            {
                case ConstraintType.X:
                    constraint = control.XConstraint;
                    break;
                case ConstraintType.Y:
                    constraint = control.YConstraint;
                    break;
                case ConstraintType.Width:
                    constraint = control.WidthConstraint;
                    break;
                case ConstraintType.Height:
                    constraint = control.HeightConstraint;
                    break;
            }
            // Relative constraints scale the referenced control's own computed size, not the
            // parent's size. For Width and Height that is the whole value; for X and Y the
            // referenced control's origin is added, plus its far edge when anchored Right or
            // Bottom.
            if (constraint.RelativeToControlId.HasValue)
            {
                // First throws InvalidOperationException when no control on the same page has the
                // referenced id.
                Components.Control relativeToControl = page.Controls.First(c => c.Id == constraint.RelativeToControlId.Value);
                var relativeToControlComputed = PreComputeControl(parentWidth, parentHeight, page, relativeToControl);


                constraintValue = constraint.Constant + (relativeToControlComputed.Width * constraint.ParentWidth) +
                    (relativeToControlComputed.Height * constraint.ParentHeight);

                switch (type)
                {
                    case ConstraintType.X:
                        // Example: a referenced control at X 50 with width 100, a Constant of 8,
                        // zero fractions and HorizontalPosition.Right gives 8 + 50 + 100 = 158.
                        constraintValue += relativeToControlComputed.X;
                        if (constraint.HorizontalPosition == HorizontalPosition.Right)
                        {
                            constraintValue += relativeToControlComputed.Width;
                        }
                        break;
                    case ConstraintType.Y:
                        constraintValue += relativeToControlComputed.Y;
                        if (constraint.VerticalPosition == VerticalPosition.Bottom)
                        {
                            constraintValue += relativeToControlComputed.Height;
                        }
                        break;
                }

            }
            else
            {
                // Example: a Constant of 10 with a ParentWidth fraction of 0.5 in a 400-wide
                // parent and a ParentHeight fraction of 0 gives 10 + 200 + 0 = 210.
                constraintValue = constraint.Constant + (parentWidth * constraint.ParentWidth) +
                    (parentHeight * constraint.ParentHeight);
            }
            return constraintValue;
        }

        /// <summary>
        /// Absolute layout values for one control, in the same units as the parent sizes passed in.
        /// </summary>
        public class ComputedConstraints
        {
            public double X { get; set; }
            public double Y { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
        }
    }
}
