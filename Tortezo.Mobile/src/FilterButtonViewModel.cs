/*
 * Settings for a button tied to another control through a ControlReference. It has separate image
 * references for the normal and filtered states and for checked and unchecked items. It also sets
 * text and background colours for sections and options, a separator switch and the image size and
 * orientation. None of the setters raise change notifications.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
   public class FilterButtonViewModel : ControlViewModel
    {
        /// <summary>
        /// Resolved through ControlReference.GetControl against whatever IControlParent is passed
        /// in.
        /// </summary>
        [PropertyAttribute(Order=0)]
        public ControlReference FilterableControlReference { get; set; }

        [PropertyAttribute(DisplayName = "Text", Order = 1)]
        public string Text { get; set; }
        [PropertyAttribute(DisplayName = "Text Color", Order = 2, DefaultValue = "#000000")]
        public Color TextColor { get; set; }
        [PropertyAttribute(DisplayName = "Image", Order = 5)]
        public AppResourceReference ImageReference { get; set; }
        /// <summary>
        /// Has no default, so it stays null unless a filtered image is configured.
        /// </summary>
        [PropertyAttribute(DisplayName="Image Filtered", Order=5)]
        public AppResourceReference ImageFilteredReference { get; set; }    
        [PropertyAttribute(DisplayName = "Image Height", Order = 6, DefaultValue = 50)]
        public int ImageHeight { get; set; }
        [PropertyAttribute(DisplayName = "Image Width", Order = 7, DefaultValue = 50)]
        public int ImageWidth { get; set; }
        [PropertyAttribute(DisplayName = "Image Orientation", Order = 9, DefaultValue = ImageOrientation.ImageTop)]
        public ImageOrientation ImageOrientation { get; set; }
        [PropertyAttribute(DisplayName="Checked Image", Order=10)]
        public AppResourceReference CheckedImageReference { get; set; }
        [PropertyAttribute(DisplayName="Unchecked Image", Order=11)]
        public AppResourceReference UncheckedImageReference { get; set; }
        [PropertyAttribute(DisplayName="Sections Text Color", Order=12, DefaultValue="#000000")]
        public Color SectionsTextColor { get; set; }
        [PropertyAttribute(DisplayName="Sections Background Color", Order=13, DefaultValue="#ffffff")]
        public Color SectionsBackgroundColor { get; set; }
        [PropertyAttribute(DisplayName="Options Text Color", Order=14, DefaultValue="#000000")]
        public Color OptionsTextColor { get; set; }
        [PropertyAttribute(DisplayName="Options Background Color", Order=15, DefaultValue="#ffffff")]
        public Color OptionsBackgroundColor { get; set; }
        /// <summary>
        /// Defaults to true, so a separator is shown unless it is turned off.
        /// </summary>
        [PropertyAttribute(DisplayName="Show separator", Order=15, DefaultValue=true)]
        public bool ShowSeparator { get; set; }
    }
}
