using System.Linq;
using FFImageLoading.Forms;
using Tortezo.Mobile;
using Xamarin.Forms;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// The stars of a rating follow its bound note (a finished ride's rating after it is edited);
    /// the phone shows the note, not the stars.
    /// </summary>
    public class RatingTests
    {
        [Fact]
        public void ALoweredBoundNoteEmptiesTheStarsAboveIt()
        {
            var rating = new RatingXamView();
            rating.SetValue(RatingXamView.NoteProperty, 8);
            rating.SetValue(RatingXamView.NoteProperty, 4);

            Assert.Equal(4, rating.Children.OfType<CachedImage>().Count(i => ((FileImageSource)i.Source).File.EndsWith("_full.png")));
        }
    }
}
