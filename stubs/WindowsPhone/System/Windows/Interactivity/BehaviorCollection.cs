// Stand-in for Expression Blend's System.Windows.Interactivity.BehaviorCollection.
namespace System.Windows.Interactivity
{
    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
    }
}
