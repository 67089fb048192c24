/*
 * Names three directions of travel: forward, right and left.
 */
namespace Road3App.Model.CrossroadNs
{
    public enum DirectionTypes
    {
        Forward,
        Right,
        Left
    }
}
