/*
 * Extends the base button with a spinner to its right. On click, it posts each editable control of
 * the parent as a "key : value" line, as plain text, to the view model's FlowUrl. CreateView must
 * run before OnContextChanged, because both that method and the click path use the _button and
 * _layout fields. A click disables the button and starts the spinner on the main thread, sends the
 * request on a worker task and logs a failure as a warning. It then restores the button and runs
 * the view model's Action, whether or not the post succeeded.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    [Control("tortezo.microsoftflowbutton", 1, "Microsoft Flow Button", true, "#00BFFF")]
    public class MicrosoftFlowButton : Button
    {
        [ViewModel]
        public MicrosoftFlowButtonViewModel ViewModel { get; set; }

        private Xamarin.Forms.ActivityIndicator _indicator;
        private Xamarin.Forms.RelativeLayout _layout;

        private const int IndicatorSize = 24;
        private const int Margin = 4;

        protected override Xamarin.Forms.View CreateView()
        {
            var baseView = base.CreateView();

            this._indicator = new Xamarin.Forms.ActivityIndicator();

            this._layout = new Xamarin.Forms.RelativeLayout();
            // The button is narrowed by IndicatorSize + Margin so the spinner fits beside it. For
            // example, a parent 200 wide and 60 high gives a button 172 wide. The spinner then
            // sits at x 176, 24 square, at y 30 - 12 = 18, so it is centred vertically.
            this._layout.Children.Add(baseView,
           Xamarin.Forms.Constraint.Constant(0),
           Xamarin.Forms.Constraint.Constant(0),
           Xamarin.Forms.Constraint.RelativeToParent(p => { return p.Width - IndicatorSize - Margin; }),
           Xamarin.Forms.Constraint.RelativeToParent(p => { return p.Height; })
        );
            this._layout.Children.Add(this._indicator,
           Xamarin.Forms.Constraint.RelativeToParent(p => { return p.Width - IndicatorSize; }),
           Xamarin.Forms.Constraint.RelativeToParent(p => { return (p.Height / 2) - (IndicatorSize / 2); }),
           Xamarin.Forms.Constraint.Constant(IndicatorSize),
           Xamarin.Forms.Constraint.Constant(IndicatorSize)
        );

            return this._layout;
        }

        protected override void OnContextChanged(object context)
        {
            // The base class has its own ViewModel property, hidden by this one. It is set first
            // so that base.OnContextChanged works from the same view model as this control.
            base.ViewModel = this.ViewModel;
            base.OnContextChanged(context);

            this._button.BackgroundColor = this.ViewModel.BackgroundColor;
            this._layout.BackgroundColor = Xamarin.Forms.Color.Transparent;
        }

        protected override void OnButtonClicked()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                this._indicator.IsRunning = true;
                this._button.IsEnabled = false;
            });

            // One line per IEditable control in Parent.Controls, in list order, joined with "\n".
            // With no editable controls the posted body is an empty string.
            var content = string.Join("\n", this.Parent.Controls
                .Where(c => c is IEditable)
                .Select(c =>
                {
                    var editableControl = c as IEditable;

                    return $"{editableControl.GetKey()} : {editableControl.GetValue()}";
                })
            );

            // The request runs off the UI thread, and the click handler returns without awaiting
            // it.
            Task.Run(async () =>
            {
                try
                {
                    using (var client = new System.Net.Http.HttpClient())
                    {
                        var result = await client.PostAsync(this.ViewModel.FlowUrl, new StringContent(content));
                    }
                }
                catch (Exception ex)
                {
                    Services.Logger.Log(LogLevel.Warning, $"An error occured while sending flow : {ex.Message}");
                }

                // Reached both after a successful post and after a caught exception, so the
                // spinner stops and the button is re-enabled in either case.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    this._indicator.IsRunning = false;
                    this._button.IsEnabled = true;
                });
                // Action runs on the worker thread, right after the re-enable is queued rather
                // than after it has run on the main thread.
                this.ViewModel.Action.Execute(this, null);
            });
        }
    }
}
