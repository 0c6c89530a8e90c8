/*
 * Holds the visual state shared by every control, and each property raises a change notification
 * so bound views update. Control binds these properties by name and reads CollapseWhenInvisible
 * and TapAction directly. Bindings maps view-model property names to context property names for
 * controls bound straight to their context.
 */
using Tortezo.Mobile.Attributes;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ControlViewModel : BaseViewModel
    {
        /// <summary>
        /// Looked up by Control.SetBinding when the view's binding context is not this view model.
        /// </summary>
        public List<ControlViewModelBinding> Bindings { get; set; }

        public ControlViewModel()
        {
            Bindings = new List<ControlViewModelBinding>();
        }

        Color _backgroundColor;
        [Property(DefaultValue = "#ffffff", Order = 100)]
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                OnPropertyChanged();
            }
        }

        double _backgroundOpacity;
        /// <summary>
        /// Control writes this into the alpha of BackgroundColor on each context change, so with 0
        /// the background is fully transparent whatever the color.
        /// </summary>
        [Property(DefaultValue = 0, Order = 101)]
        public double BackgroundOpacity
        {
            get { return _backgroundOpacity; }
            set
            {
                _backgroundOpacity = value;
                OnPropertyChanged();
            }
        }

        double _opacity;
        [Property(DefaultValue = 1, Order = 102)]
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                OnPropertyChanged();
            }
        }

        bool _isVisible;
        [Property(DefaultValue = true, Order = 103)]
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged();
            }
        }

        bool _isEnabled;
        [Property(DefaultValue = true, Order = 104)]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged();
            }
        }

        double _rotation;
        [Property(DefaultValue = 0, Order = 105)]
        public double Rotation
        {
            get { return _rotation; }
            set
            {
                _rotation = value;
                OnPropertyChanged();
            }
        }

        bool _collapseWhenInvisible;
        /// <summary>
        /// Read by Control whenever the view's IsVisible changes; when true, the parent is made to
        /// lay out again.
        /// </summary>
        [Property(DefaultValue = false, Order = 106)]
        public bool CollapseWhenInvisible
        {
            get { return _collapseWhenInvisible; }
            set
            {
                _collapseWhenInvisible = value;
                OnPropertyChanged();
            }
        }

        Action _tapAction;
        /// <summary>
        /// The tap command reads this at tap time, so a later replacement takes effect. A
        /// recognizer is only added at a context change where this is non-null.
        /// </summary>
        [Property(DisplayName = "Tap Action", Order = 107)]
        public Action TapAction
        {
            get { return _tapAction; }
            set
            {
                _tapAction = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Appends without checking for duplicates; SetBinding uses only the first entry for a
        /// name.
        /// </summary>
        public void AddBinding(string propertyName, string contextPropertyName)
        {
            Bindings.Add(new ControlViewModelBinding
            {
                VMPropertyName = propertyName,
                ContextPropertyName = contextPropertyName
            });
        }
    }

    public class ControlViewModelBinding
    {
        public string VMPropertyName { get; set; }
        public string ContextPropertyName { get; set; }
    }
}
