// Stand-in for Expression Blend's System.Windows.Interactivity.TriggerCollection.
namespace System.Windows.Interactivity
{
    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }
}
