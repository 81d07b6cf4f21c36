/*
 * The two vertical directions that IPtzControls.Tilt takes.
 */
namespace DraroRen.Devices.Camera
{
    public enum TiltDirection
    {
        Up,
        Down
    }
}
