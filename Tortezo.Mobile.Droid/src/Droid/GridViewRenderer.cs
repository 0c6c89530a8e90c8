/*
 * Renders GridView as a RecyclerView with a GridLayoutManager inside a SwipeRefreshLayout. The
 * native views are built once in OnElementChanged, and only when a cell page and an ItemsSource
 * are present. A pull calls Element.Refresh, and IsRefreshing changes drive the spinner. The
 * adapter builds each cell by rendering a page's controls for its item into a Forms AbsoluteLayout
 * and converting that to a native view. When HeaderPageReference is set, position 0 is a header
 * that spans all columns and has its own height. Any collection change reloads the whole list, and
 * detaching unhooks the handlers and drops the adapter.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Tortezo.Mobile.Droid;
using Font = Xamarin.Forms.Font;
using SupportVectorDrawable = AndroidX.Vectordrawable.Graphics.Drawable.VectorDrawableCompat;
using TextAlignment = Android.Views.TextAlignment;
using LayoutDirection = Android.Views.LayoutDirection;
using AndroidGravity = Android.Views.GravityFlags;

using AndroidApp = Android.App.Application;
using Android.Graphics;
using Tortezo.Mobile.Components;

using AndroidX.SwipeRefreshLayout.Widget;
using Tortezo.Mobile;

[assembly: ExportRenderer(typeof(GridView), typeof(GridViewRenderer))]
namespace Tortezo.Mobile.Droid
{
    public class GridViewRenderer : ViewRenderer<GridView, SwipeRefreshLayout>
    {

        private SwipeRefreshLayout _layout;
        private RecyclerView _recyclerView;
        private GridViewAdapter _adapter;
        private GridLayoutManager _layoutManager;

        public GridViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<GridView> e)
        {
            base.OnElementChanged(e);

            // The Control == null check means the native tree is built only for the first element
            // that meets these conditions.
            if (Control == null && Element != null && Element.CellPageReference != null && Element.ItemsSource != null)
            {
                _adapter = new GridViewAdapter(Context, Element);

                _recyclerView = new RecyclerView(Context);
                _layoutManager = new GridLayoutManager(Context, Element.Columns);

                // Children are handed back to the recycled-view pool when the RecyclerView
                // detaches.
                _layoutManager.RecycleChildrenOnDetach = true;

                _layoutManager.SetSpanSizeLookup(new GridViewSpanSizeLookup(Element));

                _recyclerView.SetLayoutManager(_layoutManager);

                _recyclerView.SetAdapter(_adapter);

                _layout = new SwipeRefreshLayout(Context);

                _layout.AddView(_recyclerView);

                _layout.Refresh += Layout_Refresh;

                // Pull-to-refresh is read once here, so later changes to IsPullToRefreshEnabled
                // are not applied.
                _layout.Enabled = Element.IsPullToRefreshEnabled;

                if (Element.ItemsSource is INotifyCollectionChanged)
                {
                    (Element.ItemsSource as INotifyCollectionChanged).CollectionChanged += ItemsSource_CollectionChanged;
                }

                SetNativeControl(_layout);
            }

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if(e.PropertyName == "IsRefreshing" && _layout != null)
            {
                _layout.Refreshing = Element.IsRefreshing;
            }
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            if (_layout != null)
            {
                _layout.Refresh -= Layout_Refresh;

                // Undoes the subscriptions made in OnElementChanged, so the source no longer calls
                // into a detached renderer.
                if (Element.ItemsSource is INotifyCollectionChanged)
                {
                    (Element.ItemsSource as INotifyCollectionChanged).CollectionChanged -= ItemsSource_CollectionChanged;
                }

                _adapter.Dispose();
                _recyclerView.SetAdapter(null);
                _layoutManager = null;
                _layout = null;
                _adapter = null;
                _recyclerView = null;
            }
        }

        void Layout_Refresh(object sender, EventArgs e)
        {
            if (Element != null)
            {
                Element.Refresh();
            }
        }

        void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change redraws the whole list. The call is posted so the adapter is notified on
            // the UI thread, unless the view was detached (and its adapter dropped) meanwhile.
            Device.BeginInvokeOnMainThread(() =>
            {
                _adapter?.NotifyDataSetChanged();
            });
        }

        public class GridViewAdapter : RecyclerView.Adapter
        {
            private const int ITEM_TYPE_NORMAL = 10;
            private const int ITEM_TYPE_HEADER = 11;

            private Context _context;
            private GridView _gridview;

            private int _rowHeight;
            private int _headerRowHeight;

            public GridViewAdapter(Context context, GridView gridview)
            {
                _context = context;
                _gridview = gridview;

                // Row heights are converted from dp to pixels once, for the holders' layout
                // parameters; binding still uses the dp values for Forms bounds.
                _rowHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, gridview.RowHeight, context.Resources.DisplayMetrics);
                _headerRowHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, gridview.HeaderRowHeight, context.Resources.DisplayMetrics);
            }

            /// <summary>
            /// The header is not an extra row: when it is present, it renders the first element of
            /// ItemsSource.
            /// </summary>
            public override int ItemCount => _gridview.ItemsSource.CountExt();

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var viewholder = holder as GridViewViewHolder;

                var item = _gridview.ItemsSource.ElementAtExt(position);

                Tortezo.Mobile.Components.Page p = null;

                // Position 0 uses the header page only when HeaderPageReference is set; all other
                // positions use the cell page.
                if (position == 0 && _gridview.HeaderPageReference != null)
                {
                    p = _gridview.HeaderPageReference.GetPage();
                }
                else
                {
                    p = _gridview.CellPageReference.GetPage();
                }

                var absoluteLayout = new Xamarin.Forms.AbsoluteLayout();

                var parent = new CellControlParent(item, p);

                // The parent width in pixels is converted to dp for Forms layout. For example,
                // 1080 px at a density of 3.0 gives 360 dp. A header is then 360 wide, and with 3
                // columns each cell is 120 wide (integer division).
                var width = (int)ViewUtils.ConvertPixelsToDp(viewholder.Parent.Width, _context);

                if (position == 0 && _gridview.HeaderPageReference != null)
                {
                    parent.Bounds = new Xamarin.Forms.Rectangle(0, 0, width, _gridview.HeaderRowHeight);
                }
                else
                {
                    parent.Bounds = new Xamarin.Forms.Rectangle(0, 0, width / _gridview.Columns, _gridview.RowHeight);
                }

                // Builds the page's controls into the layout and binds them to this row's item.
                TortezoMobile.Renderer.RenderComponentControlsToLayout(p.Controls, parent, absoluteLayout, item);

                var view = ViewUtils.ConvertFormsToNative(absoluteLayout, width, (int)parent.Bounds.Height, _context);


                viewholder.Bind(view, parent, item);
            }


            /// <summary>
            /// Separate view types keep header and normal holders apart, so a holder created with
            /// one row height is never reused for the other.
            /// </summary>
            public override int GetItemViewType(int position)
            {
                if (position == 0 && _gridview.HeaderPageReference != null)
                {
                    return ITEM_TYPE_HEADER;
                }

                return ITEM_TYPE_NORMAL;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                int height = -1;

                if (viewType == ITEM_TYPE_HEADER)
                {
                    height = _headerRowHeight;
                }
                else
                {
                    height = _rowHeight;
                }

                // Each holder gets its own RelativeLayout container; the RecyclerView parent is
                // kept so that Bind can read its width.
                return new GridViewViewHolder(parent, new Android.Widget.RelativeLayout(_context), height, _gridview);
            }

            public override void OnViewRecycled(Java.Lang.Object holder)
            {
                base.OnViewRecycled(holder);
            }


            public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
            {
                base.OnViewDetachedFromWindow(holder);

                var viewholder = holder as GridViewViewHolder;

                viewholder.Unbind();


            }

            /// <summary>
            /// Drops the context and GridView references; the renderer calls this when it detaches.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);

                _context = null;
                _gridview = null;
            }
        }

        public class GridViewViewHolder : RecyclerView.ViewHolder
        {
            ViewGroup _container;

            public ViewGroup Parent { get; set; }

            public CellControlParent CellControlParent { get; set; }

            object _item;

            GridView _gridview;

            public GridViewViewHolder(ViewGroup parent, ViewGroup itemView, int height, GridView gridview) : base(itemView)
            {
                _gridview = gridview;

                Parent = parent;

                _container = itemView;

                // A width of -1 is MATCH_PARENT; the height is the fixed pixel height chosen in
                // OnCreateViewHolder.
                _container.LayoutParameters = new ViewGroup.LayoutParams(-1, height);


            }

            void _container_Click(object sender, EventArgs e)
            {
                if (_item != null)
                {
                    // The tap is reported with a null group and the bound item.
                    _gridview.InvokeItemTapped(sender, new ItemTappedEventArgs(null, _item));
                }
            }

            public void Bind(Android.Views.View view, CellControlParent parent, object item)
            {
                _item = item;

                // Holders are reused, so the controls of the previously bound cell are disposed
                // before the new ones take their place.
                if (CellControlParent != null)
                {
                    foreach (var control in CellControlParent.Controls)
                    {
                        control.Dispose();
                    }
                }

                // Removing the handler before adding it keeps exactly one Click subscription
                // however many times the holder is bound.
                _container.Click -= _container_Click;
                _container.Click += _container_Click;

                CellControlParent = parent;

                // The container only ever holds the view for the current item.
                _container.RemoveAllViews();
                _container.AddView(view);

            }

            public void Unbind()
            {
            }
        }

        class GridViewSpanSizeLookup : GridLayoutManager.SpanSizeLookup
        {
            private GridView _gridview;

            public GridViewSpanSizeLookup(GridView gridview)
            {
                _gridview = gridview;
            }

            /// <summary>
            /// A header takes every span of the row, e.g. 3 spans when Columns is 3; every other
            /// item takes one span.
            /// </summary>
            public override int GetSpanSize(int position)
            {

                if (position == 0 && _gridview.HeaderPageReference != null)
                {
                    return _gridview.Columns;
                }

                return 1;
            }
        }
    }
}
