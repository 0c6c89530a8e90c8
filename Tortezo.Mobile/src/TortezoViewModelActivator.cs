/*
 * Decides which view model object a page receives. It keeps the supplied context when it already
 * is, or derives from, the requested type, and otherwise creates a new instance of that type by
 * reflection.
 */
using System;

namespace Tortezo.Mobile
{
    public class TortezoViewModelActivator : IViewModelActivator
    {
        /// <summary>
        /// viewModelType is an assembly-qualified name, as StartupPage.GetViewModelType returns. An
        /// empty name returns the context unchanged, and a null context always leads to a new
        /// instance.
        /// </summary>
        public virtual object InstanciateViewModel(object context, string viewModelType)
        {
            object finalContext = context;

            if (!string.IsNullOrEmpty(viewModelType))
            {
                if (context == null || context.GetType().AssemblyQualifiedName != viewModelType)
                {
                    var viewModelTypeObj = Type.GetType(viewModelType);

                    // A type name that does not resolve ends in the logged failure below, and the
                    // context is kept.
                    if (context == null || viewModelTypeObj == null || !viewModelTypeObj.IsAssignableFrom(context.GetType()))
                    {
                        Services.Logger.Log(LogLevel.Info, "Instanciate PageViewModel : " + viewModelType);

                        try
                        {
                            // This needs a public parameterless constructor. On failure the
                            // original context is returned.
                            finalContext = Activator.CreateInstance(viewModelTypeObj);
                        }
                        catch (Exception ex)
                        {
                            Services.Logger.Log(LogLevel.Warning, "Instanciate PageViewModel failed : " + ex.Message);
                        }
                    }
                }
            }

            return finalContext;
        }
    }
}
