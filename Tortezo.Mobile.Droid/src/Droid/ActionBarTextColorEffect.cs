using Android.Text;
using AndroidX.AppCompat.App;
using Xamarin.Forms;

namespace Tortezo.Mobile.Droid
{
	public class ActionBarTextColorEffect : Xamarin.Forms.Platform.Android.PlatformEffect
	{
		/// <summary>
		/// Colours the page's title red on the platform action bar of the current activity when
		/// the effect is attached.
		/// </summary>
		protected override void OnAttached()
		{

			var actionBar = (Forms.Context as Android.App.Activity).ActionBar;

			var formattedString = new SpannableString((Element as Xamarin.Forms.Page).Title);
			// The span covers the whole string, from 0 to its length.
			formattedString.SetSpan(new Android.Text.Style.ForegroundColorSpan(Android.Graphics.Color.Red), 0, formattedString.Length(), SpanTypes.ExclusiveExclusive);

			actionBar.TitleFormatted = formattedString;
		}

		protected override void OnDetached()
		{

		}
	}
}
