/*
 * Draws a single-row grid with one button per entry of ItemsSource and keeps SelectedItem tied to
 * the last button tapped. Most bindable properties share one change handler. It follows the item
 * list when that list reports changes, and it clears and rebuilds every column and button on any
 * change. SelectedItem has its own handler that only recolors the buttons that already exist. A
 * tap writes the button's item into SelectedItem, and that change paints the selected and
 * unselected colors.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// One button per item of ItemsSource, in a single row; tapping a button selects its item.
    /// The item text is read from the item property named by ItemDisplayBinding.
    /// </summary>
    public class ComboBoxButtonsView : Grid
    {
        #region Bindable properties

        /// <summary>
        /// Each property created through Create rebuilds all buttons when it changes, colors
        /// included. By default unselected buttons get black text on white and selected ones get
        /// white text on black.
        /// </summary>
        public static readonly BindableProperty SelectedTextColorProperty = Create(nameof(SelectedTextColor), typeof(Color), Color.White);
        public static readonly BindableProperty SelectedBackgroundColorProperty = Create(nameof(SelectedBackgroundColor), typeof(Color), Color.Black);
        public static readonly BindableProperty DefaultTextColorProperty = Create(nameof(DefaultTextColor), typeof(Color), Color.Black);
        public static readonly BindableProperty DefaultBackgroundColorProperty = Create(nameof(DefaultBackgroundColor), typeof(Color), Color.White);
        public static readonly BindableProperty DefaultBorderColorProperty = Create(nameof(DefaultBorderColor), typeof(Color), Color.Black);
        public static readonly BindableProperty SelectedBorderColorProperty = Create(nameof(SelectedBorderColor), typeof(Color), Color.White);
        public static readonly BindableProperty BorderWidthProperty = Create(nameof(BorderWidth), typeof(double), 0d);
        /// <summary>
        /// Names a public property of each item that GetItemText reads by reflection. An empty
        /// value makes every button show the item's ToString().
        /// </summary>
        public static readonly BindableProperty ItemDisplayBindingProperty = Create(nameof(ItemDisplayBinding), typeof(string), "Title");
        public static readonly BindableProperty ItemDisplayBoldProperty = Create(nameof(ItemDisplayBold), typeof(bool), false);
        public static readonly BindableProperty ItemDisplayCaseProperty = Create(nameof(ItemDisplayCase), typeof(LabelCase), LabelCase.None);
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), typeof(double), 12d);
        public static readonly BindableProperty FixedWidthProperty = Create(nameof(FixedWidth), typeof(double), 0d);
        public static readonly BindableProperty LayoutModeProperty = Create(nameof(LayoutMode), typeof(LayoutMode), LayoutMode.Static);
        public static readonly BindableProperty DisplayModeProperty = Create(nameof(DisplayMode), typeof(DisplayMode), DisplayMode.Rect);
        public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IList), null);
        /// <summary>
        /// Registered directly, not through Create, so a change of selection only recolors the
        /// buttons in place and never rebuilds them. TwoWay lets a tap flow back to the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ComboBoxButtonsView), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((ComboBoxButtonsView)b).RefreshColors());

        /// <summary>
        /// Any change of these properties rebuilds the buttons.
        /// </summary>
        static BindableProperty Create(string name, System.Type type, object defaultValue)
        {
            // The handler gets the old and new values so that OnItemsPropertyChanged can move its
            // collection subscription from one list to the other.
            return BindableProperty.Create(name, type, typeof(ComboBoxButtonsView), defaultValue,
                propertyChanged: (b, o, n) => ((ComboBoxButtonsView)b).OnItemsPropertyChanged(o, n));
        }

        #endregion

        #region Properties

        public Color SelectedTextColor { get { return (Color)GetValue(SelectedTextColorProperty); } set { SetValue(SelectedTextColorProperty, value); } }
        public Color SelectedBackgroundColor { get { return (Color)GetValue(SelectedBackgroundColorProperty); } set { SetValue(SelectedBackgroundColorProperty, value); } }
        public Color DefaultTextColor { get { return (Color)GetValue(DefaultTextColorProperty); } set { SetValue(DefaultTextColorProperty, value); } }
        public Color DefaultBackgroundColor { get { return (Color)GetValue(DefaultBackgroundColorProperty); } set { SetValue(DefaultBackgroundColorProperty, value); } }
        public Color DefaultBorderColor { get { return (Color)GetValue(DefaultBorderColorProperty); } set { SetValue(DefaultBorderColorProperty, value); } }
        public Color SelectedBorderColor { get { return (Color)GetValue(SelectedBorderColorProperty); } set { SetValue(SelectedBorderColorProperty, value); } }
        public double BorderWidth { get { return (double)GetValue(BorderWidthProperty); } set { SetValue(BorderWidthProperty, value); } }
        public string ItemDisplayBinding { get { return (string)GetValue(ItemDisplayBindingProperty); } set { SetValue(ItemDisplayBindingProperty, value); } }
        public bool ItemDisplayBold { get { return (bool)GetValue(ItemDisplayBoldProperty); } set { SetValue(ItemDisplayBoldProperty, value); } }
        public LabelCase ItemDisplayCase { get { return (LabelCase)GetValue(ItemDisplayCaseProperty); } set { SetValue(ItemDisplayCaseProperty, value); } }
        public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
        public double FixedWidth { get { return (double)GetValue(FixedWidthProperty); } set { SetValue(FixedWidthProperty, value); } }
        public LayoutMode LayoutMode { get { return (LayoutMode)GetValue(LayoutModeProperty); } set { SetValue(LayoutModeProperty, value); } }
        public DisplayMode DisplayMode { get { return (DisplayMode)GetValue(DisplayModeProperty); } set { SetValue(DisplayModeProperty, value); } }
        public IList ItemsSource { get { return (IList)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        /// <summary>
        /// A plain field, not a bindable property, so it cannot be data-bound.
        /// </summary>
        private string _fontFamily;

        /// <summary>
        /// Plain property; setting it rebuilds the buttons.
        /// </summary>
        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                _fontFamily = value;
                // Rebuilds on every set, even when the value is unchanged, because fonts are
                // copied into each button only when the button is created.
                RefreshButtons();
            }
        }

        #endregion

        public ComboBoxButtonsView()
        {
            // With no spacing, adjacent buttons touch, so the borders alone separate them.
            ColumnSpacing = 0;
            RowSpacing = 0;
        }

        /// <summary>
        /// For colors, sizes, modes and strings neither type check matches, so only the rebuild
        /// runs. Unhooking the old list stops its later changes from rebuilding this view.
        /// </summary>
        void OnItemsPropertyChanged(object oldValue, object newValue)
        {
            // A collection source is followed, so items added later get their button.
            if (oldValue is INotifyCollectionChanged)
                (oldValue as INotifyCollectionChanged).CollectionChanged -= ItemsSource_CollectionChanged;
            if (newValue is INotifyCollectionChanged)
                (newValue as INotifyCollectionChanged).CollectionChanged += ItemsSource_CollectionChanged;
            RefreshButtons();
        }

        void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Posted to the main thread because RefreshButtons changes Children and
            // ColumnDefinitions. Any add, remove or replace rebuilds the whole row.
            Device.BeginInvokeOnMainThread(RefreshButtons);
        }

        void RefreshButtons()
        {
            // Everything is cleared first, so a null ItemsSource leaves an empty grid with no
            // columns.
            Children.Clear();
            ColumnDefinitions.Clear();
            if (ItemsSource == null)
                return;

            // Created on each rebuild with the current ItemDisplayCase, so a change of case takes
            // effect with the rebuild that it triggers.
            var converter = new i18nStringConverter(ItemDisplayCase);
            int column = 0;
            foreach (var item in ItemsSource)
            {
                // Static shares the width equally, Dynamic sizes each button to its text, and
                // FixedWidth gives every button FixedWidth.
                GridLength width = GridLength.Star;
                // Example: for 3 items in a 300-wide view, Static gives each column 100, while
                // FixedWidth 80 gives 80 each whatever the view width.
                if (LayoutMode == LayoutMode.Dynamic)
                    width = GridLength.Auto;
                else if (LayoutMode == LayoutMode.FixedWidth)
                    width = new GridLength(FixedWidth);
                ColumnDefinitions.Add(new ColumnDefinition { Width = width });

                // CornerRadius example: with RoundedRect and FontSize 14.7, the radius is
                // (int)14.7 = 14. With Rect it is always 0.
                var button = new Xamarin.Forms.Button
                {
                    Text = converter.Convert(GetItemText(item), typeof(string), null, null) as string,
                    FontSize = FontSize,
                    FontFamily = FontFamily,
                    FontAttributes = ItemDisplayBold ? FontAttributes.Bold : FontAttributes.None,
                    BorderWidth = BorderWidth,
                    CornerRadius = DisplayMode == DisplayMode.RoundedRect ? (int)FontSize : 0,
                    CommandParameter = item,
                };
                // The item is read back from CommandParameter. Setting SelectedItem runs its
                // propertyChanged, which recolors every button.
                button.Clicked += (s, e) => SelectedItem = ((Xamarin.Forms.Button)s).CommandParameter;
                // The column is the item's position in the list. Row 0 is always used.
                Children.Add(button, column, 0);
                column++;
            }
            // Recolors after the rebuild so that an existing SelectedItem is highlighted on the
            // new buttons.
            RefreshColors();
        }

        void RefreshColors()
        {
            foreach (var child in Children)
            {
                var button = child as Xamarin.Forms.Button;
                // Static object.Equals handles null on either side and otherwise uses the item's
                // own Equals. With SelectedItem null, only a button whose item is null counts as
                // selected.
                bool selected = button != null && Equals(button.CommandParameter, SelectedItem);
                if (button == null)
                    continue;
                button.TextColor = selected ? SelectedTextColor : DefaultTextColor;
                button.BackgroundColor = selected ? SelectedBackgroundColor : DefaultBackgroundColor;
                button.BorderColor = selected ? SelectedBorderColor : DefaultBorderColor;
            }
        }

        /// <summary>
        /// Example: with ItemDisplayBinding "Title" and an item whose Title is "Home", the text is
        /// "Home". If the item has no such property, its ToString() is used. A null item, or a null
        /// property value, gives null text.
        /// </summary>
        string GetItemText(object item)
        {
            if (item == null)
                return null;
            if (string.IsNullOrEmpty(ItemDisplayBinding))
                return item.ToString();
            // GetRuntimeProperty also finds public properties inherited from base types.
            var property = item.GetType().GetRuntimeProperty(ItemDisplayBinding);
            return property != null ? property.GetValue(item)?.ToString() : item.ToString();
        }
    }
}
