/*
 * Puts a multi-line text editor in a form. Its text, color and font size are bound in
 * OnContextChanged, and GetKey and GetValue expose the field name and the editor's current text.
 */
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Multi-line text field; its text is written back to the view model and given to form
    /// readers under Name.
    /// </summary>
    [Control("tortezo.editor", 1, "Editor", true, "#81BEF7")]
    public class Editor : Control, IEditable
    {
        [ViewModel]
        public EditorViewModel ViewModel { get; set; }

        protected Xamarin.Forms.Editor _editor;

        protected override View CreateView()
        {
            _editor = new Xamarin.Forms.Editor();
            return _editor;
        }

        protected override void OnContextChanged(object context)
        {
            // TwoWay, so typing writes the text back, while color and size only flow toward the
            // editor.
            SetBinding(_editor, Xamarin.Forms.Editor.TextProperty, "Text", BindingMode.TwoWay);
            SetBinding(_editor, Xamarin.Forms.Editor.TextColorProperty, "TextColor");
            SetBinding(_editor, Xamarin.Forms.Editor.FontSizeProperty, "FontSize");
            // The font is set once per context change and is not bound.
            _editor.FontFamily = FontsService.GetFont();
        }

        public string GetKey()
        {
            return ViewModel.Name;
        }

        public string GetValue()
        {
            // Reads the widget directly, so the result is the text currently on screen. It is only
            // valid after CreateView has run.
            return _editor.Text;
        }
    }
}
