/*
 * Permission requests: location (optionally always), camera and audio return bool tasks, while the
 * gallery request returns nothing; PermissionLocationChanged reports location changes.
 */
using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public interface IPermissionsService
    {
        event EventHandler<bool> PermissionLocationChanged;


        Task<bool> RequestLocation(bool always = false);
        Task<bool> RequestCamera();
        Task<bool> RequestRecordAudio();
        void RequestGallery();

        bool RequestLocationHasAlreadyBeenRequested();

        void OpenSettings();
    }
}
