/*
 * Contract for camera motion: pan, tilt and zoom each take a direction and an enabled flag, and
 * StopAll takes neither.
 */
using DraroRen.Devices.Camera;

namespace DraroRen.Devices
{
    public interface IPtzControls
    {
        void Pan(PanDirection direction, bool enabled);

        void Tilt(TiltDirection direction, bool enabled);

        void Zoom(ZoomDirection direction, bool enabled);

        void StopAll();
    }
}
