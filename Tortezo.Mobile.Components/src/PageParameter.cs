/*
 * Holds one page parameter as a pair of string name and value.
 */
namespace Tortezo.Mobile.Components
{
	public class PageParameter
    {
        public string Name
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }
    }
}
