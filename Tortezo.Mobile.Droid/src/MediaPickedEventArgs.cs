/*
 * Carries the outcome of one media pick request, identified by RequestId, and turns it into a
 * task. One constructor records a failure and requires a non-null error; the other records cancel
 * or success and requires media unless canceled.
 */
using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    internal class MediaPickedEventArgs : System.EventArgs
    {
        public MediaPickedEventArgs(int id, Exception error)
        {
            if (error == null)
                throw new ArgumentNullException("error");

            RequestId = id;
            Error = error;
        }

        public MediaPickedEventArgs(int id, bool isCanceled, MediaFile media = null)
        {
            RequestId = id;
            IsCanceled = isCanceled;

            if (!IsCanceled && media == null)
                throw new ArgumentNullException("media");

            Media = media;
        }

        public int RequestId { get; private set; }

        public bool IsCanceled { get; private set; }

        public Exception Error { get; private set; }

        public MediaFile Media { get; private set; }

        /// <summary>
        /// Cancel is checked first, then Error, then success, so the task is cancelled, faulted or
        /// completed with Media.
        /// </summary>
        public Task<MediaFile> ToTask()
        {
            var tcs = new TaskCompletionSource<MediaFile>();

            if (IsCanceled)
            {
                tcs.SetCanceled();
            }
            else if (Error != null)
            {
                tcs.SetException(Error);
            }
            else
            {
                tcs.SetResult(Media);
            }

            return tcs.Task;
        }
    }
}
