/*
 * A recorder bar with a record button on the left, a time label in the centre and a delete button
 * on the right. The control only lays these views out and forwards clicks, while the view model
 * holds the state shown through bindings. CreateView builds the three views once.
 * OnContextChanged, which needs them, re-adds them to the layout and binds them to the current
 * view model, and OnBoundsChanged then calls the view model's InitBindings.
 */
using static Tortezo.Mobile.Services;
using System;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.soundrecorder", 1, "Sound Recorder", true, "#DD88EE")]
    public class SoundRecorder : Control
    {
        /// <summary>
        /// Each button column is BUTTON_SIZE + 2 * MARGIN = 104 wide, and TEXT_SIZE is the width of
        /// the label column.
        /// </summary>
        private const int MARGIN = 30;
        private const int BUTTON_SIZE = 44;
        private const int TEXT_SIZE = 54;

        private RelativeLayout _layout;
        private ButtonView _recordButton;
        private Xamarin.Forms.Label _timeLabel;
        private ButtonView _deleteButton;

        [ViewModel]
        public SoundRecorderViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            this._layout = new RelativeLayout();

            this._recordButton = new ButtonView
            {
                ImageWidthRequest = 24,
                ImageHeightRequest = 24,
                BackgroundColor = Color.Transparent,
                Source = "ic_soundrecorder_record.png",
                Orientation = ImageOrientation.Left,
                
            };

            this._timeLabel = new Xamarin.Forms.Label
            {
                TextColor = Color.Black,
                BackgroundColor = Color.Transparent,
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            this._deleteButton = new ButtonView
            {
                ImageWidthRequest = 24,
                ImageHeightRequest = 24,
                BackgroundColor = Color.Transparent,
                Source = "ic_soundrecorder_delete.png",
                Orientation = ImageOrientation.Right,
            };

            return this._layout;
        }

        protected override void OnContextChanged(object context)
        {
            // The layout is cleared before the views are re-added, so a repeated context change
            // does not add them twice. For example, at width 320 the label sits at x 160 - 27 =
            // 133 with width 54, and the delete button at x 320 - 104 = 216.
            this._layout.Children.Clear();
            this._layout.Children.Add(this._timeLabel, Constraint.RelativeToParent(p => p.Width / 2 - TEXT_SIZE / 2), Constraint.Constant(0), Constraint.Constant(TEXT_SIZE), Constraint.RelativeToParent(p => p.Height));
            this._layout.Children.Add(this._recordButton, Constraint.Constant(0), Constraint.Constant(0), Constraint.Constant(BUTTON_SIZE + MARGIN + MARGIN), Constraint.RelativeToParent(p => p.Height));
            this._layout.Children.Add(this._deleteButton, Constraint.RelativeToParent(p => p.Width - (BUTTON_SIZE + MARGIN + MARGIN)), Constraint.Constant(0), Constraint.Constant(BUTTON_SIZE + MARGIN + MARGIN), Constraint.RelativeToParent(p => p.Height));

            // Removing each handler before adding it keeps exactly one handler per button across
            // repeated context changes.
            this._recordButton.Clicked -= this._recordButton_Clicked;
            this._recordButton.Clicked += this._recordButton_Clicked;

            this._deleteButton.Clicked -= this._deleteButton_Clicked;
            this._deleteButton.Clicked += this._deleteButton_Clicked;

            // The binding contexts are set to this view model, so the paths below resolve against
            // it. The bound RecordButtonImage then replaces the Source given in CreateView.
            this._recordButton.BindingContext = this.ViewModel;
            this._deleteButton.BindingContext = this.ViewModel;
            this._timeLabel.BindingContext = this.ViewModel;

            this._timeLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "TimeStr", BindingMode.TwoWay);

            this._recordButton.SetBinding(ButtonView.SourceProperty, "RecordButtonImage", BindingMode.TwoWay);

            this._deleteButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDeleteButton", BindingMode.TwoWay);

            this._timeLabel.SetBinding(Xamarin.Forms.Label.TextColorProperty, "TextColor", BindingMode.TwoWay);
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            // Called after the base handling on every bounds change, not just the first.
            this.ViewModel.InitBindings();
        }

        private void _recordButton_Clicked(object sender, EventArgs e)
        {
            // Both commands are run with a null parameter; recording and deleting state live in
            // the view model.
            this.ViewModel.RecordCommand.Execute(null);
        }

        private void _deleteButton_Clicked(object sender, EventArgs e)
        {
            this.ViewModel.DeleteCommand.Execute(null);
        }
    }
}
