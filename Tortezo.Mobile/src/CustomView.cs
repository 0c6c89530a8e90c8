/*
 * Plain View subclass with an empty constructor and no members.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class CustomView : View
    {
        public CustomView()
        {

        }
    }
}
