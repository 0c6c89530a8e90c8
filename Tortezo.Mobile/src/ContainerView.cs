using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Shows one Content at a time and keeps a back-navigation history in NavigationStack. Setting
    /// ContainerContent renders it and updates the history.
    /// </summary>
    public class ContainerView : AbsoluteLayout
    {
        // -------------------
        // -     EVENTS       -
        // -------------------

        #region Events

        /// <summary>
        /// Event que se lanza cuando la navegación del contenido cambia
        /// </summary>
        public event EventHandler NavigationStackChanged;

        #endregion

        #region Properties

        #region ContainerContentProperty

        public static readonly BindableProperty ContainerContentProperty = BindableProperty.Create(nameof(ContainerContent), typeof(Content), typeof(Content), default(Content));

        #endregion

        /// <summary>
        /// Static and generated once per process, so every ContainerView shares the same id.
        /// </summary>
        public static Guid BackgroundImageControlId = Guid.NewGuid(); // Id del control de imagen de background

        /// <summary>
        /// Obtiene el stack de navegación
        /// </summary>
        public List<Content> NavigationStack { get; set; }

        /// <summary>
        //  Obtiene el contenido del contenedor
        /// </summary>
        public Content ContainerContent
        {
            get { return (Content)GetValue(ContainerContentProperty); }
            set { SetValue(ContainerContentProperty, value); }
        }

        /// <summary>
        /// Obtiene los bounds del contenedor
        /// </summary>
        public Rectangle ParentBounds { get; set; }

        /// <summary>
        /// Obtiene la opacidad del background
        /// </summary>
        public double BackgroundOpacity { get; set; }

        #endregion

        public ContainerView()
            : base()
        {
            // Inicializa el stack de navegación
            NavigationStack = new List<Content>();
        }

        /// <summary>
        /// The content shown before the current one, so it can be cleared after a switch.
        /// </summary>
        Content _lastContent;
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // A null ContainerContent is ignored here: the children, the history and _lastContent
            // stay as they were.
            if (propertyName == nameof(ContainerContent))
            {
                if (ContainerContent != null)
                {
                    // These are set before ComputeLayout renders the controls, so they are already
                    // in place while it runs.
                    ContainerContent.ContainerView = this;
                    ContainerContent.BackgroundOpacity = BackgroundOpacity;

                    // ComputeLayout replaces AbsoluteLayout with a new instance, so the layout
                    // added below must be read after this call.
                    ContainerContent.ComputeLayout(ParentBounds);

                    // The container holds a single child: the layout of the current content.
                    Children.Clear();
                    Children.Add(ContainerContent.AbsoluteLayout, ParentBounds);

                    ContainerContent.ForceLayout();
                    ForceLayout();

                    // Returning to content already in the history keeps it in place and discards
                    // everything above it. No duplicate entry is added.
                    if (NavigationStack.Contains(ContainerContent))
                    {
                        var index = NavigationStack.IndexOf(ContainerContent);

                        // Example: the stack is [A,B,C,D] and the content is B (index 1), so 4-1-1
                        // = 2 entries are removed. C and D are cleared and the stack becomes
                        // [A,B]. For the top entry this is 0, so nothing is removed.
                        var indexesToRemove = NavigationStack.Count - index - 1;

                        for(var i = NavigationStack.Count - indexesToRemove; i < NavigationStack.Count; i++)
                        {
                            NavigationStack.ElementAt(i).ClearLayout();
                        }

                        // Elimina todos los que estan a partir de ese index hacia adelante
                        NavigationStack.RemoveRange(NavigationStack.Count - indexesToRemove, indexesToRemove);
                    }
                    else
                    {
                       // The top entry is dropped without ClearLayout. When it was the displayed
                       // content, the _lastContent step below clears it.
                       if(ContainerContent.ReplaceCurrentScreen && NavigationStack.Count > 0)
                        {
                            NavigationStack.RemoveAt(NavigationStack.Count - 1);
                        }

                        // Agrega a la navegación
                        NavigationStack.Add(ContainerContent);
                    }

                    if (_lastContent != null)
                    {
                        // The same content is not cleared again, because ComputeLayout has just
                        // rebuilt it.
                        if (_lastContent != ContainerContent)
                        {
                            // Limpia el contenido anterior
                            _lastContent.ClearLayout();
                        }
                    }

                    _lastContent = ContainerContent;
                    
                    // Notifica el cambio en el stack
                    NavigationStackChanged?.Invoke(this, new EventArgs());
                }
                
            }
        }

        /// <summary>
        /// Remueve el contenido actual y muestra el anterior
        /// </summary>
        public void Pop()
        {
            // The top entry is cleared and removed before the new top is shown through the setter,
            // which re-renders it. With a non-empty stack the event is raised twice, once by the
            // setter and once here.
            if (NavigationStack.Count > 0)
            {
                var content = NavigationStack.Last();
                content.ClearLayout();
                NavigationStack.Remove(content);
            }

            if (NavigationStack.Count > 0)
            {
                var content = NavigationStack.Last();
                ContainerContent = content;
            }
            else
            {
                // On an empty stack the null assignment is ignored by the handler, but the event
                // is still raised.
                ContainerContent = null;
            }

            // Notifica el cambio en el stack
            NavigationStackChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Content
        /// </summary>
        public class Content : IControlParent 
        {
            /// <summary>
            /// Obtiene o establece la referencia de la página
            /// </summary>
            public PageReference PageReference { get; set; }

            /// <summary>
            /// Obtiene o establece el contexto
            /// </summary>
            public object Context { get; set; }

            /// <summary>
            /// Obtiene o establece el layout
            /// </summary>
            public AbsoluteLayout AbsoluteLayout { get; set; }

            /// <summary>
            /// When true, showing this content replaces the top history entry instead of adding a
            /// new one.
            /// </summary>
            public bool ReplaceCurrentScreen { get; set; }

            /// <summary>
            /// Obtiene las referencias de los controles que pintados en el contenedor
            /// </summary>
            public List<Control> Controls { get; set; }

            public double BackgroundOpacity { get; set; }

            public Rectangle Bounds { get; set; }


            /// <summary>
            /// Assigned by the ContainerView each time this content is shown.
            /// </summary>
            public ContainerView ContainerView { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            public Content() 
            {
                this.Controls = new List<Control>();
                this.AbsoluteLayout = new AbsoluteLayout();
            }

            /// <summary>
            /// Limpia el contenido
            /// </summary>
            public void ClearLayout()
            {
                // A new AbsoluteLayout replaces the old one, so a reference taken before this call
                // points to the discarded, empty layout.
                this.AbsoluteLayout.Children.Clear();
                this.Controls.Clear(); 
                this.AbsoluteLayout = new AbsoluteLayout(); 
            }


            /// <summary>
            /// Rebuilds the whole layout from the page on every call. PageReference must be
            /// non-null because it is used without a check.
            /// </summary>
            public void ComputeLayout(Rectangle bounds)
            {
                ClearLayout();

                var page = this.PageReference.GetPage();

                object context = ViewModelActivator.InstanciateViewModel(Context, page.PageViewModelType);

                this.Bounds = bounds;

                // Any exception from parsing the colour is ignored, and the background stays
                // unset.
                try
                {
                    if (!string.IsNullOrEmpty(page.BackgroundColor))
                    {
                        this.AbsoluteLayout.BackgroundColor = Color.FromHex(page.BackgroundColor);
                    }
                }
                catch(Exception ex)
                {
                }

                // Renderiza los controles en el layout
                TortezoMobile.Renderer.RenderComponentControlsToLayout(page.Controls, this, this.AbsoluteLayout, context);

                Renderer.CustomizePage(page, new ContentPage
                {
                    ComponentsControls = page.Controls,
                    Controls = this.Controls,
                    Context = context,
                    ComponentsPage = page,
                    XamarinPage = null
                }, null);
            }

            public void ForceLayout()
            {
                AbsoluteLayout.ForceLayout();
            }

            /// <summary>
            /// Busca un control por Id
            /// </summary>
            /// <param name="id">Id del control</param>
            /// <returns></returns>
            public Control FindControlById(Guid id)
            {
                // Matches a control by its own Id or by its parent control id. It returns the
                // first match in list order, or null if there is none.
                return this.Controls.FirstOrDefault(c => c.Id == id || (c.ComponentsControl.ParentControlId.HasValue && c.ComponentsControl.ParentControlId.Value == id));
            }

            /// <summary>
            /// Obtiene el tipo de viewmodel
            /// </summary>
            /// <returns></returns>
            public string GetViewModelType()
            {
                // Returns null when there is no page reference or it yields no page.
                if (this.PageReference?.GetPage() == null)
                {
                    return null;
                }

                return this.PageReference.GetPage().PageViewModelType;
            }
        }
    }
}
