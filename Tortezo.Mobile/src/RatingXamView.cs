/*
 * Draws a rating bar of ten images that alternate left and right star halves, so each pair forms
 * one star and each step of Note is half a star. The setter of the bindable Note records the old
 * value in _lastNote before storing the new one. When Note changes, OnPropertyChanged calls
 * UpdateStarImages, which reassigns only the images whose file differs between the old and new
 * note. Tapping an image sets Note to that image's one-based position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class RatingXamView : RelativeLayout
    {
		public const string STAR_LEFT_EMPTY = "star_left_empty.png";
		public const string STAR_LEFT_FULL = "star_left_full.png";
		public const string STAR_RIGHT_EMPTY = "star_right_empty.png";
		public const string STAR_RIGHT_FULL = "star_right_full.png";

        public static readonly BindableProperty NoteProperty = BindableProperty.Create (propertyName: "Note", returnType: typeof(int), declaringType: typeof(RatingXamView), defaultValue: 0);
        List<CachedImage> _ratings;
        /// <summary>
        /// The note the images currently show, so UpdateStarImages can skip images that need no
        /// change.
        /// </summary>
        int _lastNote;

        public int Note {
            get { return (int)this.GetValue (RatingXamView.NoteProperty); }
            set  
            {
                _lastNote = Note;
                this.SetValue (RatingXamView.NoteProperty, value);         
            }
        }

        public RatingXamView ()
        {
            _ratings = new List<CachedImage> ();
            // Must run first, because the loop below walks the ten images it creates.
            this.SetUpImage ();

			int index = 0;
			foreach (var item in _ratings) {
				int position = index;
				// Behind each image sits an extra empty star; the tappable image is added next
				// with the same bounds. x is position*H/2 plus 2*(W - 10*H/2)/10 times (0.5 +
				// position/2), with integer division, so both halves of a pair touch. With W=300
				// and H=40, positions 0 and 1 sit at 10 and 30, positions 2 and 3 at 70 and 90,
				// and position 9 ends at 290.
				this.Children.Add ( new CachedImage { Source = index % 2 == 0 ? STAR_LEFT_EMPTY : STAR_RIGHT_EMPTY },
					Constraint.RelativeToParent ((parent) => (position  * (parent.Height/2)) + ((((parent.Width - (parent.Height/2 * _ratings.Count))/(_ratings.Count)) *2) * (0.5 + (position /2)) )), 	
					Constraint.Constant (0),
					Constraint.RelativeToParent ((parent) => (parent.Height /2)),
					Constraint.RelativeToParent ((parent) => parent.Height));
				
				this.Children.Add (item, 
              Constraint.RelativeToParent ((parent) => (position  * (parent.Height/2)) + ((((parent.Width - (parent.Height/2 * _ratings.Count))/(_ratings.Count)) *2) * (0.5 + (position /2)) )), 
					Constraint.Constant (0),
					Constraint.RelativeToParent ((parent) => (parent.Height /2)),
					Constraint.RelativeToParent ((parent) => parent.Height));
				index++;
			}
		}

        protected override void OnPropertyChanged ([CallerMemberName]string propertyName = null)
        {
            base.OnPropertyChanged (propertyName);

            if (propertyName == "Note")
                this.UpdateStarImages ();
        }

        void UpdateStarImages ()
        {
            int index = 0;
            foreach (var item in _ratings) {
                string last = this.GetStarFileName (_lastNote, index);
                string current = this.GetStarFileName (Note, index);
                if (last != current) {
					item.Source = current;
                }
                index++;
            }
            // The note the stars now show: a note set through its binding skips the setter above.
            _lastNote = Note;
        }

		void SetUpImage ()
		{
			for (int index = 0; index < 10; index++) {	
				var image = new CachedImage { Source = index %2 == 0 ? STAR_LEFT_EMPTY : STAR_RIGHT_EMPTY };
				_ratings.Add (image);

                // Checked once at construction: images built while the view is disabled get no tap
                // handler, and the inner check covers a view disabled later.
                if (this.IsEnabled)
                {
                    image.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command  = new Command(() =>
                        {
                            if (this.IsEnabled)
                            {
                                this.Note = _ratings.IndexOf(image) + 1;
                                this.UpdateStarImages();
                            }
                        })
                    });
                }
            }
        }

        /// <summary>
        /// Gets the name of the star file.
        /// </summary>
        /// <returns>The star file name.</returns>
        /// <param name="rating">Rating.</param>
        /// <param name="position">Position.</param>
        string GetStarFileName(int rating, int position)
        {
            int lastPosition = position + 1;
            // Full once the note reaches this one-based position: a note of 3 fills positions 0, 1
            // and 2, which are a left, a right and a left half.
            if (rating >= lastPosition)
            {
                return (position %2) == 0 ? STAR_LEFT_FULL : STAR_RIGHT_FULL;
            }
            else
                return (position % 2) == 0 ? STAR_LEFT_EMPTY : STAR_RIGHT_EMPTY;
        }
    }
}
