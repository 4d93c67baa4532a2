// Stand-in for Expression Blend's System.Windows.Interactivity.TriggerActionCollection.
namespace System.Windows.Interactivity
{
    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }
}
