// Stand-in support: a control that takes typed text some other way than a Text property (pickers); `type` calls it.
namespace StandIn.WindowsPhone
{
    public interface ITypeable
    {
        void TypeText(string text);

        /// <summary>What `show` prints for it.</summary>
        string TextForHost { get; }
    }
}
