/*
 * Extends the Forms list view with two bindable settings, an estimated row height and a
 * remove-selection flag; the class only stores them and adds no behavior of its own.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class V2CustomListView : ListView
    {
        /// <summary>
        /// Defaults to 90 unless set or bound, and no range check applies.
        /// </summary>
        public static readonly BindableProperty EstimatedRowHeightProperty =
            BindableProperty.Create(propertyName: "EstimatedRowHeight",
                returnType: typeof(int),
                declaringType: typeof(V2CustomListView),
                defaultValue: 90);

        public static readonly BindableProperty RemoveSelectionProperty=
            BindableProperty.Create(propertyName: "RemoveSelection",
                returnType: typeof(bool),
                declaringType: typeof(V2CustomListView),
                defaultValue: false);

        public V2CustomListView()
        {
        }

        /// <summary>
        /// Passes the caching strategy to the base list view; the parameterless constructor keeps
        /// the base default.
        /// </summary>
        public V2CustomListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
        }

        public int EstimatedRowHeight
        {
            get { return (int)GetValue(EstimatedRowHeightProperty); }
            set { SetValue(EstimatedRowHeightProperty, value); }
        }

        public bool RemoveSelection
        {
            get { return (bool)GetValue(RemoveSelectionProperty); }
            set { SetValue(RemoveSelectionProperty, value); }
        }
    }
}
