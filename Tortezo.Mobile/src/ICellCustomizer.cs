/*
 * Hook that receives a components Page, its CellTemplate, the Xamarin ViewCell and a context
 * object.
 */
using Tortezo.Mobile.Components;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public interface ICellCustomizer
    {
        void CustomizeCell(Tortezo.Mobile.Components.Page componentsCell, CellTemplate tortezoCell, ViewCell xamarinCell, object context);
    }
}
