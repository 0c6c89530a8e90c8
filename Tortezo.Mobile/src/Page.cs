/*
 * Serves as the base for every rendered page. It holds the components description, the rendered
 * Controls, the render context and the screen Bounds used to lay controls out. CreateXamarinPage
 * is the entry point: it records the inputs, may insert a full-screen background image control,
 * calls the subclass's CreatePage, and then applies the background color and per-page bar colors
 * on Appearing. SetupAnalytics and RegisterOrientationChanged are optional follow-ups, and both
 * need CreateXamarinPage to have run. Orientation changes recompute Bounds and call the subclass's
 * ForceLayout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public abstract class Page : IControlParent
    {
        /// <summary>
        /// This is static, so one id is shared by every page in the process; it is what lets
        /// AddBackgroundControlIfNeeded recognise an already inserted background control.
        /// </summary>
        public static Guid BackgroundImageControlId = Guid.NewGuid();

        public Guid Id { get; set; }
        public Tortezo.Mobile.Components.Page ComponentsPage { get; set; }
        public List<Components.Control> ComponentsControls { get; set; }
        public List<Control> Controls { get; set; }
        public object Context { get; set; }
        public bool ShouldSendAnalytics { get; set; }

        public Rectangle Bounds { get; set; }

        public Xamarin.Forms.Page XamarinPage { get; set; }

        /// <summary>
        /// Bounds are computed here, so any ComputeBounds override runs before the subclass
        /// constructor body.
        /// </summary>
        public Page()
        {
            ShouldSendAnalytics = true;
            ComponentsControls = new List<Components.Control>();
            Controls = new List<Control>();
            ComputeBounds();
        }

        public void RegisterOrientationChanged()
        {
            DisplayService.OnOrientationChanged += DisplayService_OnOrientationChanged;
        }

        /// <summary>
        /// Bounds span the full screen width. The height loses the status and navigation bars only
        /// when an application exists and its bars are not translucent. For example, 640 - 24 - 56
        /// gives 560; with translucent bars it stays 640.
        /// </summary>
        protected virtual void ComputeBounds()
        {
            double height = DisplayService.GetHeight();

            // If the navigation bar is displayed
            if (TortezoMobile.Application != null && !TortezoMobile.Application.BarTranslucent)
            {
                height = height - DisplayService.GetStatusBarHeight() - DisplayService.GetNavigationBarHeight();
            }

            this.Bounds = new Rectangle(0, 0, DisplayService.GetWidth(), height);
        }

        /// <summary>
        /// Logs ComponentsPage.Name, so ComponentsPage must already be set by CreateXamarinPage
        /// when an orientation change arrives.
        /// </summary>
        private void DisplayService_OnOrientationChanged(object sender, EventArgs e)
        {
            Logger.Debug("DisplayService_OnOrientationChanged " + this.ComponentsPage.Name);
            this.ComputeBounds();
            this.ForceLayout();
        }

        public abstract Xamarin.Forms.Page CreatePage(Tortezo.Mobile.Components.Page componentsPage, object context);

        public abstract PageViewModel GetViewModel();

        /// <summary>
        /// Returns the first control whose own Id matches, or whose components control has that id
        /// as its parent. A parent id can therefore return a child control, depending on the order
        /// of Controls.
        /// </summary>
        public Control FindControlById(Guid id)
        {
            return Controls.FirstOrDefault(c => c.Id == id || (c.ComponentsControl.ParentControlId.HasValue && c.ComponentsControl.ParentControlId.Value == id));
        }

        /// <summary>
        /// Context, Id and ComponentsPage are set before CreatePage so subclasses and the renderer
        /// can read them. Each call adds another Appearing handler.
        /// </summary>
        public Xamarin.Forms.Page CreateXamarinPage(Tortezo.Mobile.Components.Page componentsPage, object context)
        {
            this.Context = context;
            this.Id = componentsPage.Id;
            this.ComponentsPage = componentsPage;
            // This runs before CreatePage so the renderer sees the background control at index 0
            // of the components controls. It reads GetViewModel, so the view model must already be
            // assigned.
            this.AddBackgroundControlIfNeeded(componentsPage);

            this.XamarinPage = this.CreatePage(componentsPage, context);

            // Get the VM
            PageViewModel vm = this.GetViewModel();

            if (!string.IsNullOrWhiteSpace(componentsPage.BackgroundColor))
            {
                Color pageBackgroundBaseColor = Xamarin.Forms.Color.FromHex(componentsPage.BackgroundColor);
                // Only the RGB of the hex color is kept; the alpha becomes BackgroundOpacity. For
                // example, "#3366CC" with an opacity of 0.8 gives that blue at alpha 0.8, and an
                // opacity of 0 makes the background fully transparent.
                Color pageBackgroundColor = new Color(pageBackgroundBaseColor.R, pageBackgroundBaseColor.G, pageBackgroundBaseColor.B, vm.BackgroundOpacity);
                this.XamarinPage.BackgroundColor = pageBackgroundColor;
            }

            // The view model captured at creation sets the shared main page's bar colors each time
            // this page appears. It falls back to the app-wide colors so that a previous page's
            // overrides do not carry over. The work is marshalled to the main thread.
            this.XamarinPage.Appearing += (sender, args) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                    {
                        if (vm.BarTextColor.HasValue)
                        {
                            TortezoMobile.MainPage.BarTextColor = vm.BarTextColor.Value;
                        }
                        else
                        {
                            TortezoMobile.MainPage.BarTextColor = TortezoMobile.BarTextColor;

                        }

                        if (vm.BarBackgroundColor.HasValue)
                        {
                            TortezoMobile.MainPage.BarBackgroundColor = vm.BarBackgroundColor.Value;
                        }
                        else
                        {
                            TortezoMobile.MainPage.BarBackgroundColor = TortezoMobile.BarBackgroundColor;
                        }
                    }
                    );

            };

            return this.XamarinPage;
        }

        /// <summary>
        /// XamarinPage must exist, so call this after CreateXamarinPage. Each call adds another
        /// handler, so two calls send each screen twice.
        /// </summary>
        public void SetupAnalytics()
        {
            if (this.ShouldSendAnalytics)
            {
                this.XamarinPage.Appearing += (a, b) =>
                {
                    var viewModel = this.GetViewModel();
                    var name = this.GetAnalyticsName(ComponentsPage);
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        Analytics.SendScreen(name);
                    }

                };
            }
        }

        /// <summary>
        /// The first non-blank name wins, in this order: AnalyticsName, view model Name, components
        /// page Name. If all are blank the result is null and no screen is sent.
        /// </summary>
        protected virtual string GetAnalyticsName(Tortezo.Mobile.Components.Page componentsPage)
        {
            var viewModel = this.GetViewModel();
            string name = null;
            if (!string.IsNullOrWhiteSpace(viewModel.AnalyticsName))
            {
                name = viewModel.AnalyticsName;
            }
            else if (!string.IsNullOrWhiteSpace(viewModel.Name))
            {
                name = viewModel.Name;
            }
            else if (!string.IsNullOrWhiteSpace(componentsPage.Name))
            {
                name = componentsPage.Name;
            }
            return name;
        }

        /// <summary>
        /// A page with a BackgroundImage gets an image control that fills the parent. X and Y are
        /// constant 0, the width is 1 × parent width and the height is 1 × parent height. Its
        /// opacity comes from the view model's BackgroundOpacity. The Type strings are
        /// assembly-qualified names that describe each property value.
        /// </summary>
        private void AddBackgroundControlIfNeeded(Tortezo.Mobile.Components.Page componentsPage)
        {
            if (!string.IsNullOrWhiteSpace(componentsPage.BackgroundImage))
            {
                // This skips insertion when the background control is already present, so
                // rebuilding the same components page does not add a second copy.
                if (componentsPage.Controls.All(c => c.Id != Page.BackgroundImageControlId))
                {
                    // Add the image control
                    Tortezo.Mobile.Components.Control backgroundControl = new Components.Control
                    {
                        Identifier = "tortezo.image",
                        Version = 1,
                        IsTranslucentBackground = true,
                        XConstraint = new Components.Constraint
                        {
                            Constant = 0,
                            ParentHeight = 0,
                            ParentWidth = 0
                        },
                        YConstraint = new Components.Constraint
                        {
                            Constant = 0,
                            ParentHeight = 0,
                            ParentWidth = 0
                        },
                        WidthConstraint = new Components.Constraint
                        {
                            Constant = 0,
                            ParentHeight = 0,
                            ParentWidth = 1
                        },
                        HeightConstraint = new Components.Constraint
                        {
                            Constant = 0,
                            ParentHeight = 1,
                            ParentWidth = 0
                        },
                        Id = Page.BackgroundImageControlId,
                        Name = "Background Image",
                        Properties = new List<Property>
                        {
                            new Property
                            {
                                Name = "Aspect",
                                Value = Aspect.AspectFill,
                                Type = "Xamarin.Forms.Aspect, Xamarin.Forms.Core, Version=2.0.0.0, Culture=neutral, PublicKeyToken=null"
                            },
                            new Property
                            {
                                Name = "ImageResource",
                                Value = new AppResourceReference
                                {
                                    Uri = componentsPage.BackgroundImage
                                },
                                Type = "Tortezo.Mobile.AppResourceReference, Tortezo.Mobile, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"
                            },
                            new Property
                            {
                                Name = "Opacity",
                                Value = this.GetViewModel().BackgroundOpacity,
                                Type = "System.Double, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
                            },
                            new Property
                            {
                                Name = "IsVisible",
                                Value = true,
                                Type = "System.Boolean, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
                            },
                            new Property
                            {
                                Name = "IsEnabled",
                                Value = true,
                                Type = "System.Boolean, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
                            }

                        }
                    };
                    // Inserting at index 0 puts the background ahead of every other control in the
                    // list.
                    componentsPage.Controls.Insert(0, backgroundControl);
                }
            }
        }

        /// <summary>
        /// Requires ComponentsPage to be set, which CreateXamarinPage does.
        /// </summary>
        public string GetViewModelType()
        {
            return this.ComponentsPage.PageViewModelType;
        }

        public abstract void ForceLayout();
    }
}
