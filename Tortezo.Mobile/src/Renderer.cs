/*
 * Turns component descriptions into live pages and controls. RenderPage creates the page type
 * registered for the component's identifier and version, builds its view model and binds its
 * properties. It then creates the Forms page and runs page customizers. Controls are created by
 * RenderComponentControl. RenderControlsToLayout then binds each control to its context, computes
 * its bounds from constraints through ComputeConstraint, and places its view in an AbsoluteLayout.
 * BindProperties copies literal values or resolved bindings into a view model's members by
 * reflection, using GetValueFromContext and GetContextBindingProperty to resolve prefixed dotted
 * paths, and customizer failures are logged without stopping the remaining customizers.
 */
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Constraint = Tortezo.Mobile.Components.Constraint;
using ConstraintType = Tortezo.Mobile.Components.ConstraintType;
namespace Tortezo.Mobile
{
    /// <summary>
    /// Holds no state of its own; registries, pre-rendered constraints and the global context are
    /// all read from TortezoMobile.
    /// </summary>
    public class Renderer
    {
        public Renderer()
        {
        }

        /// <summary>
        /// The order of steps matters. The view model is created before BindProperties so bindings
        /// resolve against it, and CreateXamarinPage runs after binding so the Forms page is built
        /// from bound values. Customizers run last, after the view model has received its page
        /// references. When bounds is null the page keeps its own bounds. The Tortezo page is
        /// returned, not the Forms page.
        /// </summary>
        public Page RenderPage(Tortezo.Mobile.Components.Page componentsPage, Object context, bool setupAnalytics=false, Rectangle? bounds=null)
        {
            Logger.Log(LogLevel.Info,String.Format("Rendering page {0} {1} {2}", componentsPage.Name,componentsPage.Id, componentsPage.PageViewModelType));
            Page tortezoPage = Activator.CreateInstance(TortezoMobile.FindPage(componentsPage.Identifier, componentsPage.Version)) as Page;
            if (bounds != null)
                tortezoPage.Bounds = bounds.Value;
            tortezoPage.ComponentsControls = componentsPage.Controls;

            if (TortezoMobile.ShouldRotatePage(componentsPage.Id))
            {
                tortezoPage.RegisterOrientationChanged();
            }

            // From here on the context is whatever InstanciateViewModel returns, and page
            // properties and the page's controls bind against that object.
            context = ViewModelActivator.InstanciateViewModel(context, componentsPage.PageViewModelType);

            // A page has no parent context, so "parent." bindings at this level resolve to null
            // and fall back to the property's literal value.
            BindProperties(componentsPage.Properties, tortezoPage, context, null);
            Xamarin.Forms.Page xamarinPage = tortezoPage.CreateXamarinPage(componentsPage,context);
            
            if (setupAnalytics)
                tortezoPage.SetupAnalytics();

            // Only a BaseViewModel context gets back-references to both pages; other context types
            // receive none.
            if (context is BaseViewModel)
            {
                (context as BaseViewModel).TortezoPage = tortezoPage;
                (context as BaseViewModel).XamarinPage = xamarinPage;
            }
            CustomizePage(componentsPage,tortezoPage, xamarinPage);
            // Sets the back-button text associated with this page on a NavigationPage to an empty
            // string.
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(xamarinPage, "");
            return tortezoPage;
        }

        /// <summary>
        /// The layout is cleared first, so the given controls replace whatever it held; a null
        /// layout skips clearing, and the controls are still created and bound but not placed.
        /// Every control is appended to parent.Controls before any binding or sizing happens,
        /// because relative constraints look up their sibling controls in that list.
        /// </summary>
        public void RenderComponentControlsToLayout(List<Tortezo.Mobile.Components.Control> controls, IControlParent parent, AbsoluteLayout layout, object context)
        {
            if (layout != null)
                layout.Children.Clear();
            var tortezoControls = new List<Tortezo.Mobile.Control>();
            foreach (var c in controls)
            {
                // Goes through the shared TortezoMobile.Renderer instance, not this one.
                var tortezoControl = TortezoMobile.Renderer.RenderComponentControl(c, parent);
                parent.Controls.Add(tortezoControl);
                tortezoControls.Add(tortezoControl);
            }
            TortezoMobile.Renderer.RenderControlsToLayout(tortezoControls, layout, context);
        }

