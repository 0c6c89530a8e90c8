/*
 * Target of a search by term, plus a call that clears the search.
 */
namespace Tortezo.Mobile
{
    public interface ISearchable
    {
        void Search(string searchTerm);
        void ClearSearch();

    }
}
