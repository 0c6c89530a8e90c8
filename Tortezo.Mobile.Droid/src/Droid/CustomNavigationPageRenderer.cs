/*
 * Lets page content extend under a translucent navigation bar. With the app's BarTranslucent flag
 * off, layout is left to the base renderer. With it on, the Forms page gets the whole area as its
 * container, and every child view except the toolbar is stretched over it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Platform.Android.AppCompat;
using Xamarin.Forms;
using Tortezo.Mobile.Droid;
using static Android.Gms.Common.Apis.Api;
using Xamarin.Forms.Platform.Android;
using Android.Views;
using Page = Xamarin.Forms.Page;
using System.ComponentModel;

namespace Tortezo.Mobile.Droid
{
	public class CustomNavigationPageRenderer : NavigationPageRenderer
	{
		public CustomNavigationPageRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (TortezoMobile.Application != null && TortezoMobile.Application.BarTranslucent)
			{
			}			

		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			if (TortezoMobile.Application == null || !TortezoMobile.Application.BarTranslucent)
			{
				base.OnLayout(changed, l, t, r, b);
			}
			else
			{
				// Forms works in dp, so pixel extents are converted: 1080 px wide at density 3.0
				// becomes 360 dp.
				double width = Context.FromPixels(r - l);
				double height = Context.FromPixels(b - t);
				base.OnLayout(changed, l, t, r, b);

				Element.ContainerArea = new Rectangle(0, 0, width, height);
				Element.ForceLayout();

				for (int i = 0; i < ChildCount; i++)
				{
					Android.Views.View child = GetChildAt(i);
					if (child is AndroidX.AppCompat.Widget.Toolbar)
						continue;
					child.Layout(0, 0, r, b);
				}
			}
		}
	}
}