        /// <summary>
        /// Does not return null when creation fails: an exception from the type lookup,
        /// construction or view creation is logged, and a fresh Label control takes the failed
        /// control's place. Id, Parent and ComponentsControl are set after the try block so that
        /// the fallback Label carries the same identity as the control it replaces.
        /// </summary>
        public Control RenderComponentControl(Tortezo.Mobile.Components.Control control, IControlParent parent)
        {
            Control tortezoControl = null;
            try {
                var type = TortezoMobile.FindControl(control.Identifier, control.Version);
                tortezoControl = Activator.CreateInstance(type) as Control;
                // Customizers receive the same description object that is assigned to the control
                // on the next line, so any change they make to it is seen by CreateControlView.
                CustomizeControlBeforeRendering(type, control);
                tortezoControl.ComponentsControl = control;
                tortezoControl.CreateControlView();
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Warning,"An error occured while creating view : " + ex.Message + " "+ ex.StackTrace);
                var label = new Xamarin.Forms.Label();
                label.BackgroundColor = Xamarin.Forms.Color.FromRgba(0, 0, 0, 80);
                label.TextColor = Xamarin.Forms.Color.White;
                label.FontSize = 14;
                label.Text = ex.Message;
                tortezoControl = new Label();
                tortezoControl.CreateControlView();
            }

            tortezoControl.Id = control.Id;
            tortezoControl.Parent = parent;
            tortezoControl.ComponentsControl = control;
            return tortezoControl;
        }

        /// <summary>
        /// Three passes: every control is bound before any is sized, and sized before any is
        /// placed. Relative constraints read sibling sizes, even of a later sibling, so each
        /// binding must be in place before those sizes are computed.
        /// </summary>
        public void RenderControlsToLayout(List<Control> controls, AbsoluteLayout layout, object context)
        {
            foreach (var control in controls)
            {
                TortezoMobile.Renderer.BindControlContext(control, context);
            }
            foreach (var control in controls)
            {
                TortezoMobile.Renderer.SetControlBounds(control);
                // OnBoundsChanged runs right after each control's own bounds are set, while
                // controls later in the list still hold their previous bounds.
                control.OnBoundsChanged();
            }
            foreach (var control in controls)
            {
                TortezoMobile.Renderer.RenderControlToLayout(control, layout);
            }
        }

