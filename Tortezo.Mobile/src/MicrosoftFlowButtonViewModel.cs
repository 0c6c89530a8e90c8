using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Button settings plus the flow address that the editable siblings are posted to.
    /// </summary>
    public class MicrosoftFlowButtonViewModel : ButtonViewModel
    {
        [PropertyAttribute(DisplayName = "Flow URL", Order = 20)]
        public string FlowUrl { get; set; }
    }
}
