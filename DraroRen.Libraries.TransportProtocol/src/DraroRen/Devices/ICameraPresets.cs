/*
 * Contract to recall, save and clear a camera preset by its number.
 */
namespace DraroRen.Devices
{
    public interface ICameraPresets
    {
        void RecallPreset(int presetNumber);

        void SavePreset(int presetNumber);

        void ClearPreset(int presetNumber);
    }
}
