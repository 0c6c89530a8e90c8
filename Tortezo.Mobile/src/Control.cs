/*
 * Base for a rendered control that pairs a Xamarin.Forms view with a control view model found by
 * reflection. CreateControlView builds the view through the subclass's CreateView and must run
 * before OnControlContextChanged, which binds that stored view. On each context change the control
 * chooses a binding context, binds the common visual properties through SetBinding, attaches a tap
 * command once, and lets Renderer and the subclass customize around the bindings. A visibility
 * watcher hooked in OnBoundsChanged and removed by Dispose asks the parent to lay out again.
 */
using Tortezo.Mobile.Attributes;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using Xamarin.Forms;
using Convert = System.Convert;

namespace Tortezo.Mobile
{
    public abstract class Control : BaseViewModel, IDisposable
    {
        public static bool DISABLE_FAKE_BINDINGS = true;

        public Guid Id { get; set; }
        public IControlParent Parent { get; set; }
        public Components.Control ComponentsControl { get; set; }

        private double _x;
        public double X
        {
            get { return _x; }
            set
            {
                _x = value;
                OnPropertyChanged(nameof(X));
            }
        }

        private double _y;
        public double Y
        {
            get { return _y; }
            set
            {
                _y = value;
                OnPropertyChanged(nameof(Y));
            }
        }

        private double _width;
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        private double _height;
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        public double RequestX { get; set; }
        public double RequestY { get; set; }
        public double RequestWidth { get; set; }
        public double RequestHeight { get; set; }


        public object Context { get; set; }

        public Control()
        {
            RequestX = -1;
            RequestY = -1;
            RequestWidth = -1;
            RequestHeight = -1;
        }

        protected View _view;

        public View GetView()
        {
            return _view;
        }

        /// <summary>
        /// Returns the view when its runtime type is exactly T, else the first direct child of a
        /// Layout&lt;View&gt; of exactly type T. Subclasses of T do not match, and no match yields
        /// default(T).
        /// </summary>
        public T GetView<T>()
        {
            T el = default(T);

            View view = null;

            if (_view.GetType() == typeof(T))
            {
                view = _view;
            }
            else if (_view is Layout<View>)
            {
                view = (_view as Layout<View>).Children.FirstOrDefault(c => c.GetType() == typeof(T));
            }

            if (view != null)
            {
                el = (T)Convert.ChangeType(view, typeof(T));
            }

            return el;
        }

        ControlViewModel _viewmodel;
        TapGestureRecognizer _tapGestureRecognizer;
        public virtual void OnControlContextChanged(object context)
        {
            Context = context;
            // Caching here lets later GetViewModel and SetBinding calls skip the reflection scan.
            _viewmodel = GetViewModel();

            //Customize before bindings
            Renderer.CustomizeControlBeforeContextChanged(this);

            // Folds BackgroundOpacity into the color's alpha: with the defaults, white and 0, the
            // background becomes fully transparent, while 0.5 makes it half transparent.
            Color color = new Color(_viewmodel.BackgroundColor.R, _viewmodel.BackgroundColor.G, _viewmodel.BackgroundColor.B, _viewmodel.BackgroundOpacity);
            _viewmodel.BackgroundColor = color;

            // When the parent declares a view model type, the view binds to the context and
            // SetBinding resolves names through the view model's Bindings. Otherwise the view
            // binds to this control's view model.
            if (Parent.GetViewModelType() != null)
            {
                _view.BindingContext = context;
            }
            else
            {
                _view.BindingContext = _viewmodel;
            }

            SetBinding(_view, VisualElement.BackgroundColorProperty, nameof(_viewmodel.BackgroundColor));
            SetBinding(_view, VisualElement.OpacityProperty, nameof(_viewmodel.Opacity));
            SetBinding(_view, VisualElement.IsVisibleProperty, nameof(_viewmodel.IsVisible));
            SetBinding(_view, VisualElement.IsEnabledProperty, nameof(_viewmodel.IsEnabled));
            SetBinding(_view, VisualElement.RotationProperty, nameof(_viewmodel.Rotation));


            // The null check keeps repeated context changes from stacking recognizers. The command
            // reads Context at tap time, so a rebound control (a reused list cell) acts on its
            // current context.
            if (_viewmodel.TapAction != null && _tapGestureRecognizer == null)
            {
                _tapGestureRecognizer = new TapGestureRecognizer();
                _tapGestureRecognizer.Command = new Command(() =>
                {
                    _viewmodel.TapAction.Execute(this, Context);
                });
                _view.GestureRecognizers.Add(_tapGestureRecognizer);
            }
            
            // Subclass work runs after the common bindings and tap wiring but before the
            // renderer's after-customization.
            OnContextChanged(context);

            //Customize after bindings
            Renderer.CustomizeControlAfterContextChanged(this);
        }

