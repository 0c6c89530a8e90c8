/*
 * Supplies view models for pages by assembly-qualified type name. Four names map to shared
 * singleton instances, one builds a new pressure-guide view model from the page context, and every
 * other name falls back to the framework's default activation.
 */
using Tortezo.Mobile;

namespace DrareTra.Mobile
{
    public class GarsatraViewModelActivator : TortezoViewModelActivator
    {
        public override object InstanciateViewModel(object context, string viewModelType)
        {

            // The match is on the exact text, including the version, culture and token parts.
            if (viewModelType == "DrareTra.Mobile.VMVelos, DrareTra.Mobile, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
            {
                return VMVelos.Instance;
            }
            else if (viewModelType == "DrareTra.Mobile.VMGuidePression, DrareTra.Mobile, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
            {
                // The context must be a VMVelo; otherwise the cast yields null and reading Model
                // throws.
                return new VMGuidePression((context as VMVelo).Model);
            }
            else if (viewModelType == "DrareTra.Mobile.VMAmis, DrareTra.Mobile, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
            {
                return VMAmis.Instance;
            }
            else if (viewModelType == "DrareTra.Mobile.VMAccount, DrareTra.Mobile, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
            {
                return VMAccount.Instance;
            }
            else if (viewModelType == "DrareTra.Mobile.VMSorties, DrareTra.Mobile, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
            {
                VMSorties.Instance.LoadSorties();
                return VMSorties.Instance;
            }



            return base.InstanciateViewModel(context, viewModelType);
        }
    }
}
