/*
 * Lists the camera trigger modes as fixed integers 0 to 2.
 */
namespace AI.Cameras.Entitys
{

    /// <summary>
    /// 相机触发模式
    /// </summary>
    public enum CameraTrgMode
    {
        /// <summary>
        /// Explicit numbers keep each mode's integer value stable if members are reordered.
        /// </summary>
        Off = 0,
        SoftWare = 1,
        IO = 2
    }
}
