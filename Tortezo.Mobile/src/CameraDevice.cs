/*
 * Chooses the rear or front camera; Rear is 0, the default value.
 */
namespace Tortezo.Mobile
{
    public enum CameraDevice
    {
        Rear,
        Front
    }
}
