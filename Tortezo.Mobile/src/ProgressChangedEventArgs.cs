using System;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Transfer progress from 0 to 1; Finish is true once, at the end.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        public double Progress { get; set; }
        public bool Finish { get; set; }
    }
}
