using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// The template page of a user control, the context it is rendered with, and the action run
    /// on tap.
    /// </summary>
    public class UserControlViewModel : ControlViewModel
    {
        private object _templateContext;

        [PropertyAttribute(DisplayName = "Template", Order = 1)]
        public PageReference Template { get; set; }

        /// <summary>
        /// A change re-renders the template's controls with the new context.
        /// </summary>
        [PropertyAttribute(DisplayName = "Template Context", Order = 2)]
        public object TemplateContext
        {
            get { return _templateContext; }
            set
            {
                _templateContext = value;
                OnPropertyChanged();
            }
        }

        [PropertyAttribute(DisplayName = "Action", Order = 3)]
        public Action Action { get; set; }

        [PropertyAttribute(DisplayName = "Action Context", Order = 4)]
        public object ActionContext { get; set; }
    }
}
