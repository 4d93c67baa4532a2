/*
 * Two read-write flags: bubble visibility and whether the timer was pressed.
 */
namespace GarvaTo.Features
{
    public interface IPlayerHintBubble
    {
        bool ShowBubble { get; set; }
        bool IsTimerPressed { get; set; }
    }
}
