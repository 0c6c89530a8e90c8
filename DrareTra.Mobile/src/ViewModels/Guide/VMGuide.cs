using System;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile.ViewModels.Guide
{
    /// <summary>
    /// One guide or mounting guide, in the current language: a row of the lists and the detail
    /// page (title, description, pictures, link and video). The language is read once, when the
    /// row is built.
    /// </summary>
    [PageViewModel]
    public class VMGuide : BaseViewModel
    {
        public GuideMontage Model { get; set; }

        public string Title { get; set; }
        public string Description { get; set; }
        public string VignetteUrl { get; set; }
        public string ImageSupplementaire { get; set; }
        public bool ShowImageSupplementaire { get; set; }
        public string ImageSupplementaire2 { get; set; }
        public bool ShowImageSupplementaire2 { get; set; }

        public string Lien { get; set; }
        public string LinkTitle { get; set; }
        public bool ShowLien { get; set; }
        public Action LienAction { get; set; }

        public string Video { get; set; }
        public string VideoThumbnail { get; set; }
        public bool ShowVideo { get; set; }

        public VMGuide(GuideMontage g)
        {
            Model = g;

            // French texts for "fr", English ones for any other language.
            var fr = i18n.GetCurrentLanguage() == "fr";
            Title = fr ? g.TitleFR : g.TitleEN;
            Description = fr ? g.DescriptionFR : g.DescriptionEN;
            Lien = fr ? g.LienFR : g.LienEN;
            LinkTitle = fr ? g.LinkTitleFR : g.LinkTitleEN;
            Video = fr ? g.VideoFR : g.VideoEN;
            VideoThumbnail = fr ? g.VideoThumbnailFR : g.VideoThumbnailEN;

            VignetteUrl = g.VignettePrincipale;
            ImageSupplementaire = g.ImageSupplementaire;
            ImageSupplementaire2 = g.ImageSupplementaire2;

            ShowImageSupplementaire = !string.IsNullOrEmpty(ImageSupplementaire);
            ShowImageSupplementaire2 = !string.IsNullOrEmpty(ImageSupplementaire2);
            ShowLien = !string.IsNullOrEmpty(Lien);
            ShowVideo = !string.IsNullOrEmpty(Video);

            // The link opens in the phone's browser.
            LienAction = new Action((control, context) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Device.OpenUri(new Uri(Lien));
                });
            });
        }
    }
}
