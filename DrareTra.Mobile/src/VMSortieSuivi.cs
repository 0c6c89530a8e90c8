/*
 * Follows an outing in progress. It shows a six-digit chronometer, start and finish pins on a map,
 * and a growing line of recorded positions. The constructor adds the pins, subscribes to the
 * SortieBusiness singleton's RecordAdded and ElapsedTimeChanged events, then calls Start, which
 * seeds the line with any points already in the returned SortieData. Pausing needs a confirmation
 * but resuming is immediate. Stopping, after a confirmation, unsubscribes RecordAdded, calls Stop,
 * logs the data as JSON and replaces this screen with the notation page for the same
 * participation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Newtonsoft.Json;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieSuivi : BaseViewModel
    {
        /// <summary>
        /// Set to a plain state word in Start, PauseOrResume and the stop action. The stop action
        /// sets it to the full JSON of the result.
        /// </summary>
        public string StateDisplay
        {
            get { return _stateDisplay; }
            set
            {
                _stateDisplay = value;
                OnPropertyChanged(nameof(StateDisplay));
            }
        }

        /// <summary>
        /// Each of the six digit properties holds one character string written by ComputeChrono.
        /// The hours decade can hold more than one character.
        /// </summary>
        public string SecondsUnit
        {
            get { return _secondsUnit; }
            set
            {
                _secondsUnit = value;
                OnPropertyChanged(nameof(SecondsUnit));
            }
        }

        public string SecondsDecade
        {
            get { return _secondsDecade; }
            set
            {
                _secondsDecade = value;
                OnPropertyChanged(nameof(SecondsDecade));
            }
        }

        public string MinutesUnit
        {
            get { return _minutesUnit; }
            set
            {
                _minutesUnit = value;
                OnPropertyChanged(nameof(MinutesUnit));
            }
        }

        public string MinutesDecade
        {
            get { return _minutesDecade; }
            set
            {
                _minutesDecade = value;
                OnPropertyChanged(nameof(MinutesDecade));
            }
        }

        public string HoursUnit
        {
            get { return _hoursUnit; }
            set
            {
                _hoursUnit = value;
                OnPropertyChanged(nameof(HoursUnit));
            }
        }

        public string HoursDecade
        {
            get { return _hoursDecade; }
            set
            {
                _hoursDecade = value;
                OnPropertyChanged(nameof(HoursDecade));
            }
        }

        public string PauseOrResumeButtonText
        {
            get { return _pauseOrResumeButtonText; }
            set
            {
                _pauseOrResumeButtonText = value;
                OnPropertyChanged(nameof(PauseOrResumeButtonText));
            }
        }

        public Action PauseOrResumeAction { get; set; }
        public Action StopAction { get; set; }
        /// <summary>
        /// Holds at most the one shared _linestring. It is cleared and refilled on every recorded
        /// point so the map picks up the grown line.
        /// </summary>
        public ObservableRangeCollection<LineString> LineStrings { get; set; }
        public ObservableRangeCollection<VMMapItem> MapItems { get; set; }

        string _stateDisplay;

        string _secondsUnit;
        string _secondsDecade;
        string _minutesUnit;
        string _minutesDecade;
        string _hoursUnit;
        string _hoursDecade;

        string _pauseOrResumeButtonText;
        /// <summary>
        /// Becomes true only after the user confirms a pause. Resuming sets it back to false
        /// immediately.
        /// </summary>
        bool _isPaused = false;

        SortieBusiness _bus;

        /// <summary>
        /// One instance whose Coordinates list keeps growing for the whole outing.
        /// </summary>
        LineString _linestring;

        SortieParticipation _sortieParticipation;
        public VMSortieSuivi(SortieParticipation sortie)
        {
            _sortieParticipation = sortie;

            MapItems = new ObservableRangeCollection<VMMapItem>();

            {
                Parcours p = sortie.Sortie.Parcours;
                MapItems.Add(new VMMapItem
                {
                    Latitude = p.DepartLatitude,
                    Longitude = p.DepartLongitude,
                    Title = Strings.SORTIE_DEPART,
                    Icon = new AppResourceReference { Uri = "tortezo://app_resources/Mes sorties/pin_depart.png" }
                });
            }

            // The finish pin is added only when both the latitude and the longitude have values.
            // The start pin is always added.
            if (sortie.Sortie.Parcours.ArriveeLatitude.HasValue)
            {
                if (sortie.Sortie.Parcours.ArriveeLongitude.HasValue)
                {
                    MapItems.Add(new VMMapItem
                    {
                        Latitude = sortie.Sortie.Parcours.ArriveeLatitude.Value,
                        Longitude = sortie.Sortie.Parcours.ArriveeLongitude.Value,
                        Title = Strings.SORTIE_ARRIVEE,
                        Icon = new AppResourceReference { Uri = "tortezo://app_resources/Mes sorties/pin_arrivee.png" }
                    });
                }
            }

            LineStrings = new ObservableRangeCollection<LineString>();
            _linestring = new LineString
            {
                Clickable = false,
                Width = 10,
                Color = Xamarin.Forms.Color.FromHex("#4DE4F6"),
                Coordinates = new List<Coordinate>()
            };

            _bus = SortieBusiness.Instance;
            // RecordAdded is removed in the stop action before Stop is called, so no point is
            // added to the line after the final data is taken.
            _bus.RecordAdded += _bus_RecordAdded;
            _bus.ElapsedTimeChanged += _bus_ElapsedTimeChanged;

            PauseOrResumeAction = new Action((control, context) => PauseOrResume());
            StopAction = new Action((control, context) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool isOk = await TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_TERMINEE_ALERT_TITLE, Strings.SORTIE_TERMINEE_ALERT_MESSAGE, Strings.OK, Strings.CANCEL);
                    if (isOk)
                    {
                        _bus.RecordAdded -= _bus_RecordAdded;

                        // The returned data is passed to the notation page with first: true.
                        // replaceCurrentScreen: true swaps out this tracking screen.
                        SortieData dataResult = _bus.Stop();

                        string json = JsonConvert.SerializeObject(dataResult, Formatting.Indented);
                        StateDisplay = "STOPPED " + json;
                        Tortezo.Mobile.Services.Logger.Debug(json);

                        VMSortieEditNotation pageViewModel = new VMSortieEditNotation(sortie, dataResult, first: true);
                        TortezoMobile.Navigate(
                            Ids.phoneandroidios320568.MessortiesEditNotationScrollview.Id,
                            pageViewModel, replaceCurrentScreen: true);
                    }
                });
            });

            // Called after the handlers are attached and the actions are built.
            Start();
        }

        void Start()
        {
            StateDisplay = "STARTED";

            SortieData dataResult = _bus.Start(_sortieParticipation);
            // Points may be null. Points without both a latitude and a longitude are skipped, and
            // the altitude is copied as is. These seeded coordinates reach LineStrings only when
            // the first RecordAdded handler runs.
            if (dataResult.Points != null)
            {
                _linestring.Coordinates.AddRange(
                   dataResult.Points.Where(p => p.Latitude.HasValue && p.Longitude.HasValue)
                    .Select(p =>
                    new Coordinate
                    {
                        Altitude = p.Altitude,
                        Latitude = p.Latitude.Value,
                        Longitude = p.Longitude.Value
                    }));
            }

            PauseOrResumeButtonText = Strings.PAUSE;
        }

        /// <summary>
        /// Resuming applies at once. Pausing is queued on the main thread behind an OK/Cancel
        /// alert, and nothing changes on Cancel.
        /// </summary>
        async void PauseOrResume()
        {
            if (_isPaused)
            {
                PauseOrResumeButtonText = Strings.PAUSE;
                StateDisplay = "RESUMED";
                _bus.Resume();
                _isPaused = false;
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool isOk = await TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_ASK_PAUSE_TITLE, Strings.SORTIE_ASK_PAUSE_MESSAGE, Strings.OK, Strings.CANCEL);
                    if (isOk)
                    {
                        PauseOrResumeButtonText = Strings.RESUME;
                        StateDisplay = "PAUSED";
                        _bus.Pause();
                        _isPaused = true;
                    }
                });
            }
        }

        /// <summary>
        /// Digits come from the Seconds and Minutes components but from the truncated TotalHours,
        /// so full days roll into the hours. For 1 day 3 h 4 min 59 s, seconds become 5 and 9,
        /// minutes 0 and 4, and TotalHours 27 gives 2 and 7. At 123 hours the decade string would
        /// be "12".
        /// </summary>
        void ComputeChrono(TimeSpan elapsedTime)
        {
            int sunit = elapsedTime.Seconds % 10;
            int sdeca = (elapsedTime.Seconds - sunit) / 10;
            int munit = elapsedTime.Minutes % 10;
            int mdeca = (elapsedTime.Minutes - munit) / 10;
            int totalhours = (int)elapsedTime.TotalHours;
            int hunit = totalhours % 10;
            int hdeca = (totalhours - hunit) / 10;

            SecondsUnit = "" + sunit;
            SecondsDecade = "" + sdeca;
            MinutesUnit = "" + munit;
            MinutesDecade = "" + mdeca;
            HoursUnit = "" + hunit;
            HoursDecade = "" + hdeca;
        }

        private void _bus_ElapsedTimeChanged(object sender, TimeSpan e)
        {
            ComputeChrono(e);
        }

        /// <summary>
        /// Ignores points that lack a latitude or a longitude. The coordinate is appended on the
        /// raising thread, and LineStrings is rebuilt on the main thread.
        /// </summary>
        private void _bus_RecordAdded(object sender, SortieData.Point e)
        {
            if (e.Latitude.HasValue)
            {
                if (e.Longitude.HasValue)
                {
                    _linestring.Coordinates.Add(
                           new Coordinate
                           {
                               Altitude = e.Altitude,
                               Latitude = e.Latitude.Value,
                               Longitude = e.Longitude.Value
                           });

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        LineStrings.Clear();
                        LineStrings.Add(_linestring);
                    });
                }
            }
        }
    }
}
