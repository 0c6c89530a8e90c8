/*
 * A platform effect that clears the background of Android text inputs so their default underline
 * no longer shows. A plain EditText is cleared directly, while for a SearchView the code walks
 * down its nested child layouts to reach the inner plate.
 */
using Android.Graphics;
using Android.Widget;
using System;
using Xamarin.Forms.Platform.Android;

namespace DrareTra.Mobile.Droid
{
    public class EntryRemoveBottomLineEffect: PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Control is EditText)
            {
                EditText editText = Control as EditText;
                editText.SetBackgroundColor(Color.Transparent);
                return;
            }
            if (Control is SearchView)
            {
                SearchView searchView = Control as SearchView;
                try
                {
                    // Child indices 0, 2 and 1 assume a fixed SearchView layout. If a child is
                    // missing or is not a LinearLayout, the next call throws and the empty catch
                    // leaves the control unchanged.
                    LinearLayout searchBar = searchView.GetChildAt(0) as LinearLayout;
                    LinearLayout searchEditFrame = searchBar.GetChildAt(2) as LinearLayout;
                    LinearLayout searchPlate = searchEditFrame.GetChildAt(1) as LinearLayout;

                    searchPlate.SetBackgroundColor(Color.Transparent);
                }
                catch (Exception)
                { }
            }
            
        }

        /// <summary>
        /// Nothing is restored on detach, so the transparent background stays.
        /// </summary>
        protected override void OnDetached()
        {
        }
    }
}
