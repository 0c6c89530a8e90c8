// Stand-in for the Android host: Android.OS (bundles, build version, binders, the main looper
// that the host runs, strict mode, vibrator).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// Values by key, as intents and activities carry them.
    /// </summary>
    public class Bundle : Java.Lang.Object, IParcelable
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public bool IsEmpty => Values.Count == 0;

        public string GetString(string key)
        {
            return GetString(key, null);
        }

        /// <summary>
        /// defaultValue when the key is missing or holds no string.
        /// </summary>
        public string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }
    }

    public interface IParcelable
    {
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// API level of the device: the stand-in phone runs Android 9.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; internal set; } = BuildVersionCodes.P;
        }
    }

    public enum BuildVersionCodes
    {
        N = 24,
        P = 28
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>
    /// The message queue of the main thread. The host makes its own thread the main one with
    /// PrepareMainLooper and runs the queue with RunOne; work posted from any thread runs there,
    /// in order, delayed work once it is due.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private readonly List<(DateTime due, long order, Action action)> _messages = new List<(DateTime, long, Action)>();
        private long _posted;

        private Looper(Thread thread)
        {
            Thread = thread;
        }

        /// <summary>
        /// Null until the host calls PrepareMainLooper.
        /// </summary>
        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; }

        public bool IsCurrentThread => Thread == Thread.CurrentThread;

        /// <summary>
        /// Messages waiting, delayed ones included.
        /// </summary>
        public int MessageCount
        {
            get
            {
                lock (_messages)
                    return _messages.Count;
            }
        }

        /// <summary>
        /// Makes the calling thread the main thread; awaits that start on it resume on its queue.
        /// </summary>
        public static void PrepareMainLooper()
        {
            MainLooper = new Looper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(MainLooper));
        }

        public void Post(Action action)
        {
            PostDelayed(action, TimeSpan.Zero);
        }

        public void PostDelayed(Action action, TimeSpan delay)
        {
            lock (_messages)
            {
                _messages.Add((DateTime.UtcNow + delay, _posted++, action));
                Monitor.PulseAll(_messages);
            }
        }

        /// <summary>
        /// Runs the first due message on the calling thread; false when none is due.
        /// </summary>
        public bool RunOne()
        {
            Action action;
            lock (_messages)
            {
                var now = DateTime.UtcNow;
                int next = -1;
                for (int i = 0; i < _messages.Count; i++)
                {
                    if (_messages[i].due <= now && (next < 0 || _messages[i].due < _messages[next].due || (_messages[i].due == _messages[next].due && _messages[i].order < _messages[next].order)))
                        next = i;
                }
                if (next < 0)
                    return false;
                action = _messages[next].action;
                _messages.RemoveAt(next);
            }
            action();
            return true;
        }

        /// <summary>
        /// Blocks until a message is posted or timeout has passed.
        /// </summary>
        public void WaitForMessage(TimeSpan timeout)
        {
            lock (_messages)
                Monitor.Wait(_messages, timeout);
        }
    }

    /// <summary>
    /// Sends the continuations of awaits started on the main thread back to its queue.
    /// </summary>
    internal sealed class LooperSynchronizationContext : SynchronizationContext
    {
        private readonly Looper _looper;

        public LooperSynchronizationContext(Looper looper)
        {
            _looper = looper;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _looper.Post(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_looper.IsCurrentThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                _looper.Post(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    public static class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy)
        {
        }

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public class Vibrator : Java.Lang.Object
    {
        public void Vibrate(long milliseconds)
        {
        }
    }
}
