/*
 * Plain data item with a display name and a link, read from JSON.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;

namespace DrareTra.Mobile.ViewModels
{
    [PageViewModel]
    public class VMElement:BaseViewModel
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
