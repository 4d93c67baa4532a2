// Stand-in for Silverlight's System.Windows.FontWeight.
namespace System.Windows
{
    public struct FontWeight
    {
        internal FontWeight(int weight)
        {
            Weight = weight;
        }

        internal int Weight { get; }

        public override string ToString() => Weight.ToString();
    }
}
