// Stand-in for Silverlight's System.Windows.SetterBaseCollection.
namespace System.Windows
{
    public sealed class SetterBaseCollection : PresentationFrameworkCollection<SetterBase>
    {
        public bool IsSealed { get; internal set; }
    }
}
