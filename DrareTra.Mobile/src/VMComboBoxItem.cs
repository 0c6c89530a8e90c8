using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;

namespace DrareTra.Mobile
{
    /// <summary>
    /// One choice of a combo box: Title is what is shown (ItemDisplayBinding "Title"), Value is the
    /// number the view model reads back.
    /// </summary>
    [PageViewModel]
    public class VMComboBoxItem : BaseViewModel
    {
        public string Title { get; set; }

        public int Value { get; set; }
    }
}
