using System;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Button with translated text and an optional image. A click runs the Action with the
    /// view model's Context, or opens the URI when no Action is set.
    /// </summary>
    [Control("tortezo.button", 1, "Button", true, "#81B7F7")]
    public class Button : Control
    {
        [ViewModel]
        public ButtonViewModel ViewModel { get; set; }

        protected ButtonView _button;

        protected override View CreateView()
        {
            _button = new ButtonView();
            _button.Clicked += _button_Clicked;
            return _button;
        }

        protected override void OnContextChanged(object context)
        {
            SetBinding(_button, Xamarin.Forms.Button.TextProperty, "Text", BindingMode.Default, new i18nStringConverter(ViewModel.Case));
            SetBinding(_button, Xamarin.Forms.Button.TextColorProperty, "TextColor");
            SetBinding(_button, Xamarin.Forms.Button.FontSizeProperty, "FontSize");
            SetBinding(_button, Xamarin.Forms.Button.CornerRadiusProperty, "CornerRadius");
            SetBinding(_button, Xamarin.Forms.Button.BorderColorProperty, "BorderColor");
            SetBinding(_button, Xamarin.Forms.Button.BorderWidthProperty, "BorderWidth");

            // Flags are only added, so bold and italic can combine.
            if (ViewModel.Bold)
            {
                _button.FontAttributes |= FontAttributes.Bold;
            }
            if (ViewModel.Italic)
            {
                _button.FontAttributes |= FontAttributes.Italic;
            }
            _button.FontFamily = FontsService.GetFont(ViewModel.Bold, ViewModel.Italic);

            // The image size and orientation apply only when an image is set.
            if (ViewModel.ImageReference != null)
            {
                _button.ImageWidthRequest = ViewModel.ImageWidth;
                _button.ImageHeightRequest = ViewModel.ImageHeight;
                _button.Orientation = ViewModel.ImageOrientation;
                _button.ImageAppResourceReference = ViewModel.ImageReference;
            }
            if (ViewModel.TintColor.HasValue)
            {
                _button.ImageTintColor = ViewModel.TintColor.Value;
            }
        }

        private void _button_Clicked(object sender, EventArgs e)
        {
            OnButtonClicked();
        }

        /// <summary>
        /// Invoked when the button is clicked. Safe to override.
        /// </summary>
        protected virtual void OnButtonClicked()
        {
            if (ViewModel.Action != null)
            {
                ViewModel.Action.Execute(this, ViewModel.Context);
            }
            else if (!string.IsNullOrWhiteSpace(ViewModel.Uri))
            {
                UriHandler.HandleUriAsync(ViewModel.Uri, ViewModel.Context);
            }
        }
    }
}
