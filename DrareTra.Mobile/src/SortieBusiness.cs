/*
 * Records a sortie for one participation: geolocator updates are kept as the latest fix, a
 * background loop turns that fix into a point at a configured interval, and a half-second timer
 * accumulates elapsed time. Points and elapsed time live in one SortieData, which is written as
 * JSON to a per-participation cache file after each point and on Stop. Start reloads that file, so
 * an interrupted sortie carries on from its saved state. Start must run first because it sets the
 * participation that names the cache file; Pause and Resume then toggle recording, and Stop pauses
 * and saves.
 */
namespace DrareTra.Mobile {
    using System;
    using System.IO;
    using System.Threading;
    using Tortezo.Mobile;
    using static Tortezo.Mobile.Services;
    using DrareTra.Web.Client;
    using Newtonsoft.Json;
    using Timer = System.Timers.Timer;

    public class SortieBusiness {
        /// <summary>
        /// Created lazily on first access and shared by every caller of Instance.
        /// </summary>
        private static SortieBusiness _instance;

        private SortieParticipation _sortieParticipation;
        private SortieData _data;
        private Thread _thread;
        private bool _paused;
        private TortezoPosition _lastPosition;
        private DateTime _lastTick;

        public event EventHandler<SortieData.Point> RecordAdded;
        public event EventHandler<TimeSpan> ElapsedTimeChanged;

        public static SortieBusiness Instance {
            get {
                if (_instance == null) {
                    _instance = new SortieBusiness();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Shared by the geolocator callback and the recorder thread, so a point is never built
        /// from a half-updated position and Points is not changed by both at once.
        /// </summary>
        private object _lock = new object();

        private Timer _timer;

        private SortieBusiness() {
            _timer = new Timer();
            _timer.Elapsed += _timer_Elapsed;
            _timer.Interval = 500;
        }

        public SortieData Start(SortieParticipation sortieParticipation) {
            this._sortieParticipation = sortieParticipation;
            // Must follow the assignment above, since the cache path is built from the
            // participation Id.
            this._data = this.ReloadData();
            this._lastTick = DateTime.UtcNow;

            this._timer.Start();

            this.Resume();

            return this._data;
        }

        public void Resume() {
            this._paused = false;
            // Resetting here keeps paused time out of the total: if the sortie is paused at 10 s
            // and resumed 60 s later, the next tick adds about 0.5 s, not 60.
            this._lastTick = DateTime.UtcNow;
            this._timer.Start();
            Geolocator.PositionChanged += Geolocator_PositionChanged;
            Geolocator.StartListening(Configuration.Instance.SortieGeolocMinTime, Configuration.Instance.SortieGeolocMinDistance, true);

            this._thread = new Thread(() => {
                while (!this._paused) {
                    Thread.Sleep(TimeSpan.FromSeconds(Configuration.Instance.SortieRecordDelaySec));
                    // Thread.Abort (in Pause) does not stop a thread on .NET, so a recorder paused or
                    // replaced while it slept ends here.
                    if (this._thread != Thread.CurrentThread)
                        break;

                    // A point is recorded when no fix has arrived yet, giving a point whose
                    // position fields are all null, or when the fix is not exactly 0,0, so a 0,0
                    // fix adds nothing.
                    if (this._lastPosition == null || this._lastPosition.Latitude != 0 || this._lastPosition.Longitude != 0) {
                        Logger.Debug("ADD RECORD 1");
                        lock (this._lock) {
                            SortieData.Point point = new SortieData.Point() { Date = DateTime.UtcNow, Accuracy = _lastPosition?.Accuracy, Altitude = _lastPosition?.Altitude, AltitudeAccuracy = _lastPosition?.AltitudeAccuracy, Heading = _lastPosition?.Heading, Latitude = _lastPosition?.Latitude, Longitude = _lastPosition?.Longitude, Speed = _lastPosition?.Speed };
                            this._data.Points.Add(point);
                            this.RecordAdded?.Invoke(this, point);
                        }
                        // Runs outside the lock and rewrites the whole data set, so the cache file
                        // holds every point recorded so far.
                        this.Save();
                        Logger.Debug("ADD RECORD 2");
                    }
                }
            });
            this._thread.Start();
        }

        public void Pause() {
            this._timer.Stop();
            this._paused = true;
            if (this._thread != null) {
                try {
                    this._thread.Abort();
                }
                catch (Exception) { }
                // Clearing the field is what ends the sleeping loop through its thread check, and
                // it is what StopIfNeeded tests.
                this._thread = null;
            }
            Geolocator.PositionChanged -= Geolocator_PositionChanged;
            Geolocator.StopListening();
        }

        /// <summary>
        /// Returns true only when a recorder thread exists, i.e. after Resume and before Pause, and
        /// in that case stops and saves.
        /// </summary>
        public bool StopIfNeeded() {
            if (this._thread != null) {
                this.Stop();
                return true;
            }

            return false;
        }

        public SortieData Stop() {
            this.Pause();
            this.Save();

            return this._data;
        }

        private SortieData ReloadData() {
            SortieData data = null;
            string cacheFilePath = this.GetCacheFilePath();

            if (FileIOSync.FileExists(cacheFilePath)) {
                data = JsonConvert.DeserializeObject<SortieData>(FileIOSync.ReadAllText(cacheFilePath));
            }
            else {
                data = new SortieData();
            }
            return data;
        }

        private void Save() {
            string serialized = JsonConvert.SerializeObject(this._data);

            string cacheFilePath = this.GetCacheFilePath();

            FileIOSync.WriteAllText(cacheFilePath, serialized);
        }

        private string GetCacheFilePath() {
            string dir = Path.Combine(Tortezo.Mobile.Files.CacheDirectory, "Sorties");
            // Each participation has its own file, named by its Id, under the Sorties cache
            // folder.
            string file = Path.Combine(dir, this._sortieParticipation.Id.ToString() + ".cache");

            FileIOSync.CreateDirectory(dir);

            return file;
        }

        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            DateTime currentTick = DateTime.UtcNow;
            TimeSpan diff = currentTick - this._lastTick;
            // Adds the real time since the previous tick, not the nominal 500 ms, so late timer
            // ticks do not lose time.
            this._data.ElapsedTime += diff;
            this._lastTick = currentTick;

            this.ElapsedTimeChanged?.Invoke(this, this._data.ElapsedTime);
        }

        private void Geolocator_PositionChanged(object sender, TortezoPosition e) {
            Logger.Debug("POSITION 1 latitude : " + Convert.ToString(e.Latitude) + " longitude : " + Convert.ToString(e.Longitude));
            lock (this._lock) {
                // Only the newest fix is kept; the recorder samples it at its own interval, so
                // fixes arriving between samples are dropped.
                this._lastPosition = e;
            }
            Logger.Debug("POSITION 2");
        }
    }
}
