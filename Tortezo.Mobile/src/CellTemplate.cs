/*
 * Turns a component page into a reusable list cell. The template is built from a Components.Page,
 * taking its controls, its bounds and a background colour whose alpha comes from the page's
 * BackgroundOpacity property. Each TemplateViewCell clones the template, rebuilding controls,
 * constraints and property entries, so every cell owns its own definitions. GetView renders those
 * definitions into controls, and BindContext later renders them with the row's binding context.
 * GetView must run before BindContext or ForceLayout because both use the layout it creates, and
 * ForceLayout also needs Cell, which only Clone sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tortezo.Mobile.Components;
using Xamarin.Forms;
using Page = Tortezo.Mobile.Components.Page;

namespace Tortezo.Mobile
{
    public class CellTemplate : IControlParent, IDisposable
    {
        /// <summary>
        /// Null until GetView creates it; BindContext and ForceLayout depend on it.
        /// </summary>
        private AbsoluteLayout _layout;
        
        
        /// <summary>
        /// For a page-based template this is the page's own Controls list itself, not a copy.
        /// </summary>
        public List<Tortezo.Mobile.Components.Control> ComponentsControls { get; set; }
        public Rectangle Bounds { get; set; }
        /// <summary>
        /// Filled by GetView with one rendered control per definition; FindControlById searches
        /// this list.
        /// </summary>
        public List<Control> Controls { get; set; }
        public object Context { get; set; }
        public Color BackgroundColor { get;  set; }
        public Components.Page ComponentsPage { get; set; }

        /// <summary>
        /// Used by Clone; it starts with empty lists and no page, bounds or background colour.
        /// </summary>
        public CellTemplate(object context)
        {
            Context = context;
            ComponentsControls = new List<Tortezo.Mobile.Components.Control>();
            Controls = new List<Control>();
        }

        public CellTemplate(object context, Components.Page page, Rectangle bounds)
        {
            Bounds = bounds;
            Context = context;
            ComponentsPage = page;
            ComponentsControls = page.Controls;
            Controls = new List<Control>();
            // With a null or empty page colour, BackgroundColor keeps its default value.
            if (!string.IsNullOrEmpty(page.BackgroundColor))
            {
                // Alpha starts at 0, so a page with a colour but no BackgroundOpacity value gets a
                // fully transparent background.
                double alpha = 0;
                Property bgAlphaProperty = page.Properties.FirstOrDefault(p => p.Name == "BackgroundOpacity");
                if (bgAlphaProperty != null && bgAlphaProperty.Value != null)
                {
                    // This is an unboxing cast, so the stored Value must be a boxed double.
                    alpha = (double)bgAlphaProperty.Value;
                }
                Color bgcolor = Color.FromHex(page.BackgroundColor);
				// Only R, G and B are kept from the hex colour, and the alpha is replaced. For
				// example, "#ff0000" with BackgroundOpacity 0.5 becomes red at half opacity.
				bgcolor = new Color(bgcolor.R, bgcolor.G, bgcolor.B, alpha);
				BackgroundColor = bgcolor;
            }
        }

        public View GetView()
        {
            // Clearing first means each call replaces the rendered controls instead of appending
            // to them, and each call also creates a fresh layout.
            Controls.Clear();
            _layout = new AbsoluteLayout();
            _layout.BackgroundColor = BackgroundColor;
            foreach (var control in ComponentsControls)
            {
                // The template is passed as the parent; the rendered controls are collected in
                // Controls and handed to the layout later in BindContext.
                var view = TortezoMobile.Renderer.RenderComponentControl(control, this);
                Controls.Add(view);
            }

            return _layout;
        }


        public TemplateViewCell Cell { get; set; }

    public CellTemplate Clone(TemplateViewCell cell)
    {
        // Created with the context-only constructor, so ComponentsControls starts as a new list
        // separate from the source page's list.
        CellTemplate ct = new CellTemplate(Context);
		ct.BackgroundColor = BackgroundColor;
		ct.ComponentsPage = ComponentsPage;
        ct.Cell = cell;
        ct.Bounds = new Rectangle(Bounds.X,Bounds.Y,Bounds.Width,Bounds.Height);
        foreach (var componentsControl in ComponentsControls)
        {
            // Each definition is rebuilt with fresh Constraint objects, so constraint changes in
            // one cell do not reach the template or other cells.
            Tortezo.Mobile.Components.Control c = new Tortezo.Mobile.Components.Control()
            {
                Name = componentsControl.Name,
                HeightConstraint = Clone(componentsControl.HeightConstraint),
                Id = componentsControl.Id,
                Identifier = componentsControl.Identifier,
                Version = componentsControl.Version,
                WidthConstraint = Clone(componentsControl.WidthConstraint),
                XConstraint = Clone(componentsControl.XConstraint),
                YConstraint = Clone(componentsControl.YConstraint)
            };
            // Each property entry is recreated, so the copy's Properties list can change without
            // affecting the source control.
            foreach (var property in componentsControl.Properties)
            {
                c.Properties.Add(new Property()
                {
                    Value = property.Value,
                    Binding = property.Binding,
                    Type = property.Type,
                    Name = property.Name
                });
            }
            ct.ComponentsControls.Add(c);
        }

        return ct;

    }

    public Control FindControlById(Guid id)
    {
        // Matches a control whose own Id equals id or whose parent control id equals it, and
        // returns the first match in list order or null. Every control checked must have a
        // non-null ComponentsControl.
        return Controls.FirstOrDefault(c => c.Id == id || ( c.ComponentsControl.ParentControlId.HasValue && c.ComponentsControl.ParentControlId.Value == id));
    }

    public void BindContext(object context)
    {
        // Renders the controls built by GetView into _layout using the given context.
        TortezoMobile.Renderer.RenderControlsToLayout(Controls, _layout, context);
    }

    private Tortezo.Mobile.Components.Constraint Clone(Tortezo.Mobile.Components.Constraint c)
    {
        return new Tortezo.Mobile.Components.Constraint()
        {
            Constant = c.Constant,
            ParentHeight = c.ParentHeight,
            ParentWidth = c.ParentWidth,
            RelativeToControlId = c.RelativeToControlId,
            HorizontalPosition = c.HorizontalPosition,
            VerticalPosition = c.VerticalPosition,
        };
    }

    /// <summary>
    /// Cell is set only by Clone, so this is meant for templates owned by a TemplateViewCell.
    /// </summary>
    public void ForceLayout()
    {
        Cell.ForceUpdateSize();
        _layout.ForceLayout();
    }

    public class TemplateViewCell : ViewCell
    {
        private CellTemplate _cellTemplate;

        public TemplateViewCell(CellTemplate cellTemplate, object context, Action<object> cellClicked = null)
        {
            // The clone is linked back to this cell, which ForceLayout needs; GetView then builds
            // the cell's view from the clone.
            _cellTemplate = cellTemplate.Clone(this);
            View = _cellTemplate.GetView();

            if (cellClicked != null)
            {
                // The cell's BindingContext is read when the tap happens, so the callback gets the
                // current row item, not the context passed to this constructor.
                Command tapCommand = new Command( () =>
                {
                    cellClicked(BindingContext);
                });
                View.GestureRecognizers.Add(new TapGestureRecognizer(){Command = tapCommand});
            }

        }

        protected override void OnBindingContextChanged()
        {
                // A null binding context is ignored entirely, including the base call, so nothing
                // is rebound.
                if (BindingContext != null)
                {
                    base.OnBindingContextChanged();
                    _cellTemplate.BindContext(BindingContext);
                    // Runs after BindContext, so customisation sees the controls already rendered
                    // with this item.
                    Renderer.CustomizeCell(_cellTemplate.ComponentsPage, _cellTemplate, this, BindingContext);
                }
        }
    }


    /// <summary>
    /// Requires ComponentsPage to be set, as it is by the page constructor and by Clone.
    /// </summary>
    public string GetViewModelType()
    {
        return ComponentsPage.PageViewModelType;
    }

    /// <summary>
    /// Only drops references. Any later call to GetView, BindContext or FindControlById on this
    /// template will fail.
    /// </summary>
    public void Dispose()
    {
        ComponentsControls = null;
        Controls = null;
        Context = null;
        _layout = null;
    }
    }
}
