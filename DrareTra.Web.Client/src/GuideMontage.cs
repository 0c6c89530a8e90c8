/*
 * Record with FR and EN variants of a title, description, link, link title, video and video
 * thumbnail, plus three image strings and an IsGuide flag. The Display attributes from
 * DataAnnotations only supply the label text that UI helpers show for each property; they check
 * nothing.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DrareTra.Web.Client
{
    public class GuideMontage
    {   
        public Guid Id { get; set; }
        public bool IsGuide { get; set; }
        [Display(Name = "Vignette principale")]
        public string VignettePrincipale { get; set; }

        [Display(Name = "Image supplémentaire")]
        public string ImageSupplementaire { get; set; }

        [Display(Name = "Image supplémentaire 2")]
        public string ImageSupplementaire2 { get; set; }

        [Display(Name = "Titre FR")]
        public string TitleFR { get; set; }

        [Display(Name = "Titre EN")]
        public string TitleEN { get; set; }

        [Display(Name = "Description FR")]
        public string DescriptionFR { get; set; }

        [Display(Name = "Description EN")]
        public string DescriptionEN { get; set; }

        [Display(Name = "Lien EN")]
        public string LienEN { get; set; }

        [Display(Name = "Titre du lien EN")]
        public string LinkTitleEN { get; set; }

        [Display(Name = "Lien FR")]
        public string LienFR { get; set; }

        [Display(Name = "Titre du lien FR")]
        public string LinkTitleFR { get; set; }

        /// <summary>
        /// The .mp4 format and the 15Mo size limit appear only in the label text; nothing in this
        /// class enforces them.
        /// </summary>
        [Display(Name = "Video FR (format : .mp4, taille max : 15Mo)")]
        public string VideoFR { get; set; }

        [Display(Name = "Video EN (format : .mp4, taille max : 15Mo)")]
        public string VideoEN { get; set; }

        [Display(Name = "Video thumbnail fr")]
        public string VideoThumbnailFR { get; set; }


        [Display(Name = "Video thumbnail en")]
        public string VideoThumbnailEN { get; set; }
    }
}
