/*
 * Two-value direction enum: Forward is 0 and Back is 1.
 */
namespace Nokia.Media.AudioAgent.Core
{
    public enum Direction
    {
        Forward = 0,
        Back = 1
    }
}
