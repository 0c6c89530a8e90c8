using System;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Text control: the translated Text, or Html or FormattedText when set, styled from the view
    /// model. With AutoSize the height follows the measured text.
    /// </summary>
    [Control("tortezo.label", 1, "Label", true, "#F7F181")]
    public class Label : Control
    {
        [ViewModel]
        public LabelViewModel ViewModel { get; set; }

        protected LabelView _label;

        protected override View CreateView()
        {
            _label = new LabelView();
            return _label;
        }

        protected override void OnContextChanged(object context)
        {
            SetBinding(_label, Xamarin.Forms.Label.TextProperty, "Text", BindingMode.Default, new i18nStringConverter(ViewModel.Case));
            SetBinding(_label, Xamarin.Forms.Label.TextColorProperty, "TextColor");
            SetBinding(_label, Xamarin.Forms.Label.FontSizeProperty, "FontSize");
            SetBinding(_label, Xamarin.Forms.Label.VerticalTextAlignmentProperty, "VerticalTextAlignment");
            SetBinding(_label, Xamarin.Forms.Label.HorizontalTextAlignmentProperty, "HorizontalTextAlignment");
            _label.LineBreakMode = ViewModel.LineBreakMode;
            _label.Lines = ViewModel.Lines;
            _label.Underline = ViewModel.Underline;

            // With no font family set, the font is picked from the bold and italic flags.
            if (ViewModel.FontFamily == null)
            {
                _label.FontFamily = FontsService.GetFont(ViewModel.Bold, ViewModel.Italic);
            }
            else
            {
                _label.FontFamily = ViewModel.FontFamily;
            }
            if (ViewModel.Bold)
            {
                _label.FontAttributes |= FontAttributes.Bold;
            }
            if (ViewModel.Italic)
            {
                _label.FontAttributes |= FontAttributes.Italic;
            }

            if (ViewModel.FormattedText != null)
            {
                _label.FormattedText = ViewModel.FormattedText;
            }
            if (!string.IsNullOrWhiteSpace(ViewModel.Html))
            {
                _label.Html = i18n.Translate(ViewModel.Html);
            }
        }

        /// <summary>
        /// With AutoSize, the text is measured at the control's width and the parent is laid out
        /// again when the height changes by more than one unit.
        /// </summary>
        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            var textMeasure = Services.Get<ITextMeasure>();
            if (ViewModel.AutoSize && textMeasure != null && Width > 0)
            {
                double height;
                if (!string.IsNullOrWhiteSpace(_label.Html))
                {
                    height = textMeasure.MeasureHtmlHeight(_label.Html, Width);
                }
                else
                {
                    height = textMeasure.MeasureHeight(_label.Text, _label.FontSize, _label.FontFamily, Width, ViewModel.Bold, ViewModel.Italic);
                }
                if (Math.Abs(height - Height) > 1)
                {
                    RequestHeight = height;
                    Device.BeginInvokeOnMainThread(() => Parent.ForceLayout());
                }
            }
        }
    }
}
