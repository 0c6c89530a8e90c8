// Stand-in for the Android host: the AndroidX libraries (core compat helpers, the activity chain,
// view pager, recycler view, swipe refresh, app compat toolbar, vector drawables).
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;

namespace AndroidX.Core.App
{
    public class ComponentActivity : Activity
    {
    }

    public static class ActivityCompat
    {
        /// <summary>
        /// The person grants every permission asked: the answer comes after this call returns,
        /// from the main looper, through the activity's OnRequestPermissionsResult.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Android.OS.Looper.MainLooper.Post(() =>
            {
                var results = new Permission[permissions.Length];
                for (int i = 0; i < permissions.Length; i++)
                {
                    AndroidX.Core.Content.ContextCompat.GrantedTable[permissions[i]] = true;
                    results[i] = Permission.Granted;
                }
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
            }

            /// <summary>
            /// Each setter stores nothing and returns the builder, so Build gives a blank
            /// Notification, unlike AndroidX, whose builder puts the title, text, icon, actions and
            /// style into it.
            /// </summary>
            public Builder SetContentTitle(string title) => this;

            public Builder SetContentText(string text) => this;

            public Builder SetOngoing(bool ongoing) => this;

            public Builder AddAction(int icon, string title, PendingIntent intent) => this;

            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetColor(int argb) => this;

            public Builder SetVibrate(long[] pattern) => this;

            public Builder SetStyle(Style style) => this;

            public Notification Build() => new Notification();
        }

        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string text) => this;
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// The runtime permissions granted so far; none on a fresh install.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<string, bool> GrantedTable = new System.Collections.Concurrent.ConcurrentDictionary<string, bool>();

        public static Permission CheckSelfPermission(Context context, string permission)
        {
            // The context is ignored, and any key in the table counts as granted whatever its
            // value, unlike Android, which checks what the app of that context holds.
            return GrantedTable.ContainsKey(permission) ? Permission.Granted : Permission.Denied;
        }
    }
}

namespace AndroidX.Core.Content.PM
{
    /// <summary>
    /// Keeps the namespace that Tortezo.Mobile.Droid imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceUsed
    {
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : ViewGroup
    {
        public NestedScrollView(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Core.App.ComponentActivity
    {
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context)
        {
        }

        public PagerAdapter Adapter { get; set; }

        public int PageMargin { get; set; }

        public int OffscreenPageLimit { get; set; }

        /// <summary>
        /// PageSelected is never raised and SetCurrentItem does nothing in this stub, whereas a
        /// ViewPager raises the event when another page is shown.
        /// </summary>
        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public void SetCurrentItem(int item, bool smoothScroll)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public int Position { get; }
        }
    }

    /// <summary>
    /// Supplies the pages of a ViewPager.
    /// </summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionNone = -2;

        public abstract int Count { get; }

        public virtual int GetItemPosition(Java.Lang.Object @object) => -1;

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => default;

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public void NotifyDataSetChanged()
        {
        }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context)
        {
        }

        public void SetLayoutManager(LayoutManager layout)
        {
        }

        /// <summary>
        /// The adapter is dropped, so no holder is ever created or bound here, unlike RecyclerView,
        /// which asks the adapter for the rows it lays out.
        /// </summary>
        public void SetAdapter(Adapter adapter)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        /// <summary>
        /// Creates and binds the view holders of a RecyclerView.
        /// </summary>
        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public virtual int GetItemViewType(int position) => default;

            public virtual void OnViewRecycled(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder)
            {
            }

            public void NotifyDataSetChanged()
            {
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            public ViewHolder(View itemView)
            {
            }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public bool RecycleChildrenOnDetach { get; set; }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount)
        {
        }

        public void SetSpanSizeLookup(SpanSizeLookup spanSizeLookup)
        {
        }

        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public bool Refreshing { get; set; }

        /// <summary>
        /// Refresh is never raised here, whereas the real layout raises it when the person pulls
        /// the content down.
        /// </summary>
        public event EventHandler Refresh;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}

namespace AndroidX.Vectordrawable.Graphics.Drawable
{
    public class VectorDrawableCompat : Java.Lang.Object
    {
    }
}
