/*
 * Explicit values 7 to 10 fix each action's number regardless of member order.
 */
namespace GarvaTo.Features.Thumbs
{
    public enum ThumbAction
    {
        Like = 7,
        Unlike = 8,
        Dislike = 9,
        Undislike = 10,
    }
}
