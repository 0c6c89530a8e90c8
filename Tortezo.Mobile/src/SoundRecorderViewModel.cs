using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Drives the sound recorder through ISoundService: the record button starts and stops a
    /// recording, the time shows the elapsed recording time, and delete drops the last record.
    /// </summary>
    public class SoundRecorderViewModel : ControlViewModel
    {
        public const string RECORD_IMAGE = "ic_soundrecorder_record.png";
        public const string STOP_IMAGE = "ic_soundrecorder_stop.png";

        private bool _isRecording;
        private DateTime _recordStart;
        private string _timeStr;
        private ImageSource _recordButtonImage;
        private bool _showDeleteButton;
        // The last recording made; null until one is stopped, and again after delete.
        private SoundRecord _record;

        [PropertyAttribute(DisplayName = "Text Color", Order = 1, DefaultValue = "#000000")]
        public Color TextColor { get; set; }

        public string TimeStr
        {
            get { return _timeStr; }
            set { _timeStr = value; OnPropertyChanged(); }
        }

        public ImageSource RecordButtonImage
        {
            get { return _recordButtonImage; }
            set { _recordButtonImage = value; OnPropertyChanged(); }
        }

        public bool ShowDeleteButton
        {
            get { return _showDeleteButton; }
            set { _showDeleteButton = value; OnPropertyChanged(); }
        }

        public ICommand RecordCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        public SoundRecorderViewModel()
        {
            RecordCommand = new Command(async () => await ToggleRecordAsync());
            DeleteCommand = new Command(() =>
            {
                _record = null;
                InitBindings();
            });
        }

        /// <summary>
        /// Shows the current state: no time and no delete button before anything is recorded.
        /// </summary>
        public void InitBindings()
        {
            RecordButtonImage = _isRecording ? STOP_IMAGE : RECORD_IMAGE;
            ShowDeleteButton = !_isRecording && _record != null;
            if (!_isRecording && _record == null)
            {
                TimeStr = FormatTime(TimeSpan.Zero);
            }
        }

        private async Task ToggleRecordAsync()
        {
            var soundService = Services.Get<ISoundService>();
            if (_isRecording)
            {
                _isRecording = false;
                _record = soundService.StopRecording();
            }
            else if (await soundService.StartRecording())
            {
                _isRecording = true;
                _recordStart = DateTime.Now;
                TimeStr = FormatTime(TimeSpan.Zero);
                // The time is refreshed every second until the recording stops.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (_isRecording)
                    {
                        TimeStr = FormatTime(DateTime.Now - _recordStart);
                    }
                    return _isRecording;
                });
            }
            InitBindings();
        }

        /// <summary>
        /// Minutes and seconds, e.g. 75 seconds gives "01:15".
        /// </summary>
        private static string FormatTime(TimeSpan time)
        {
            return string.Format("{0:00}:{1:00}", (int)time.TotalMinutes, time.Seconds);
        }
    }
}
