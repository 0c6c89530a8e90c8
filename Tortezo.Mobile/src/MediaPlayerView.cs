/*
 * Describes a media player view with plain, non-bindable settings and a Completed event that is
 * raised through InvokeCompleted.
 */
using System;

using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class MediaPlayerView : View
    {
        public String MediaUrl { get; set; }
        public Boolean AutoPlay { get; set; }
        public Boolean ShowControls { get; set; }

        public event EventHandler Completed;
        public void InvokeCompleted()
        {
            // Null-conditional invoke, so a call with no subscribers does nothing.
            Completed?.Invoke(this, new EventArgs());
        }

    
    }
}
