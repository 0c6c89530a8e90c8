/*
 * Renders the controls of a template page into an absolute layout and runs the view model's Action
 * on a tap. Rendering uses the view model's TemplateContext when it is set, and otherwise the
 * control's own context. OnBoundsChanged renders the template from scratch each time. ForceLayout
 * re-renders the existing controls and runs when TemplateContext changes. Controls holds the
 * rendered children for FindControlById, and view-model-type lookups go to the parent.
 */
using Tortezo.Mobile.Attributes;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.usercontrol", 1, "User Control", true, "#e1c1c1")]
    public class UserControl : Control, IControlParent
    {
        private Xamarin.Forms.AbsoluteLayout _layout;
        private TapGestureRecognizer _tapGestureRecognizer;

        [ViewModel]
        public UserControlViewModel ViewModel { get; set; }
        public List<Control> Controls { get; set; }
        public Rectangle Bounds { get; set; }

        public UserControl()
        {
            this.Controls = new List<Control>();
        }

        protected override Xamarin.Forms.View CreateView()
        {
            this._layout = new Xamarin.Forms.AbsoluteLayout();
            return this._layout;
        }

        public Control FindControlById(System.Guid id)
        {
            // Matches only a control's own Id, unlike the scroll view's lookup, which also accepts
            // a parent id.
            return this.Controls.FirstOrDefault(c => c.Id == id);
        }

        protected override void OnContextChanged(object context)
        {
            // The recognizer and the PropertyChanged handler of an earlier context change are
            // removed first, so a repeated context change (a page's ForceLayout) adds none twice.
            this._layout.GestureRecognizers.Remove(this._tapGestureRecognizer);
            this._tapGestureRecognizer = new TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command((a) =>
                {
                    // The Action receives this control and ActionContext; a tap with no Action
                    // does nothing.
                    if (this.ViewModel.Action != null)
                    {
                        this.ViewModel.Action.Execute(this, this.ViewModel.ActionContext);
                    }
                })
            };
            this._layout.GestureRecognizers.Add(this._tapGestureRecognizer);

            this.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            var page = this.ViewModel.Template.GetPage();
            // Controls is cleared before rendering, so FindControlById sees only the children of
            // this render.
            this.Controls.Clear();

            // A null TemplateContext falls back to the control's own context; ForceLayout uses the
            // same rule.
            var currentContext = this.ViewModel.TemplateContext ?? this.Context;

            TortezoMobile.Renderer.RenderComponentControlsToLayout(
                parent: this,
                controls: page.Controls,
                layout: this._layout,
                context: currentContext);
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a TemplateContext change triggers a re-render; other property changes are
            // ignored.
            if (e.PropertyName == "TemplateContext")
            {
                this.ForceLayout();
            }
        }

        public void ForceLayout()
        {
            var currentContext = this.ViewModel.TemplateContext ?? this.Context;
            TortezoMobile.Renderer.RenderControlsToLayout(this.Controls, this._layout, currentContext);
        }

        public string GetViewModelType()
        {
            return this.Parent.GetViewModelType();
        }
    }
}
