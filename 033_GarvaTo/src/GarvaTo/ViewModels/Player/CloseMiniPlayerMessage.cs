/*
 * MvvmCross messenger message with no payload beyond its sender; subscribers react to its type
 * alone.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace GarvaTo.ViewModels.Player
{
    public class CloseMiniPlayerMessage : MvxMessage
    {
        public CloseMiniPlayerMessage(object sender) : base(sender)
        {
        }
    }
}
