/*
 * Represents one choosable weather or terrain value in the rating form: a translated name, the
 * enum's integer value, an icon, and an opacity that the form toggles between 0.5 and 1 to show
 * which item is selected.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrareTra.Web.Client;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieEditNotationItem : BaseViewModel
    {
        public string Name { get; set; }

        /// <summary>
        /// Holds the enum's integer value, which VMSortieEditNotation casts back to the weather or
        /// terrain enum when sending.
        /// </summary>
        public int Value { get; set; }

        public AppResourceReference Icon { get; set; }

        private double _opacity;
        public double Opacity {
            get { return _opacity; }
            set {
                _opacity = value;
                OnPropertyChanged("Opacity");
            }
        }

        public VMSortieEditNotationItem(SortieParticipationMeteo m)
        {
            Name = i18n.Translate(Enum.GetName(typeof(DrareTra.Web.Client.SortieParticipationMeteo), m));
            Value = (int)m;
            // The icon file name comes from the translated Name, not the enum member name used by
            // the detail screen's SetMeteo and SetTerrain.
            Icon = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/" + Name + ".png" };
            // Every item starts dimmed; the form raises the selected one afterwards.
            SetUnselectedOpacity();
        }

        public VMSortieEditNotationItem(SortieParticipationTerrain t)
        {
            Name = i18n.Translate(Enum.GetName(typeof(DrareTra.Web.Client.SortieParticipationTerrain), t));
            Value = (int)t;
            Icon = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/" + Name + ".png" };
            SetUnselectedOpacity();
        }

        public void SetSelectedOpacity() {
            Opacity = 1;
        }

        public void SetUnselectedOpacity() {
            Opacity = 0.5;
        }
    }
}