        protected abstract View CreateView();

        protected abstract void OnContextChanged(object context);

        public virtual void OnContextPropertyChanged(string propertyName)
        {
            // A change to Title, for example, selects the properties whose Binding is
            // "parameter.Title"; with no match, nothing happens.
            var properties = ComponentsControl.Properties.Where(p => p.Binding == "parameter." + propertyName).ToList();

            if (properties.Count > 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    TortezoMobile.Renderer.BindProperties(properties, this, Context, Parent.Context);
                });
            }
        }

        /// <summary>
        /// If the view is bound to the view model, this makes a live binding to the named property.
        /// Otherwise a matching Bindings entry redirects the live binding to the mapped context
        /// property. Failing that, the current value is copied once through reflection and the
        /// optional converter, so later changes do not reach the view; an unknown name sets
        /// nothing.
        /// </summary>
        public void SetBinding(View view, BindableProperty targetProperty, string vmPropertyName, BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null)
        {
            var viewmodel = GetViewModel();

            if (view.BindingContext == viewmodel)
            {
                view.SetBinding(targetProperty, vmPropertyName, mode, converter, stringFormat);
            }
            else
            {
                var b = viewmodel.Bindings.FirstOrDefault(b2 => b2.VMPropertyName == vmPropertyName);

                if (b != null)
                {
                    view.SetBinding(targetProperty, b.ContextPropertyName, mode, converter, stringFormat);
                }
                else
                {
                    PropertyInfo pi = viewmodel.GetType().GetRuntimeProperty(vmPropertyName);
                    if (pi != null)
                    {
                        object value = pi.GetValue(viewmodel);
                        if (converter != null)
                        {
                            value = converter.Convert(value, pi.PropertyType, null, null);
                        }
                        view.SetValue(targetProperty, value);
                    }
                }
            }
        }

        public View CreateControlView()
        {
            _view = CreateView();
            return _view;
        }

        /// <summary>
        /// Only IsVisible changes matter here, and only a view model with CollapseWhenInvisible
        /// forces the parent to lay out again.
        /// </summary>
        private void _view_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(View.IsVisible))
            {
                if (GetViewModel().CollapseWhenInvisible)
                {
                    Services.Logger.Debug("ForceLayout CollapseWhenInvisible");
                    Parent.ForceLayout();
                }
            }
        }

        /// <summary>
        /// Until OnControlContextChanged caches the result, each call rescans for the first
        /// property marked with ViewModelAttribute, returning null if none is marked.
        /// </summary>
        public ControlViewModel GetViewModel()
        {
            if (_viewmodel != null)
            {
                return _viewmodel;
            }

            ControlViewModel viewmodel = null;
            foreach (var p in this.GetType().GetRuntimeProperties())
            {
                if (p.GetCustomAttribute<ViewModelAttribute>() != null)
                {
                    viewmodel = (ControlViewModel)p.GetValue(this);
                    break;
                }
            }

            return viewmodel;
        }

        public virtual void OnBoundsChanged()
        {
            if (_view != null)
            {
                // Removing before adding keeps exactly one subscription however often bounds
                // change.
                _view.PropertyChanged -= _view_PropertyChanged;
                _view.PropertyChanged += _view_PropertyChanged;
            }
        }

        /// <summary>
        /// Counts the X, Y, width and height constraints tied to another control, from 0 to 4; for
        /// example, relative X and Width give 2.
        /// </summary>
        public int GetNumberOfRelatives()
        {
            int count = 0;

            if (ComponentsControl.XConstraint.RelativeToControlId != null)
            {
                count++;
            }
            if (ComponentsControl.YConstraint.RelativeToControlId != null)
            {
                count++;
            }
            if (ComponentsControl.WidthConstraint.RelativeToControlId != null)
            {
                count++;
            }
            if (ComponentsControl.HeightConstraint.RelativeToControlId != null)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Only the visibility handler is removed; the tap recognizer stays on the view.
        /// </summary>
        public virtual void Dispose()
        {
            if (_view != null)
            {
                _view.PropertyChanged -= _view_PropertyChanged;
            }
        }
    }
}
