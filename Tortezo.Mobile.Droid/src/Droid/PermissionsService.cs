using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.Content.PM;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Core.Content.PM;
using Debug = System.Diagnostics.Debug;

namespace Tortezo.Mobile.Droid
{
    /// <summary>
    /// Bridges Android runtime permission requests to awaitable tasks; results arrive through the
    /// activity's PermissionsRequested event.
    /// </summary>
    public class PermissionsService : IPermissionsService
    {
        public event EventHandler<bool> PermissionLocationChanged;

        private TortezoMainActivity _context;

        private TaskCompletionSource<bool> _tcs;

        public const int REQUEST_CODE = 1000;

        public PermissionsService(TortezoMainActivity context)
        {
            _context = context;
            // Subscribing here is what completes pending requests, so the activity must raise
            // PermissionsRequested from its permission callback.
            _context.PermissionsRequested += _context_PermissionsRequested;
        }

        public Task<bool> RequestRecordAudio()
        {
            return GrantPermissions(Manifest.Permission.RecordAudio);
        }

        /// <summary>
        /// The always flag has no effect here; fine and coarse location are requested together
        /// either way.
        /// </summary>
        public Task<bool> RequestLocation(bool always = false)
        {
            return GrantPermissions(Manifest.Permission.AccessFineLocation,
                Manifest.Permission.AccessCoarseLocation);
        }

        public Task<bool> RequestCamera()
        {
            return GrantPermissions(Manifest.Permission.Camera);
        }

        /// <summary>
        /// Resolves true at once when nothing is denied; otherwise the task completes only when a
        /// result with REQUEST_CODE comes back. Android asks one set at a time, so a request made
        /// while another is pending waits for its result.
        /// </summary>
        public Task<bool> GrantPermissions(params string[] permissions)
        {
            var pending = _tcs;
            if (pending != null)
            {
                return pending.Task.ContinueWith(t => GrantPermissions(permissions)).Unwrap();
            }

            var toRequest = new List<string>();
            foreach (var permission in permissions)
            {
                if (ContextCompat.CheckSelfPermission(_context, permission) == Android.Content.PM.Permission.Denied)
                {
                    toRequest.Add(permission);
                }
            }

            if (toRequest.Count == 0)
            {
                return Task.FromResult(true);
            }

            // Made before the request, as Android answers at once (with empty results) while
            // another request is on screen.
            var tcs = _tcs = new TaskCompletionSource<bool>();
            // The full list is passed, not just toRequest, so already granted permissions are
            // asked again in the same dialog.
            ActivityCompat.RequestPermissions(_context, permissions, REQUEST_CODE);
            return tcs.Task;

        }

        private void _context_PermissionsRequested(object sender, TortezoMainActivity.PermissionsRequestedEventArgs e)
        {
            if (e.RequestCode == REQUEST_CODE)
            {
                foreach (var p in  e.Permissions)
                {
                    Services.Logger.Debug(p);
                }

                foreach (var r in  e.GrantResults.Select(g => g.ToString()).ToList())
                {
                    Services.Logger.Debug(r);
                }
                // An empty result array, which Android delivers when the request is interrupted,
                // grants nothing.
                var allGranted = e.GrantResults.Length > 0 && e.GrantResults.All(g => g == Android.Content.PM.Permission.Granted);
                // Cleared before the result is set, so a request waiting for it makes its own; a
                // repeated callback for the same code finds no task.
                var tcs = _tcs;
                _tcs = null;
                tcs?.SetResult(allGranted);
            }
        }

        public bool RequestLocationHasAlreadyBeenRequested()
        {
            return false;
        }

        public void OpenSettings()
        {
        }

        public void RequestGallery()
        {

        }
    }
}
