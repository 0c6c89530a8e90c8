/*
 * Shares plain text by starting a send intent with subject and text extras, shown through a
 * chooser titled with the translated "share" string.
 */
using Android.Content;
using Tortezo.Mobile;
using Tortezo.Mobile.Droid;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ShareService : IShare
    {
        public void ShareContent(string subject, string content)
        {
            Intent emailIntent = new Intent(Intent.ActionSend);
            emailIntent.SetType("text/plain");
            emailIntent.PutExtra(Intent.ExtraSubject, subject);
            emailIntent.PutExtra(Intent.ExtraText, content);
            Forms.Context.StartActivity(Intent.CreateChooser(emailIntent, i18n.Translate("share",null)));
        }
    }
}
