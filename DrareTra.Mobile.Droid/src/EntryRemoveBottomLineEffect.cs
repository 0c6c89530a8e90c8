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
                // A transparent background drops the underline drawable; returning here skips the
                // SearchView branch.
                editText.SetBackgroundColor(Color.Transparent);
                return;
            }
            if (Control is SearchView)
            {
                SearchView editText = Control as SearchView;
                // If the layout differs, a cast returns null or an index is missing; the exception
                // is swallowed and the underline stays.
                try
                {
                    // Walks a fixed child path (0, then 2, then 1) into the SearchView layout to
                    // reach the plate that draws the underline.
                    LinearLayout linjris = editText;
                    LinearLayout linjris2 = linjris.GetChildAt(0) as LinearLayout;
                    LinearLayout linjris3 = linjris2.GetChildAt(2) as LinearLayout;
                    LinearLayout linjris4 = linjris3.GetChildAt(1) as LinearLayout;

                    linjris4.SetBackgroundColor(Color.Transparent);
                }
                catch (Exception)
                { }
            }
            
        }

        protected override void OnDetached()
        {
        }
    }
}