        /// <summary>
        /// The four values are computed independently of each other. A failed constraint does not
        /// throw here, because ComputeConstraint logs the error and returns the value it had
        /// reached. Containers also receive the rectangle as their Bounds, which their own children
        /// then read as parentBounds.
        /// </summary>
        public void SetControlBounds(Control control)
        {
            var x = ComputeConstraint(control.ComponentsControl.XConstraint,control,Components.ConstraintType.X);
            var y = ComputeConstraint(control.ComponentsControl.YConstraint, control,Components.ConstraintType.Y);
            var width = ComputeConstraint(control.ComponentsControl.WidthConstraint, control,Components.ConstraintType.Width);
            var height = ComputeConstraint(control.ComponentsControl.HeightConstraint, control,Components.ConstraintType.Height);
            control.X = x;
            control.Y = y;
            control.Width = width;
            control.Height = height;
            if (control is IControlParent)
                (control as IControlParent).Bounds = new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Control properties are bound against the control's own context, and against its parent's
        /// context for "parent." bindings, so control.Parent must be set. An exception from
        /// OnControlContextChanged is logged, so the other controls in the calling loop still get
        /// bound.
        /// </summary>
        public void BindControlContext(Control control,object context)
        {
            BindProperties(control.ComponentsControl.Properties, control, context, control.Parent.Context);

            try
            {
                control.OnControlContextChanged(context);
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Warning, "An error occured while binding context " + control.Id + " " + control.ComponentsControl.Name
                    + "\n"+ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A view that is already a child only has its layout bounds updated, and only when some
        /// coordinate differs, so re-rendering an unchanged control leaves the layout untouched.
        /// With a null layout nothing is placed and the after-rendering customizers do not run.
        /// </summary>
        public Control RenderControlToLayout(Control control,AbsoluteLayout layout)
        {

            if (layout == null)
            {
                Services.Logger.Debug("NOT RENDERED RenderControlToLayout Layout is NULL " + control.ComponentsControl.Name);
                return control;
            }
            var view = control.GetView();
            var r = new Rectangle(control.X, control.Y, control.Width, control.Height);
            
            if (layout.Children.Contains(view))
            {
                if (view.Bounds.X != r.X || view.Bounds.Y != r.Y || view.Bounds.Width != r.Width || view.Bounds.Height != r.Height)
                    AbsoluteLayout.SetLayoutBounds(view, r);
            }
            else
            {
                layout.Children.Add(view, r);
            }

            CustomizeControlAfterRendering(control);
            return control;
        }

        /// <summary>
        /// Resolves one coordinate of a control. A pre-rendered value for the control's Id is
        /// returned as it is; failing that, a Request value of 0 or more is used; otherwise the
        /// value is Constant + ParentWidth·w + ParentHeight·h. Here w and h are the parent's
        /// dimensions or, for a relative constraint, the sibling's computed size. Example: parent
        /// 400×800, Constant 10, ParentWidth 0.5, ParentHeight 0 gives 10 + 200 = 210. Exceptions
        /// are logged and the value reached so far is returned.
        /// </summary>
        public double ComputeConstraint(Constraint constraint,Control control,ConstraintType type)
        {

            // A negative value means "not set": any negative Request value sends the computation
            // to the constraint below.
            double controlConstraint = -1;

            var parentBounds = control.Parent.Bounds;
            var preRenderConstraints = TortezoMobile.PreRenderer.GetComputedConstraints(control.Id);

            double constraintHeight = parentBounds.Height;
            var insetY = 0.0;
            // The inset applies only to direct children of a ContentPage or ContainerView.Content,
            // and only when the application bar is translucent and neither this control nor every
            // control is marked translucent. Example: a 20 status bar plus a 44 navigation bar on
            // an 800 high parent give constraintHeight 736 and insetY 64.
            if ((control.Parent is ContentPage || control.Parent is ContainerView.Content) && TortezoMobile.Application != null && TortezoMobile.Application.BarTranslucent && !control.ComponentsControl.IsTranslucentBackground && !TortezoMobile.AllControlsAreTranslucents)
            {
                var insetAmount = DisplayService.GetStatusBarHeight() + DisplayService.GetNavigationBarHeight();
                constraintHeight = parentBounds.Height - insetAmount;
                insetY = insetAmount;
            }

            // Pre-rendered values bypass everything else, including the inset and the constraint
            // argument.
            if (preRenderConstraints != null)
            {
                switch (type)
                {
                    case ConstraintType.X:
                        controlConstraint = preRenderConstraints.X;
                        break;
                    case ConstraintType.Y:
                        controlConstraint = preRenderConstraints.Y;
                        break;
                    case ConstraintType.Width:
                        controlConstraint = preRenderConstraints.Width;
                        break;
                    case ConstraintType.Height:
                        controlConstraint = preRenderConstraints.Height;
                        break;
                }
                return controlConstraint;
            }


            // Local copies, so that collapsing an invisible control can zero these terms without
            // changing the shared constraint object.
            var bConstant = constraint.Constant;
            var bParentWidth = constraint.ParentWidth;
            var bParentHeight = constraint.ParentHeight;
            try
            {
                switch (type)
                {

                    case ConstraintType.X:
                        controlConstraint = control.RequestX;
                        break;
                    case ConstraintType.Y:
                        controlConstraint = control.RequestY;
                        break;
                    case ConstraintType.Width:
                        controlConstraint = control.RequestWidth;
                        break;
                    case ConstraintType.Height:
                        controlConstraint = control.RequestHeight;
                        break;
                }
                if (controlConstraint < 0)
                {
                    // A hidden control with CollapseWhenInvisible is computed with zeroed terms.
                    // Width and height drop every term and become 0, so controls positioned
                    // relative to it see no size. X and Y drop only the constant and keep their
                    // proportional and relative terms.
                    if (!control.GetView().IsVisible && control.GetViewModel().CollapseWhenInvisible)
                    {
                        switch (type)
                        {
                            case ConstraintType.X:
                                bConstant = 0;
                                break;
                            case ConstraintType.Y:
                                bConstant = 0;
                                break;
                            case ConstraintType.Width:
                                bConstant = 0;
                                bParentHeight = 0;
                                bParentWidth = 0;
                                break;
                            case ConstraintType.Height:
                                bConstant = 0;
                                bParentHeight = 0;
                                bParentWidth = 0;
                                break;
                        }

                    }
                    // Constraints must not form a cycle, because the sibling's width, height and
                    // position are each resolved by calling this method again rather than read
                    // from its stored values.
                    if (constraint.RelativeToControlId != null)
                    {
                        var relativeToControl = control.Parent.Controls.FirstOrDefault(c => c.Id == constraint.RelativeToControlId.Value);
                        if (relativeToControl == null)
                        {
                            controlConstraint = 0;
                            // The 0 set just before the throw is the value the catch block lets
                            // this method return.
                            throw new Exception(string.Format("No control find with id {0}, please check your constraints !", constraint.RelativeToControlId.Value));
                        }
                        var relativeToWidth = ComputeConstraint(relativeToControl.ComponentsControl.WidthConstraint, relativeToControl, ConstraintType.Width);
                        var relativeToHeight = ComputeConstraint(relativeToControl.ComponentsControl.HeightConstraint, relativeToControl, ConstraintType.Height);
                        // The size terms scale by the sibling's size, not the parent's. Example: a
                        // sibling of 100×50 with Constant 8, ParentWidth 0 and ParentHeight 1
                        // gives 8 + 50 = 58.
                        controlConstraint = bConstant + (relativeToWidth * bParentWidth) + (relativeToHeight * bParentHeight);
                        // Positions add the sibling's own X or Y, and Right or Bottom also add its
                        // width or height, placing this control past the sibling's far edge.
                        // Example: a sibling at X 20 with width 100, Constant 8, no proportional
                        // terms and Right give 8 + 20 + 100 = 128.
                        switch (type)
                        {
                            case ConstraintType.X:
                                var XConstraint = ComputeConstraint(relativeToControl.ComponentsControl.XConstraint, relativeToControl, ConstraintType.X);
                                controlConstraint += XConstraint;
                                if (constraint.HorizontalPosition == HorizontalPosition.Right)
                                {
                                    controlConstraint += relativeToWidth;
                                }

                                break;
                            case ConstraintType.Y:
                                var YConstraint = ComputeConstraint(relativeToControl.ComponentsControl.YConstraint, relativeToControl, ConstraintType.Y);
                                // When the inset applies to the sibling, its Y computed above
                                // already carries it, so it is cleared here to avoid adding it a
                                // second time in the final switch.
                                insetY = 0;
                                controlConstraint += YConstraint;

                                if (constraint.VerticalPosition == VerticalPosition.Bottom)
                                {
                                    controlConstraint += relativeToHeight;
                                }

                                break;
                        }
                    }
                    else
                    {
                        // Inside a ScrollView or V2StackPanel the parent's Height is used in place
                        // of parentBounds and of any inset-reduced height.
                        var scrollViewConstrainedHeight = constraintHeight;
                        if (control.Parent is ScrollView)
                        {
                            scrollViewConstrainedHeight = ((ScrollView)control.Parent).Height;
                        }
                        else if (control.Parent is V2StackPanel)
                        {
                            scrollViewConstrainedHeight = ((V2StackPanel)control.Parent).Height;
                        }
                        controlConstraint = bConstant + (parentBounds.Width * bParentWidth) + (scrollViewConstrainedHeight * bParentHeight);
                    }
                }
                // This switch runs for Request values too, so an explicit RequestY still receives
                // the inset.
                switch (type)
                {
                    case ConstraintType.X:
                        break;
                    case ConstraintType.Y:
                        // The inset is added only to Y, and only when it was not cleared above.
                        // Under a translucent bar, insetY holds the two bar heights.
                        controlConstraint += insetY;
                        break;
                    case ConstraintType.Width:
                        break;
                    case ConstraintType.Height:
                        break;
                }
            }
            catch (Exception ex)
            {
                var message = string.Format("An error occured while computing constraint :\ncontrol: {0} \nexception: {1}", control.ComponentsControl.Name, ex.Message);
                Logger.Log(LogLevel.Warning, message);
            }

            return controlConstraint;


        }

        /// <summary>
        /// Processes only the first property of obj marked [ViewModel], because of the break, and
        /// creates its value with a parameterless constructor when it is null. Each [Property]
        /// member of that value with a matching component property name is set from the binding
        /// result or, when that result is null or there is no binding, from the literal Value.
        /// Component properties with no matching member are ignored, and when names repeat the
        /// first one wins.
        /// </summary>
        public void BindProperties(List<Property> componentsProperties, object obj, object context, object parentContext)
        {
            foreach (PropertyInfo property in obj.GetType().GetRuntimeProperties())
            {
                if (property.GetCustomAttribute<ViewModelAttribute>() != null)
                {
                    var value = property.GetValue(obj);
                    if (value == null)
                    {
                        value = Activator.CreateInstance(property.PropertyType);
                        property.SetValue(obj, value);
                    }
                    foreach (PropertyInfo myProperty in value.GetType().GetRuntimeProperties())
                    {
                        if (myProperty.GetCustomAttribute<PropertyAttribute>() != null)
                        {
                            var p = componentsProperties.FirstOrDefault(cp => cp.Name == myProperty.Name);
                            if (p != null)
                            {
                                object boundValue = null;
                                if (!string.IsNullOrWhiteSpace(p.Binding))
                                {
                                    // Only the "parameter." prefix is removed from the name
                                    // recorded with AddBinding; bindings with other prefixes are
                                    // recorded with their prefix intact.
                                    boundValue = GetValueFromContext(context, parentContext, p.Binding);
                                    if (value is ControlViewModel)
                                    {
                                        var controlViewModel = value as ControlViewModel;
                                        var currentBindingName = p.Binding.Replace("parameter.", "");
                                        controlViewModel.AddBinding(myProperty.Name, currentBindingName);

                                    }
                                }
                                // A binding that resolves to null, or that fails, falls back to
                                // the literal Value, so a null context value never replaces a
                                // configured default.
                                if (boundValue == null)
                                {
                                    boundValue = p.Value;
                                }
                                try {
                                    if (boundValue != null)
                                    {
                                        // to deal with enum
                                        if (myProperty.PropertyType.GetTypeInfo().IsEnum && boundValue != null)
                                        {
                                            // A numeric value becomes the matching enum value; a
                                            // string makes Enum.ToObject throw, which lands in the
                                            // catch below.
                                            boundValue = Enum.ToObject(myProperty.PropertyType, boundValue);
                                        }

                                        // Deal with precompiled list change for elements
                                        if (myProperty.PropertyType.IsConstructedGenericType && myProperty.PropertyType.GetGenericTypeDefinition() == typeof(List<>) &&
                                            boundValue.GetType().IsConstructedGenericType && boundValue.GetType().GetGenericTypeDefinition() == typeof(List<>) &&
                                            myProperty.PropertyType.GenericTypeArguments[0] != boundValue.GetType().GenericTypeArguments[0])
                                        {
                                            // A List<A> bound to a List<B> property is rebuilt
                                            // through Enumerable.Cast<B> and then ToList<B>,
                                            // invoked by reflection because B is known only at run
                                            // time. An element that is not a B fails while ToList
                                            // enumerates it and lands in the catch below.
                                            var CastMethod = typeof(Enumerable).GetRuntimeMethods().FirstOrDefault(c => c.Name == "Cast");
                                            var ToListMethod = typeof(Enumerable).GetRuntimeMethods().FirstOrDefault(c => c.Name == "ToList");
                                            var castItems = CastMethod.MakeGenericMethod(myProperty.PropertyType.GenericTypeArguments[0]).Invoke(null, new object[] { boundValue });
                                            boundValue = ToListMethod.MakeGenericMethod(myProperty.PropertyType.GenericTypeArguments[0]).Invoke(null, new object[] { castItems });
                                        }
                                    }
                                    myProperty.SetValue(value, boundValue);
                                }
                                catch (Exception ex)
                                {
                                    // On failure a string member still receives the value's
                                    // ToString(), so an int 5 becomes "5"; any other member keeps
                                    // its previous value and the failure is logged.
                                    if (boundValue != null && myProperty.PropertyType == typeof(string))
                                    {
                                        myProperty.SetValue(value, boundValue.ToString());
                                    }
                                    else if (obj is Control)
                                    {
                                        var message = string.Format("An error occured while binding property : \nControl: {0}\nProperty : {1}\n{2}\n{3}", ((Control)obj).ComponentsControl.Name, p.Name, ex.Message, ex.StackTrace);
                                        Logger.Log(LogLevel.Warning, message);
                                    }
                                    else
                                    {
                                        var message = String.Format("An error occured while binding property : \nProperty : {0}\n{1}\n{2}", p.Name, ex.Message, ex.StackTrace);
                                        Logger.Log(LogLevel.Warning, message);
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The root object is chosen by prefix: "global." uses the application-wide context,
        /// "parameter." the current context, "parent." the parent context, and
        /// "datasource.&lt;guid&gt;" a new reference object that is returned as the value itself.
        /// Example: "parameter.user.name" reads "user" and then "name" from currentContext. A
        /// malformed Guid, a missing key or an unknown prefix all throw, and the error is logged
        /// and yields null.
        /// </summary>
        private object GetValueFromContext(object currentContext,object parentContext,string binding)
        {
            object value = null;
            try
            {
                object context = null;
                string bindingProperty = null;
                if (binding.StartsWith("global."))
                {
                    context = TortezoMobile.GlobalContext;
                    bindingProperty = binding.Replace("global.", "");
                }
                else if (binding.StartsWith("parameter."))
                {
                    context = currentContext;
                    bindingProperty = binding.Replace("parameter.", "");
                }
                else if (binding.StartsWith("parent."))
                {
                    context = parentContext;
                    bindingProperty = binding.Replace("parent.", "");
                }
		        else if (binding.StartsWith("datasource."))
		        {
		            var datasourceId = new Guid(binding.Replace("datasource.", ""));
		            context = new AggregatorDataSourceReference() { DataSourceId = datasourceId };
		            bindingProperty = "$self$";
		        }
                if (bindingProperty == "$self$")
                {
                    value = context;
                }
		else
                {
                    value = GetContextBindingProperty(parentContext, context, bindingProperty);
                }
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Warning, "Binding failed : " + binding + " " + ex.Message + " " + ex.StackTrace);
            }
            return value;
        }

        /// <summary>
        /// Walks the dotted path one segment at a time, choosing the lookup from the current
        /// object's type: a dictionary key, a JSON token converted to a dictionary, a named
        /// component Property, or a reflected property. A Property's own binding is resolved with
        /// parentContext passed as the current context, so "parameter." inside it reads from the
        /// parent. Any miss throws, and GetValueFromContext turns the error into null.
        /// </summary>
        private object GetContextBindingProperty(object parentContext, object context, string bindingProperty)
        {
            var bindings = bindingProperty.Split('.');
            var currentContext = context;
            foreach (var bp in bindings)
            {
                if (currentContext is Dictionary<string,object>)
                {
                    var d = currentContext as Dictionary<string, object>;
                    currentContext = d[bp];
                }
                else if (currentContext is Newtonsoft.Json.Linq.JToken)
                {
                    // The token is converted to a dictionary for each segment, so a segment whose
                    // current value is a JSON array or scalar throws.
                    var b = (currentContext as Newtonsoft.Json.Linq.JToken).ToObject(typeof(Dictionary<string, object>)) as Dictionary<string, object>;
                    currentContext = b[bp];
                }
                else if (currentContext is List<Components.Property>)
                {
                    var prop = (currentContext as List<Components.Property>).First(p => p.Name == bp);
                    if (prop.Binding !=  null)
                    {
                        currentContext = GetValueFromContext(parentContext, null, prop.Binding);
                    }
                    else
                    {
                        currentContext = prop.Value;
                    }
                }
                else
                {
                    PropertyInfo prop = null;
                    try
                    {
                        prop = currentContext.GetType().GetRuntimeProperty(bp);
                    }
                    catch(AmbiguousMatchException)
                    {
                        // When the name is ambiguous, for example a property hidden with "new" in
                        // a derived type, the property declared on the runtime type itself is
                        // chosen.
                        prop = currentContext.GetType().GetProperties().First(p => p.Name == bp 
                                                                                   && p.DeclaringType.AssemblyQualifiedName == currentContext.GetType().AssemblyQualifiedName);
                        if(prop != null)
                            prop.GetValue(currentContext);
                    }
                    catch (Exception)
                    {

                    }
                    // When no property was found, prop is null and this line throws, which
                    // GetValueFromContext logs before returning null.
                    currentContext = prop.GetValue(currentContext);
                }
            }
            return currentContext;
        }

        /// <summary>
        /// Each page customizer runs in turn, and one that fails is logged while the rest still
        /// run. The other static Customize methods follow the same pattern and differ only in how
        /// their customizers are looked up and which hook they call.
        /// </summary>
        public static void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            var customizers = TortezoMobile.FindPageCustomizers(componentsPage);
            if(customizers != null)
            {
                foreach(var c in customizers)
                {
                    try
                    {
                        c.CustomizePage(componentsPage,tortezoPage,xamarinPage);
                    }
                    catch(Exception ex)
                    {
                        Logger.Log(LogLevel.Warning, "An error occured when customizing a page : " + c.GetType().Name + " " + componentsPage.Id + " "+ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// This is the only customize method that throws on its input: a null component cell fails
        /// before any lookup. Cell customizers are found by the cell's Id.
        /// </summary>
        public static void CustomizeCell(Tortezo.Mobile.Components.Page componentsCell, CellTemplate tortezoCell, Xamarin.Forms.ViewCell xamarinCell, object context)
        {
            if (componentsCell == null)
                throw new Exception("Components cell is NULL");
            var customizers = TortezoMobile.FindCellCustomizers(componentsCell.Id);
            if (customizers != null)
            {
                foreach (var c in customizers)
                {
                    try
                    {
                        c.CustomizeCell(componentsCell, tortezoCell, xamarinCell, context);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LogLevel.Warning, "An error occured when customizing a cell : " + componentsCell.Id + " " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Customizers are looked up by the Type resolved from the registry and receive only the
        /// component description, before a view exists.
        /// </summary>
        public static void CustomizeControlBeforeRendering(Type controlType, Tortezo.Mobile.Components.Control control)
        {
            var customizers = TortezoMobile.FindControlCustomizers(controlType);
            if (customizers != null)
            {
                foreach (var c in customizers)
                {
                    try
                    {
                        c.CustomizeControlBeforeRendering(control);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LogLevel.Warning, "An error occured when customizing a control : " + control.Id + " " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Keyed by the runtime type of the control instance, like the other control hooks that
        /// take a control.
        /// </summary>
        public static void CustomizeControlBeforeContextChanged(Tortezo.Mobile.Control control)
        {
            var customizers = TortezoMobile.FindControlCustomizers(control.GetType());
            if(customizers != null)
            {
                foreach(var c in customizers)
                {
                    try
                    {
                        c.CustomizeControlBeforeContextChanged(control);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LogLevel.Warning, "An error occured when customizing a control : " + control.Id + " " + ex.Message);
                    }
                }
            }
        }

        public static void CustomizeControlAfterContextChanged(Tortezo.Mobile.Control control)
        {
            var customizers = TortezoMobile.FindControlCustomizers(control.GetType());
            if (customizers != null)
            {
                foreach (var c in customizers)
                {
                    try
                    {
                        c.CustomizeControlAfterContextChanged(control);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LogLevel.Warning, "An error occured when customizing a control : " + control.Id + " " + ex.Message);
                    }
                }
            }
        }

        public static void CustomizeControlAfterRendering(Tortezo.Mobile.Control control)
        {
            var customizers = TortezoMobile.FindControlCustomizers(control.GetType());
            if (customizers != null)
            {
                foreach (var c in customizers)
                {
                    try
                    {
                        c.CustomizeControlAfterRendering(control);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LogLevel.Warning, "An error occured when customizing a control : " + control.Id + " " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a JSON token by kind: integers to int, floats narrowed to float, and strings,
        /// booleans and dates to their own types, while objects go through ToObject(object).
        /// Arrays, nulls, undefined values and the remaining kinds give null.
        /// </summary>
        private Object JTokenToObject(Newtonsoft.Json.Linq.JToken jtoken)
        {
            object obj = null;
            switch (jtoken.Type)
            {
                case JTokenType.Undefined:
                    break;
                case JTokenType.Object:
                    obj = jtoken.ToObject(typeof(Object));
                    break;
                case JTokenType.Array:
                    break;
                case JTokenType.Integer:
                    obj = jtoken.ToObject(typeof(int));
                    break;
                case JTokenType.Float:
                    obj = jtoken.ToObject(typeof(float));
                    break;
                case JTokenType.String:
                    obj = jtoken.ToObject(typeof(string));
                    break;
                case JTokenType.Boolean:
                    obj = jtoken.ToObject(typeof(bool));
                    break;
                case JTokenType.Null:
                    break;
                case JTokenType.Property:
                    break;
                case JTokenType.Comment:
                    break;
                case JTokenType.Raw:
                    break;
                case JTokenType.Date:
                    obj = jtoken.ToObject(typeof(DateTime));
                    break;
            }
            return obj;
        }
    }
}
