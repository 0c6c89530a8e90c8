/*
 * Backs the bike form. Load fetches the catalogue, and choosing a practice refilters the
 * sub-practices, tyres, dimensions and sections through UpdateListsForPratique. In edit mode,
 * LoadVeloInfosAsync looks up the bike's choices in those filtered lists. Validate checks the
 * fields and turns each wheel's other-make choice into a Pneu with AutreMarque. It then sends a
 * create or edit request with the picked picture on a background task, and on success reloads the
 * bike list and closes the page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using DrareTra.Web.Client;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Form to create a bike, or to edit one (built from its VMVelo). The lists come from the tyre
    /// catalogue; a tyre of another make is described with its own name, dimension, section,
    /// technology and reinforcement.
    /// </summary>
    [PageViewModel]
    public class VMVeloCreate : BaseViewModel
    {
        /// <summary>
        /// Largest side in pixels of the picture sent to the server.
        /// </summary>
        private const int VIGNETTE_SIZE = 800;

        #region attributes
        private bool _showLoader;
        private string _name;
        private VeloPratique _selectedPratique;
        private VeloSousPratique _selectedSousPratique;
        private VeloType _selectedType;
        private Pneu _selectedPneuAvant;
        private Pneu _selectedPneuArriere;
        private string _pneuAvantAutreMarqueName;
        private string _pneuArriereAutreMarqueName;
        private double? _selectedPneuAvantDimension;
        private double? _selectedPneuArriereDimension;
        private double? _selectedPneuAvantSection;
        private double? _selectedPneuArriereSection;
        private VMComboBoxItem _selectedPneuAvantTechnologie;
        private VMComboBoxItem _selectedPneuArriereTechnologie;
        private bool _pneuAvantRenfort;
        private bool _pneuArriereRenfort;
        private ImageSource _vignetteImageSource;

        /// <summary>
        /// Stays null until a pick succeeds, and is sent as Vignette as it stands in both requests.
        /// </summary>
        private byte[] _vignette;
        /// <summary>
        /// Start empty so that UpdateListsForPratique can run before Load succeeds; Load then
        /// replaces both with the service lists.
        /// </summary>
        private List<Pneu> _catalogue = new List<Pneu>();
        private List<VeloSousPratique> _allSousPratiques = new List<VeloSousPratique>();
        /// <summary>
        /// One instance per form. UpdateListsForPratique appends this same object to Pneus and
        /// LoadVeloInfosAsync selects it, so both refer to one entry.
        /// </summary>
        private readonly Pneu _autreMarque;
        /// <summary>
        /// Null for a new bike. In edit mode it supplies the model, the sensors that are sent back
        /// unchanged, and the current picture.
        /// </summary>
        private readonly VMVelo _vmVelo;
        private readonly GarsatraWebClient _wsClient;
        /// <summary>
        /// Null until SetCustomizer runs; the picker actions do nothing before then.
        /// </summary>
        private VeloCreatePageCustomizer _customizer;
        #endregion

        #region properties
        public bool IsEditMode { get; private set; }

        public string Title
        {
            get { return IsEditMode ? Strings.EDIT_VELO_TITLE : Strings.CREATE_VELO_TITLE; }
        }

        public bool ShowLoader
        {
            get { return _showLoader; }
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public ObservableRangeCollection<VeloPratique> Pratiques { get; set; }

        /// <summary>
        /// Choosing a practice narrows the sub-practices and the catalogue tyres to it.
        /// </summary>
        public VeloPratique SelectedPratique
        {
            get { return _selectedPratique; }
            set
            {
                _selectedPratique = value;
                OnPropertyChanged(nameof(SelectedPratique));
                // Rebuilds the lists on every set, null included. The current tyre, sub-practice,
                // dimension and section choices are not reset here.
                UpdateListsForPratique();
            }
        }

        public ObservableRangeCollection<VeloSousPratique> SousPratiques { get; set; }

        public VeloSousPratique SelectedSousPratique
        {
            get { return _selectedSousPratique; }
            set
            {
                _selectedSousPratique = value;
                OnPropertyChanged(nameof(SelectedSousPratique));
            }
        }

        public ObservableRangeCollection<VeloType> Types { get; set; }

        public VeloType SelectedType
        {
            get { return _selectedType; }
            set
            {
                _selectedType = value;
                OnPropertyChanged(nameof(SelectedType));
            }
        }

        /// <summary>
        /// The catalogue tyres of the chosen practice, then the "other make" entry.
        /// </summary>
        public ObservableRangeCollection<Pneu> Pneus { get; set; }

        public Pneu SelectedPneuAvant
        {
            get { return _selectedPneuAvant; }
            set
            {
                _selectedPneuAvant = value;
                OnPropertyChanged(nameof(SelectedPneuAvant));
                // These flags are computed from the tyre, so they are announced together with it.
                OnPropertyChanged(nameof(ShowPneuAvantAutreMarque));
                OnPropertyChanged(nameof(ShowPneuAvantRenfortOn));
                OnPropertyChanged(nameof(ShowPneuAvantRenfortOff));
            }
        }

        public Pneu SelectedPneuArriere
        {
            get { return _selectedPneuArriere; }
            set
            {
                _selectedPneuArriere = value;
                OnPropertyChanged(nameof(SelectedPneuArriere));
                OnPropertyChanged(nameof(ShowPneuArriereAutreMarque));
                OnPropertyChanged(nameof(ShowPneuArriereRenfortOn));
                OnPropertyChanged(nameof(ShowPneuArriereRenfortOff));
            }
        }

        /// <summary>
        /// The fields of a tyre of another make show only when that entry is chosen.
        /// </summary>
        public bool ShowPneuAvantAutreMarque { get { return SelectedPneuAvant != null && SelectedPneuAvant.IsAutreMarque; } }
        public bool ShowPneuArriereAutreMarque { get { return SelectedPneuArriere != null && SelectedPneuArriere.IsAutreMarque; } }

        public string PneuAvantAutreMarqueName
        {
            get { return _pneuAvantAutreMarqueName; }
            set
            {
                _pneuAvantAutreMarqueName = value;
                OnPropertyChanged(nameof(PneuAvantAutreMarqueName));
            }
        }

        public string PneuArriereAutreMarqueName
        {
            get { return _pneuArriereAutreMarqueName; }
            set
            {
                _pneuArriereAutreMarqueName = value;
                OnPropertyChanged(nameof(PneuArriereAutreMarqueName));
            }
        }

        /// <summary>
        /// The dimensions and sections of the chosen practice's catalogue tyres (shown as they
        /// are, ItemDisplayBinding ".").
        /// </summary>
        public ObservableRangeCollection<double> Dimensions { get; set; }
        public ObservableRangeCollection<double> Sections { get; set; }

        public double? SelectedPneuAvantDimension
        {
            get { return _selectedPneuAvantDimension; }
            set
            {
                _selectedPneuAvantDimension = value;
                OnPropertyChanged(nameof(SelectedPneuAvantDimension));
            }
        }

        public double? SelectedPneuArriereDimension
        {
            get { return _selectedPneuArriereDimension; }
            set
            {
                _selectedPneuArriereDimension = value;
                OnPropertyChanged(nameof(SelectedPneuArriereDimension));
            }
        }

        public double? SelectedPneuAvantSection
        {
            get { return _selectedPneuAvantSection; }
            set
            {
                _selectedPneuAvantSection = value;
                OnPropertyChanged(nameof(SelectedPneuAvantSection));
            }
        }

        public double? SelectedPneuArriereSection
        {
            get { return _selectedPneuArriereSection; }
            set
            {
                _selectedPneuArriereSection = value;
                OnPropertyChanged(nameof(SelectedPneuArriereSection));
            }
        }

        /// <summary>
        /// Tubeless and tubetype, with Value the TechnologieEnum number.
        /// </summary>
        public List<VMComboBoxItem> Technologies { get; set; }

        public VMComboBoxItem SelectedPneuAvantTechnologie
        {
            get { return _selectedPneuAvantTechnologie; }
            set
            {
                _selectedPneuAvantTechnologie = value;
                OnPropertyChanged(nameof(SelectedPneuAvantTechnologie));
            }
        }

        public VMComboBoxItem SelectedPneuArriereTechnologie
        {
            get { return _selectedPneuArriereTechnologie; }
            set
            {
                _selectedPneuArriereTechnologie = value;
                OnPropertyChanged(nameof(SelectedPneuArriereTechnologie));
            }
        }

        /// <summary>
        /// Reinforcement of a tyre of another make; the On and Off flags show its ticked or
        /// unticked box while that tyre is chosen.
        /// </summary>
        public bool PneuAvantRenfort
        {
            get { return _pneuAvantRenfort; }
            set
            {
                _pneuAvantRenfort = value;
                OnPropertyChanged(nameof(PneuAvantRenfort));
                OnPropertyChanged(nameof(ShowPneuAvantRenfortOn));
                OnPropertyChanged(nameof(ShowPneuAvantRenfortOff));
            }
        }

        public bool PneuArriereRenfort
        {
            get { return _pneuArriereRenfort; }
            set
            {
                _pneuArriereRenfort = value;
                OnPropertyChanged(nameof(PneuArriereRenfort));
                OnPropertyChanged(nameof(ShowPneuArriereRenfortOn));
                OnPropertyChanged(nameof(ShowPneuArriereRenfortOff));
            }
        }

        /// <summary>
        /// Both flags are false while a catalogue tyre or no tyre is chosen, which hides the box.
        /// For example, an other-make tyre with Renfort true gives On true and Off false.
        /// </summary>
        public bool ShowPneuAvantRenfortOn { get { return ShowPneuAvantAutreMarque && PneuAvantRenfort; } }
        public bool ShowPneuAvantRenfortOff { get { return ShowPneuAvantAutreMarque && !PneuAvantRenfort; } }
        public bool ShowPneuArriereRenfortOn { get { return ShowPneuArriereAutreMarque && PneuArriereRenfort; } }
        public bool ShowPneuArriereRenfortOff { get { return ShowPneuArriereAutreMarque && !PneuArriereRenfort; } }

        /// <summary>
        /// The bike's current picture when editing, then the one picked.
        /// </summary>
        public ImageSource VignetteImageSource
        {
            get { return _vignetteImageSource; }
            set
            {
                _vignetteImageSource = value;
                OnPropertyChanged(nameof(VignetteImageSource));
            }
        }

        public Action ValidateAction { get; set; }
        public Action PneuAvantRenfortAction { get; set; }
        public Action PneuArriereRenfortAction { get; set; }
        public Action OpenMediaPickerAction { get; set; }
        public Action CloseMediaPickerAction { get; set; }
        public Action TakePhotoAction { get; set; }
        public Action PickPhotoAction { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// A new bike: the catalogue starts loading at once.
        /// </summary>
        public VMVeloCreate() : this(null)
        {
            // Not awaited. The form shows empty lists with ShowLoader true until the catalogue
            // arrives.
            Load();
        }

        /// <summary>
        /// Editing vmVelo; the caller runs Load, then LoadVeloInfosAsync.
        /// </summary>
        public VMVeloCreate(VMVelo vmVelo)
        {
            _vmVelo = vmVelo;
            IsEditMode = vmVelo != null;
            _wsClient = WS.NewClient();
            // When this entry is chosen, its Guid.Empty Id is what Validate sends as PneuAvantId
            // or PneuArriereId.
            _autreMarque = new Pneu { Id = Guid.Empty, Name = Strings.CREATE_VELO_AUTRE_MARQUE, IsAutreMarque = true };

            Pratiques = new ObservableRangeCollection<VeloPratique>();
            SousPratiques = new ObservableRangeCollection<VeloSousPratique>();
            Types = new ObservableRangeCollection<VeloType>();
            Pneus = new ObservableRangeCollection<Pneu>();
            Dimensions = new ObservableRangeCollection<double>();
            Sections = new ObservableRangeCollection<double>();
            // Titles are translated from the enum member names. LoadVeloInfosAsync and AutreMarque
            // convert between Value and TechnologieEnum by an int cast.
            Technologies = new[] { TechnologieEnum.Tubeless, TechnologieEnum.Tubetype }
                .Select(t => new VMComboBoxItem { Title = i18n.Translate(t.ToString()), Value = (int)t })
                .ToList();

            // Validate returns at once; the request itself runs on a background task.
            ValidateAction = new Action((control, context) => Validate());
            PneuAvantRenfortAction = new Action((control, context) => PneuAvantRenfort = !PneuAvantRenfort);
            PneuArriereRenfortAction = new Action((control, context) => PneuArriereRenfort = !PneuArriereRenfort);
            // The picker is driven only through the customizer; before SetCustomizer these actions
            // do nothing.
            OpenMediaPickerAction = new Action((control, context) => _customizer?.OpenMediaPicker());
            CloseMediaPickerAction = new Action((control, context) => _customizer?.CloseMediaPicker());
            TakePhotoAction = new Action((control, context) => PickPhoto(true));
            PickPhotoAction = new Action((control, context) => PickPhoto(false));
        }
        #endregion

        #region methods
        /// <summary>
        /// Called by the page customizer, which slides the photo picker in and out.
        /// </summary>
        public void SetCustomizer(VeloCreatePageCustomizer customizer)
        {
            _customizer = customizer;
        }

        /// <summary>
        /// Loads the catalogue (practices, sub-practices, types, tyres). A failure shows the
        /// connection error and leaves the lists empty.
        /// </summary>
        public async Task Load()
        {
            // Also makes Validate return at once while the catalogue loads.
            ShowLoader = true;

            GetPneusResult res = null;
            try
            {
                // An exception leaves res null, which leads to the error popup just like an
                // unsuccessful result.
                res = await _wsClient.GetPneus(new GarsatraWSParams
                {
                    AccessParams = AccountBusiness.AccessParams
                });
            }
            catch (Exception)
            {
            }

            if (res != null && res.IsSuccess)
            {
                // Kept whole so that UpdateListsForPratique can filter them again for each
                // practice.
                _catalogue = res.Pneus;
                _allSousPratiques = res.SousPratiques;
                Pratiques.Clear();
                Pratiques.AddRange(res.Pratiques);
                Types.Clear();
                Types.AddRange(res.Types);
                // Applies the current practice, which is none on a first load, so every
                // sub-practice and tyre is listed.
                UpdateListsForPratique();
            }
            else
            {
                WS.ShowErrorPopup();
            }

            // Reset after a success or a failure alike.
            ShowLoader = false;
        }

        /// <summary>
        /// Fills the form from the edited bike; Load must have run.
        /// </summary>
        public Task LoadVeloInfosAsync()
        {
            // Only for edit mode: _vmVelo must be set, and Load must have filled the lists first.
            var velo = _vmVelo.Model;

            Name = velo.Name;
            // The practice is set first because its setter rebuilds SousPratiques and Pneus, which
            // the lookups below search.
            SelectedPratique = Pratiques.FirstOrDefault(p => p.Id == velo.PratiqueId);
            // Found by Id among the practice's sub-practices; an id that is not there leaves it
            // null.
            SelectedSousPratique = SousPratiques.FirstOrDefault(s => s.Id == velo.SousPratiqueId);
            SelectedType = Types.FirstOrDefault(t => t.Id == velo.TypeId);

            if (velo.PneuAvant != null && velo.PneuAvant.IsAutreMarque)
            {
                // The bike's own other-make tyre is shown through the shared entry, with its
                // fields copied into the form.
                SelectedPneuAvant = _autreMarque;
                PneuAvantAutreMarqueName = velo.PneuAvant.Name;
                SelectedPneuAvantDimension = velo.PneuAvant.Dimension;
                SelectedPneuAvantSection = velo.PneuAvant.Section;
                // Matched by the enum's number; a technology that is neither Tubeless nor Tubetype
                // leaves the choice empty.
                SelectedPneuAvantTechnologie = Technologies.FirstOrDefault(t => t.Value == (int)velo.PneuAvant.Technologie);
                PneuAvantRenfort = velo.PneuAvant.Renfort;
            }
            else
            {
                // Found by id among the current practice's catalogue tyres. If it is not there the
                // choice stays null, and Validate will ask for a tyre.
                SelectedPneuAvant = Pneus.FirstOrDefault(p => p.Id == velo.PneuAvantId);
            }

            if (velo.PneuArriere != null && velo.PneuArriere.IsAutreMarque)
            {
                SelectedPneuArriere = _autreMarque;
                PneuArriereAutreMarqueName = velo.PneuArriere.Name;
                SelectedPneuArriereDimension = velo.PneuArriere.Dimension;
                SelectedPneuArriereSection = velo.PneuArriere.Section;
                SelectedPneuArriereTechnologie = Technologies.FirstOrDefault(t => t.Value == (int)velo.PneuArriere.Technologie);
                PneuArriereRenfort = velo.PneuArriere.Renfort;
            }
            else
            {
                SelectedPneuArriere = Pneus.FirstOrDefault(p => p.Id == velo.PneuArriereId);
            }

            VignetteImageSource = _vmVelo.VignetteImageSource;
            // All the work above is synchronous; the completed Task only lets callers await it.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sub-practices, tyres, dimensions and sections of the chosen practice (all of them while
        /// none is chosen). The other-make entry always ends the tyre list.
        /// </summary>
        private void UpdateListsForPratique()
        {
            // Null while no practice is chosen, which every filter below reads as keeping all
            // items.
            var pratiqueId = SelectedPratique?.Id;
            // Built once, so the tyre, dimension and section lists all come from the same filtered
            // set.
            var pneus = _catalogue.Where(p => pratiqueId == null || p.PratiqueId == pratiqueId).ToList();

            SousPratiques.Clear();
            SousPratiques.AddRange(_allSousPratiques.Where(s => pratiqueId == null || s.VeloPratiqueId == pratiqueId));
            Pneus.Clear();
            Pneus.AddRange(pneus.OrderBy(p => p.Name));
            // Added after sorting, so the other-make entry stays last whatever its name.
            Pneus.Add(_autreMarque);
            Dimensions.Clear();
            // Duplicates are dropped and the rest sorted ascending; for example, dimensions 29,
            // 27.5 and 29 give 27.5, 29.
            Dimensions.AddRange(pneus.Select(p => p.Dimension).Distinct().OrderBy(d => d));
            Sections.Clear();
            Sections.AddRange(pneus.Select(p => p.Section).Distinct().OrderBy(s => s));
        }

        /// <summary>
        /// Closes the picker, asks for the camera when taking a photo, and keeps the picture
        /// resized. A cancelled pick changes nothing.
        /// </summary>
        private void PickPhoto(bool takePhoto)
        {
            // Runs on the main thread, since it closes the picker and shows the photo interface.
            // VIGNETTE_SIZE is passed as the size to pick at.
            Device.BeginInvokeOnMainThread(async () =>
            {
                _customizer?.CloseMediaPicker();
                var bytes = await PhotoBusiness.PickPhotoAsync(takePhoto, VIGNETTE_SIZE);
                if (bytes != null)
                {
                    _vignette = bytes;
                    // A new MemoryStream is made over the same bytes each time the image source is
                    // read.
                    VignetteImageSource = ImageSource.FromStream(() => new MemoryStream(bytes));
                }
            });
        }

        /// <summary>
        /// The first missing choice is named in an alert, otherwise the bike is created or edited;
        /// then the bike list is reloaded and the page closed. ShowLoader doubles as a busy flag.
        /// </summary>
        public void Validate()
        {
            // Blocks a second submit while one runs, and also while Load is fetching the
            // catalogue.
            if (ShowLoader)
                return;

            string missing = null;
            // Checks run in the order name, practice, type, front tyre, rear tyre, and only the
            // first failure is shown. The sub-practice is optional.
            if (string.IsNullOrWhiteSpace(Name))
                missing = IsEditMode ? Strings.EDIT_VELO_ERROR_MESSAGE : Strings.CREATE_VELO_ERROR_MESSAGE;
            else if (SelectedPratique == null)
                missing = Strings.CREATE_VELO_SELECT_PRATIQUE;
            else if (SelectedType == null)
                missing = Strings.CREATE_VELO_SELECT_TYPE;
            else
                missing = MissingPneu(SelectedPneuAvant, PneuAvantAutreMarqueName, SelectedPneuAvantDimension, SelectedPneuAvantSection, SelectedPneuAvantTechnologie)
                    ?? MissingPneu(SelectedPneuArriere, PneuArriereAutreMarqueName, SelectedPneuArriereDimension, SelectedPneuArriereSection, SelectedPneuArriereTechnologie);

            if (missing != null)
            {
                // The alert is posted to the main thread; Validate returns without waiting for it.
                Device.BeginInvokeOnMainThread(() =>
                {
                    TortezoMobile.MainPage.DisplayAlert(IsEditMode ? Strings.EDIT_VELO_ERROR_TITLE : Strings.CREATE_VELO_ERROR_TITLE, missing, Strings.OK);
                });
                return;
            }

            // Set on the calling thread before the background task, so a second tap is blocked at
            // once.
            ShowLoader = true;

            // Built before Task.Run, from the form as it stands now. Each one is null when a
            // catalogue tyre is chosen.
            var pneuAvantAutreMarque = AutreMarque(SelectedPneuAvant, PneuAvantAutreMarqueName, SelectedPneuAvantDimension, SelectedPneuAvantSection, SelectedPneuAvantTechnologie, PneuAvantRenfort);
            var pneuArriereAutreMarque = AutreMarque(SelectedPneuArriere, PneuArriereAutreMarqueName, SelectedPneuArriereDimension, SelectedPneuArriereSection, SelectedPneuArriereTechnologie, PneuArriereRenfort);

            Task.Run(async () =>
            {
                try
                {
                    GarsatraWSResult result;
                    if (IsEditMode)
                    {
                        // The sensors are copied from the loaded model, so an edit keeps them.
                        // SousPratiqueId is null when no sub-practice is chosen.
                        result = await _wsClient.EditVelo(new EditVeloParams
                        {
                            AccessParams = AccountBusiness.AccessParams,
                            VeloId = _vmVelo.Model.Id,
                            Name = Name.Trim(),
                            PratiqueId = SelectedPratique.Id,
                            SousPratiqueId = SelectedSousPratique?.Id,
                            VeloTypeId = SelectedType.Id,
                            PneuAvantId = SelectedPneuAvant.Id,
                            PneuArriereId = SelectedPneuArriere.Id,
                            CapteurAvant = _vmVelo.Model.CapteurAvant,
                            CapteurArriere = _vmVelo.Model.CapteurArriere,
                            PneuAvantAutreMarque = pneuAvantAutreMarque,
                            PneuArriereAutreMarque = pneuArriereAutreMarque,
                            Vignette = _vignette
                        });
                    }
                    else
                    {
                        result = await _wsClient.CreateVelo(new CreateVeloParams
                        {
                            AccessParams = AccountBusiness.AccessParams,
                            Name = Name.Trim(),
                            PratiqueId = SelectedPratique.Id,
                            SousPratiqueId = SelectedSousPratique?.Id,
                            VeloTypeId = SelectedType.Id,
                            PneuAvantId = SelectedPneuAvant.Id,
                            PneuArriereId = SelectedPneuArriere.Id,
                            PneuAvantAutreMarque = pneuAvantAutreMarque,
                            PneuArriereAutreMarque = pneuArriereAutreMarque,
                            Vignette = _vignette
                        });
                    }

                    // On success the bike list reload starts before the alert is posted.
                    if (result.IsSuccess)
                    {
                        VMVelos.Instance.LoadVelos();
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await TortezoMobile.MainPage.DisplayAlert(
                                IsEditMode ? Strings.EDIT_VELO_SUCCESS_TITLE : Strings.CREATE_VELO_SUCCESS_TITLE,
                                IsEditMode ? Strings.EDIT_VELO_SUCCESS_MESSAGE : Strings.CREATE_VELO_SUCCESS_MESSAGE,
                                Strings.OK);
                            // The page closes only after the alert is dismissed.
                            await TortezoMobile.MainPage.PopAsync();
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            TortezoMobile.MainPage.DisplayAlert(
                                IsEditMode ? Strings.EDIT_VELO_ERROR_TITLE : Strings.CREATE_VELO_ERROR_TITLE,
                                IsEditMode ? Strings.EDIT_VELO_ERROR_MESSAGE : Strings.CREATE_VELO_ERROR_MESSAGE,
                                Strings.OK);
                        });
                    }
                }
                catch (Exception)
                {
                    // An exception from either request lands here and shows the generic error; the
                    // form stays open.
                    WS.ShowErrorPopup();
                }

                // Runs on the background thread after success, failure or an exception, so the
                // property change is raised there too.
                ShowLoader = false;
            });
        }

        /// <summary>
        /// What is missing for one wheel: the tyre, or a field of the other-make tyre.
        /// </summary>
        private static string MissingPneu(Pneu pneu, string name, double? dimension, double? section, VMComboBoxItem technologie)
        {
            // No tyre chosen gives the same message as an other-make tyre with no name.
            if (pneu == null)
                return Strings.CREATE_VELO_SELECT_PNEU;
            // A catalogue tyre needs nothing more; dimension, section and technology are checked
            // only for the other-make entry.
            if (!pneu.IsAutreMarque)
                return null;
            // Checks stop at the first gap. For example, an other-make tyre with a name and a
            // dimension but no section gets the section message.
            if (string.IsNullOrWhiteSpace(name))
                return Strings.CREATE_VELO_SELECT_PNEU;
            if (dimension == null)
                return Strings.CREATE_VELO_SELECT_DIMENSION;
            if (section == null)
                return Strings.CREATE_VELO_SELECT_SECTION;
            if (technologie == null)
                return Strings.CREATE_VELO_SELECT_TECHNOLOGIE;
            return null;
        }

        /// <summary>
        /// The other-make tyre to send, or null when a catalogue tyre is chosen (its id is sent
        /// instead; the other-make entry has Guid.Empty).
        /// </summary>
        private Pneu AutreMarque(Pneu pneu, string name, double? dimension, double? section, VMComboBoxItem technologie, bool renfort)
        {
            // Called only after MissingPneu has passed, so pneu is non-null and, for the
            // other-make entry, name, dimension, section and technology are set. The .Value reads
            // rely on this.
            if (!pneu.IsAutreMarque)
                return null;

            // The practice and sub-practice come from the bike form, so the described tyre takes
            // the bike's chosen practice. Id keeps its default value.
            return new Pneu
            {
                Name = name.Trim(),
                Dimension = dimension.Value,
                Section = section.Value,
                Technologie = (TechnologieEnum)technologie.Value,
                Renfort = renfort,
                PratiqueId = SelectedPratique.Id,
                SousPratiqueId = SelectedSousPratique?.Id,
                IsAutreMarque = true
            };
        }
        #endregion
    }
}
