/*
 * When the app's bar is translucent, pushes the tab strip below the system bars. After the base
 * layout, every TabLayout child gets a top padding.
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
using Android.Graphics;
using Android.Util;

namespace Tortezo.Mobile.Droid
{
	public class CustomTabbedPageRenderer : TabbedPageRenderer
	{	
		public CustomTabbedPageRenderer(Context context) : base(context)
		{
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);

			if (TortezoMobile.Application == null || !TortezoMobile.Application.BarTranslucent)
				return;

			for (int i = 0; i < ChildCount; i++)
			{
				Android.Views.View child = GetChildAt(i);
					
				if (child is Google.Android.Material.Tabs.TabLayout)
				{
					Google.Android.Material.Tabs.TabLayout tabLayout = child as Google.Android.Material.Tabs.TabLayout;
														
					// The summed bar heights are treated as dp: 56 + 24 = 80 dp at density 2.0
					// gives 160 px of top padding.
					var actionBarHeight = Services.DisplayService.GetNavigationBarHeight() + Services.DisplayService.GetStatusBarHeight();
					
					float pixelsActionBarHeight = TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)actionBarHeight, Context.Resources.DisplayMetrics);
										
					tabLayout.SetPadding(0, (int)pixelsActionBarHeight, 0, 0);						
				}						
			}
		}
	}
}
