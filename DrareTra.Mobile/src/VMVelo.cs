/*
 * Shows one bike on a detail page. The constructor copies the web model's names, tyre details and
 * sensor numbers into flat bindable properties, and uses empty strings or fallback texts where
 * parts are missing. The thumbnail comes from the model's URL when it has one, and otherwise from
 * a bundled image picked by the riding practice id. DeleteAction asks for confirmation and calls
 * the web service; on success it reloads the bike list and leaves the page. EditAction prepares an
 * edit view model and then navigates to it. Both actions run on the main thread and use ShowLoader
 * to show progress.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

using Tortezo.Mobile;
using Tortezo.Mobile.Auth;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Tortezo.Mobile.Components;

using Newtonsoft.Json;

using DrareTra.Web.Client;

namespace DrareTra.Mobile
{
    using Web = DrareTra.Web.Client;

    [PageViewModel]
    public class VMVelo : BaseViewModel
    {
        /// <summary>
        /// Backing field for VignetteImageSource; write to the property instead, so the page is
        /// notified of the new image.
        /// </summary>
        private ImageSource _vignetteImageSource;

        /// <summary>
        /// Backing field for ShowLoader; write to the property instead, so the change notification
        /// is raised.
        /// </summary>
        private bool _showLoader;

        /// <summary>
        /// These descriptive properties are plain auto-properties with no change notification, and
        /// only the constructor fills them.
        /// </summary>
        public string Name { get; set; }
        public string Pratique { get; set; }
        public string SousPratique { get; set; }
        public bool ShowSousPratique { get; set; }
        public string Type { get; set; }

        public string PneuAvantName { get; set; }
        /// <summary>
        /// False when the bike has no front tyre; the other front-tyre properties then keep their
        /// default values.
        /// </summary>
        public bool ShowPneuAvant { get; set; }
        public bool PneuAvantIsAutreMarque { get; set; }
        public string PneuAvantTechnologie { get; set; }
        public bool PneuAvantRenfort { get; set; }
        public double PneuAvantDimension { get; set; }
        public double PneuAvantSection { get; set; }
        public string PneuAvantPratique { get; set; }
        public string PneuAvantSousPratique { get; set; }

        public string PneuArriereName { get; set; }
        public bool ShowPneuArriere { get; set; }
        public bool PneuArriereIsAutreMarque { get; set; }
        public string PneuArriereTechnologie { get; set; }
        public bool PneuArriereRenfort { get; set; }
        public double PneuArriereDimension { get; set; }
        public double PneuArriereSection { get; set; }
        public string PneuArrierePratique { get; set; }
        public string PneuArriereSousPratique { get; set; }

        /// <summary>
        /// The unticked reinforcement box of a shown tyre.
        /// </summary>
        public bool PneuAvantSansRenfort { get { return ShowPneuAvant && !PneuAvantRenfort; } }
        /// <summary>
        /// Example: with no rear tyre, PneuArriereRenfort stays false but this is still false,
        /// because ShowPneuArriere is false.
        /// </summary>
        public bool PneuArriereSansRenfort { get { return ShowPneuArriere && !PneuArriereRenfort; } }

        /// <summary>
        /// Each wheel's sensor: its serial number, or "no sensor".
        /// </summary>
        public string CapteurAvantNumero { get; set; }
        public string CapteurArriereNumero { get; set; }
        
        /// <summary>
        /// Created for each instance in the constructor and used by DeleteAction.
        /// </summary>
        public Web.GarsatraWebClient WSClient { get; set; }
        public string VignetteUrl { get; set; }
        /// <summary>
        /// The setter raises a change notification, so a replaced source is redrawn by the page.
        /// </summary>
        public ImageSource VignetteImageSource
        {
            get { return this._vignetteImageSource;  }
            set
            {
                this._vignetteImageSource = value;
                OnPropertyChanged("VignetteImageSource");
            }
        }

        /// <summary>
        /// Also works as a busy flag: DeleteAction does nothing while it is true.
        /// </summary>
        public bool ShowLoader
        {
            get { return this._showLoader; }
            set
            {
                this._showLoader = value;
                OnPropertyChanged("ShowLoader");
            }
        }

        /// <summary>
        /// Kept so that DeleteAction can send the bike's Id.
        /// </summary>
        public Web.Velo Model { get; set; }
        
        public VMVelo(Web.Velo v)
        {
            WSClient = WS.NewClient();
            Model = v;

            Name = Model.Name; 
            // Each optional reference falls back to an empty string, so bindings never get null;
            // ShowSousPratique hides the sub-practice row when there is none.
            Pratique = v.Pratique != null ? v.Pratique.Name : "";
            SousPratique = v.SousPratique != null ? v.SousPratique.Name : "";
            ShowSousPratique = (v.SousPratique != null);
            Type = v.Type != null ? v.Type.Name : "";

            // A non-empty remote URL takes priority and is loaded directly from the web.
            if (!string.IsNullOrEmpty(Model.VignetteUrl))
            {
                this.VignetteUrl = Model.VignetteUrl;
                this.VignetteImageSource = ImageSource.FromUri(new Uri(this.VignetteUrl));
            }
            else
            {
                var resourceKey = "tortezo://app_resources/Velos/";

                if (v.PratiqueId == VMGuidePression.PRATIQUE_CX_GRAVEL)
                {
                    resourceKey += "Gravel.jpg";
                }
                else if (v.PratiqueId == VMGuidePression.PRATIQUE_ROUTE)
                {
                    resourceKey += "Route.jpg";
                }
                else if (v.PratiqueId == VMGuidePression.PRATIQUE_VTT)
                {
                    resourceKey += "VTT.jpg";
                }

                // The key is stored as VignetteUrl, while the image itself is loaded from the
                // local file path that the key maps to.
                this.VignetteUrl = resourceKey;
                this.VignetteImageSource = ImageSource.FromFile(Services.Files.AppResourceFilePath(resourceKey));
            }

            if (v.PneuAvant != null)
            {
                PneuAvantName = v.PneuAvant.Name;
                PneuAvantIsAutreMarque = v.PneuAvant.IsAutreMarque;
                // The technology value is converted to its name and then translated for display.
                PneuAvantTechnologie = i18n.Translate(v.PneuAvant.Technologie.ToString());
                PneuAvantRenfort = v.PneuAvant.Renfort;
                PneuAvantDimension = v.PneuAvant.Dimension;
                PneuAvantSection = v.PneuAvant.Section;
                PneuAvantPratique = v.PneuAvant.Pratique != null ? v.PneuAvant.Pratique.Name : "";
                PneuAvantSousPratique = v.PneuAvant.SousPratique != null ? v.PneuAvant.SousPratique.Name : "";

                ShowPneuAvant = true;
            }
            else
            {
                ShowPneuAvant = false;
            }

            if (v.PneuArriere != null)
            {
                PneuArriereName = v.PneuArriere.Name;
                PneuArriereIsAutreMarque = v.PneuArriere.IsAutreMarque;
                PneuArriereTechnologie = i18n.Translate(v.PneuArriere.Technologie.ToString());
                PneuArriereRenfort = v.PneuArriere.Renfort;
                PneuArriereDimension = v.PneuArriere.Dimension;
                PneuArriereSection = v.PneuArriere.Section;
                PneuArrierePratique = v.PneuArriere.Pratique != null ? v.PneuArriere.Pratique.Name : "";
                PneuArriereSousPratique = v.PneuArriere.SousPratique != null ? v.PneuArriere.SousPratique.Name : "";

                ShowPneuArriere = true;
            }
            else
            {
                ShowPneuArriere = false;
            }            

            // A null or empty serial shows the not-set text; otherwise the serial is placed into
            // the serial-number format string.
            CapteurAvantNumero = string.IsNullOrEmpty(v.CapteurAvant) ? Strings.CAPTEUR_NOT_SET : string.Format(Strings.CAPTEUR_NUMERO_DE_SERIE, v.CapteurAvant);
            CapteurArriereNumero = string.IsNullOrEmpty(v.CapteurArriere) ? Strings.CAPTEUR_NOT_SET : string.Format(Strings.CAPTEUR_NUMERO_DE_SERIE, v.CapteurArriere);
        }

        public void DeleteAction()
        {
            // Ignores repeated taps while a deletion is already showing the loader.
            if (!this.ShowLoader)
                Device.BeginInvokeOnMainThread(async () =>
                {
                    this.ShowLoader = true;

                    // The loader stays on while the confirmation is open; Cancel skips straight to
                    // turning it off.
                    bool answer = await TortezoMobile.MainPage.DisplayAlert(Strings.DELETE_VELO_TITLE, Strings.DELETE_VELO_MESSAGE, Strings.OK, Strings.CANCEL);

                    if (answer)
                    {
                        try
                        {
                            // The request carries the current account's access parameters and the
                            // Id of the bike being shown.
                            var wsResult = await WSClient.DeleteVelo(new Web.DeleteVeloParams()
                            {
                                AccessParams = AccountBusiness.AccessParams,
                                VeloId = Model.Id
                            });

                            // On success the shared bike list is reloaded before this page is
                            // popped, so the list no longer shows the deleted bike.
                            if (wsResult.IsSuccess)
                            {
                                VMVelos.Instance.LoadVelos();
                                TortezoMobile.MainPage.Navigation.PopAsync();
                            }
                            else
                            {
                                TortezoMobile.MainPage.DisplayAlert(Strings.DELETE_VELO_ERROR_TITLE, Strings.DELETE_VELO_ERROR_MESSAGE, Strings.OK);
                            }

                        }
                        catch (Exception)
                        {
                            // Network or service exceptions end in the generic error popup instead
                            // of escaping the main-thread callback.
                            WS.ShowErrorPopup();
                        }

                    }

                    // Reached after cancel, success, failure and caught exceptions alike, so the
                    // loader is cleared in each of these cases.
                    this.ShowLoader = false;
                });

        }

        public void EditAction()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                this.ShowLoader = true;

                // Order matters: Load runs first, then LoadVeloInfosAsync runs after a five-second
                // pause.
                var vm = new VMVeloCreate(this);
                await vm.Load();
                await Task.Delay(5000);
                await vm.LoadVeloInfosAsync();

                this.ShowLoader = false;

                // Navigation happens only after the edit view model has finished loading, and the
                // loader is hidden before it.
                TortezoMobile.Navigate(Ids.phoneandroidios320568.VelosCreateScrollview.Id, vm, true);
            });
        }
        
    }
}
