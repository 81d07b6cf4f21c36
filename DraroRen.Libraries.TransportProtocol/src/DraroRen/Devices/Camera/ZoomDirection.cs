/*
 * The two zoom directions that IPtzControls.Zoom takes.
 */
namespace DraroRen.Devices.Camera
{
    public enum ZoomDirection
    {
        In,
        Out
    }
}
