/*
 * Pinch-to-zoom control that renders a referenced page's controls into an AbsoluteLayout inside a
 * PinchToZoomContainer, acting as their parent. CreateView must run first, as it creates the
 * layouts and the Controls list. OnContextChanged then loads the content and, on size changes,
 * either lays it out again or reloads it. FindControlById searches the loaded controls.
 */
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [ControlAttribute("tortezo.zoomcontainer",1,"Zoom Container",selectable:true,editorColor:"#854930")]
    public class ZoomContainer : Control, IControlParent
    {
        private PinchToZoomContainer _container;
        private AbsoluteLayout _content;
        [ViewModelAttribute]
        public ZoomContainerViewModel ViewModel { get; set; }
        public List<Control> Controls { get; set; }
        public object Context { get; set; }
        public Rectangle Bounds { get; set; }
        protected override View CreateView()
        {
            _content = new AbsoluteLayout();
            _container = new PinchToZoomContainer(_content);
            Controls = new List<Control>();
            return _container;
        }

        protected override void OnContextChanged(object context)
        {
            Context = context;
            _container.BackgroundColor = Color.Transparent;
            // With OptimizeRenderer the page is rendered once and size changes only force a
            // layout; otherwise every size change disposes and renders all child controls again.
            if (ViewModel.OptimizeRenderer)
            {
                LoadContent(context);
                _container.SizeChanged += (sender, e) => {
                    ForceLayout();
                };
            }
            else
            {
                _container.SizeChanged += (sender, e) =>
                {
                    LoadContent(context);
                };
            }
           
        }

        protected void LoadContent(object context)
        {
            // Existing children are disposed and cleared before rendering, so repeated loads do
            // not stack controls; a null reference or page leaves the layout empty.
            Device.BeginInvokeOnMainThread(() =>
            {

                foreach (var c in Controls)
                {
                    c.Dispose();
                }
                Controls.Clear();
                _content.BackgroundColor = Color.Transparent;
                if (ViewModel.PageReference != null)
                {
                    var page = ViewModel.PageReference.GetPage();
                    if (page != null)
                    {
                        TortezoMobile.Renderer.RenderComponentControlsToLayout(page.Controls, this, _content, context);
                    }
                }
            });
        }

        public Control FindControlById(Guid id)
        {
            return Controls.FirstOrDefault(c =>
            {
                // A control matches by its own Id or when its ParentControlId equals id; the first
                // match in Controls wins, and null is returned if none matches.
                return c.Id == id || (c.ComponentsControl.ParentControlId != null && c.ComponentsControl.ParentControlId.Value == id);
            });
        }
        public void ForceLayout()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_content != null)
                {
                    _content.ForceLayout();
                }
            });
        }
        public string GetViewModelType()
        {
            return Parent.GetViewModelType();
        }
    }
}
