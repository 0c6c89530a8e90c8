// Resource ids of Tortezo.Mobile.Droid/Resources, as aapt numbers them when the app (DrareTra.Mobile.Droid) is
// packaged with them: attributes 0x7f01xxxx, drawables 0x7f02xxxx, in name order.
namespace Tortezo.Mobile.Droid
{
    public partial class Resource
    {
        public partial class Attribute
        {
            // aapt resource value: 0x7f010000
            public const int actionBarSize = 2130771968;
        }

        public partial class Drawable
        {
            // aapt resource value: 0x7f020000
            public const int compass_arrow_bottom = 2130837504;

            // aapt resource value: 0x7f020001
            public const int compass_arrow_top = 2130837505;

            // aapt resource value: 0x7f020002
            public const int compass_bg = 2130837506;

            // aapt resource value: 0x7f020003
            public const int ic_notification = 2130837507;

            // aapt resource value: 0x7f020004
            public const int ic_soundrecorder_delete = 2130837508;
        }
    }
}
