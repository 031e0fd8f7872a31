/*
 * Ad display positions, each pinned to an explicit integer value rather than a running count.
 */
namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// 广告展示的位置
    /// </summary>
    public enum Place
    {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80,
    }
}
