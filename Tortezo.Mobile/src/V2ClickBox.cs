/*
 * Makes a rounded box act as a button. An enabled press tints it with SelectedColor and arms a
 * click; release restores DefaultColor and runs the view model's action only if a click was armed;
 * cancel restores the color without running it. Each context change reapplies the default color
 * and corner radius.
 */
using System;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.clickbox", 1, "V2 - Click Box", true, "#55138D")]
    public class V2ClickBox : Control
    {
        [ViewModel]
        public V2ClickBoxViewModel ViewModel { get; set; }

        protected RoundedBoxView _boxview;
        /// <summary>
        /// Set only by a press while the box is enabled, so a release after a disabled press runs
        /// no action.
        /// </summary>
        private bool _isClicking = false;

        protected override View CreateView()
        {
            _boxview = new RoundedBoxView();
            _boxview.EnableClick = true;
            _boxview.Touched += _boxview_Touched;
            return _boxview;
        }

        void _boxview_Touched(object sender, RoundedBoxView.TouchEventArgs e)
        {
            if (e.Event == RoundedBoxView.TouchEvent.Down)
            {
                if (_boxview.IsEnabled)
                {
                    _boxview.Color = ViewModel.SelectedColor;
                    _isClicking = true;
                }
            }
            else if (e.Event == RoundedBoxView.TouchEvent.Up)
            {
                _boxview.Color = ViewModel.DefaultColor;
                if (_isClicking)
                {
                    ViewModel.Action?.Execute(this, ViewModel.ActionContext);
                }
                // Cleared after every release so each click needs its own press.
                _isClicking = false;
            }
            else if (e.Event == RoundedBoxView.TouchEvent.Cancel)
            {
                _boxview.Color = ViewModel.DefaultColor;
                _isClicking = false;
            }
        }

        protected override void OnContextChanged(object context)
        {
            _boxview.Color = ViewModel.DefaultColor;
            _boxview.CornerRadius = ViewModel.CornerRadius;
        }
    }
}
