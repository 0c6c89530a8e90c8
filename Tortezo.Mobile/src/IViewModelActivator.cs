/*
 * Creates a view model from a context object and a type name string.
 */
namespace Tortezo.Mobile
{
    public interface IViewModelActivator
    {
        object InstanciateViewModel(object context, string viewModelType);
    }
}
