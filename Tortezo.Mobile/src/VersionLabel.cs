/*
 * Control showing a label with the app version and channel. CreateView builds the LabelView, and
 * OnContextChanged, which uses it, binds colour, size and alignment to view model properties. It
 * then writes the version text once, picks the font, and copies the line, underline and bold or
 * italic settings.
 */
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;
using System;

namespace Tortezo.Mobile
{
    [ControlAttribute("tortezo.versionLabel",1,"Version Label",selectable: true,editorColor: "#F7A110")]
    public class VersionLabel : Control
    {
        protected LabelView _label;
        protected i18nStringConverter _converter;

        [ViewModelAttribute]
        public VersionLabelViewModel ViewModel { get; set; }
        protected override View CreateView()
        {
            _label = new LabelView();
            return _label;
        }

        protected override void OnContextChanged(object context)
        {
            _converter = new i18nStringConverter(ViewModel.Case);

            // Text
            SetBinding(_label, Xamarin.Forms.Label.TextColorProperty, "TextColor", BindingMode.Default, null, null);


            SetBinding(_label, Xamarin.Forms.Label.FontSizeProperty, "FontSize", BindingMode.Default, null, null);

            SetBinding(_label, Xamarin.Forms.Label.VerticalTextAlignmentProperty, "VerticalTextAlignment", BindingMode.Default, null, null);

            SetBinding(_label, Xamarin.Forms.Label.HorizontalTextAlignmentProperty, "HorizontalTextAlignment", BindingMode.Default, null, null);

            // Built once, not bound: for version 2.1 on a channel whose ToString gives Beta, the
            // text is the translation of Version followed by " : 2.1 (Beta)".
            var text = i18n.Translate("Version") + " : " + TortezoSettings.StableSettings.Version + " (" + TortezoSettings.Channel.ToString() + ")";
            _label.Text = text;

            // Without a FontFamily, a font is chosen from the Bold and Italic flags; otherwise
            // FontFamily is bound.
            if (ViewModel.FontFamily == null)
            {
                _label.FontFamily = FontsService.GetFont(ViewModel.Bold, ViewModel.Italic);
            }
            else
            {
                SetBinding(_label, Xamarin.Forms.Label.FontFamilyProperty, "FontFamily", BindingMode.Default, null, null);
            }

            _label.Lines = ViewModel.Lines;
            _label.Underline = ViewModel.Underline;
            _label.LineBreakMode = ViewModel.LineBreakMode;
            // Bold and Italic are OR'd into FontAttributes, so either, both or neither can be set.
            if (ViewModel.Bold)
            {
                _label.FontAttributes = _label.FontAttributes | FontAttributes.Bold;
            }
            if (ViewModel.Italic)
            {
                _label.FontAttributes = _label.FontAttributes | FontAttributes.Italic;
            }
        }
    }
}
