/*
 * When the context changes and the view model has a non-blank media URL, the player view receives
 * a cache URI derived from that URL by the file service, along with the view model's autoplay and
 * controls settings. A blank URL leaves the player as it was.
 */
using System;
using Xamarin.Forms;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
	[Tortezo.Mobile.Attributes.Control("tortezo.tour.mediaplayer", 1, "Media player", true, "#0D99C6")]
	public class MediaPlayer : Control
	{
        protected MediaPlayerView _mediaPlayer = null;

        [ViewModel] public MediaPlayerViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
			_mediaPlayer = new MediaPlayerView();
			return _mediaPlayer;
		}


        protected override void OnContextChanged(object context)
        {
            if (!String.IsNullOrWhiteSpace(ViewModel.MediaUrl))
            {
                bool alreadyCached = Services.Files.IsFileCached(ViewModel.MediaUrl);

                var path = Services.Files.CacheUriFromUrl(ViewModel.MediaUrl);
                
				_mediaPlayer.AutoPlay = ViewModel.AutoPlay;
				_mediaPlayer.ShowControls = ViewModel.ShowControls;
				_mediaPlayer.MediaUrl = path;
            }
        }
	}

}
