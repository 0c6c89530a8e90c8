/*
 * Describes one layout constraint as plain data: a constant, the parent's width and height, and
 * optionally another control it is relative to, plus a vertical and a horizontal side.
 */
using System;

namespace Tortezo.Mobile.Components
{
    /// <summary>
    /// The four members line up with Control's XConstraint, YConstraint, WidthConstraint and
    /// HeightConstraint.
    /// </summary>
    public enum ConstraintType
    {
        X,
        Y,
        Width,
        Height
    }

    public enum VerticalPosition
    {
        Bottom,
        Top
    }
    
    public  enum HorizontalPosition
    {
        Left,
        Right
    }


	public class Constraint
    {
        public double Constant
        {
            get;
            set;
        }
        public double ParentHeight
        {
            get;
            set;
        }
        public double ParentWidth
        {
            get;
            set;
        }
        /// <summary>
        /// Null when the constraint refers to no other control.
        /// </summary>
        public Guid? RelativeToControlId
        {
            get;
            set;
        }
        public VerticalPosition? VerticalPosition
         {
             get;
             set;
         }
         public HorizontalPosition? HorizontalPosition
         {
             get;
             set;
         }
        
        public Constraint()
        {
            
        }
    }
}
