/*
 * The two horizontal directions that IPtzControls.Pan takes.
 */
namespace DraroRen.Devices.Camera
{
    public enum PanDirection
    {
        Left,
        Right
    }
}
