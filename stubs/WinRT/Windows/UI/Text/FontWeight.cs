// Stand-in for Windows.UI.Text.FontWeight (Windows Runtime).
using System;
namespace Windows.UI.Text
{
    public struct FontWeight
    {
        internal FontWeight(int weight)
        {
            Weight = (ushort)weight;
        }

        public ushort Weight { get; }

        public override string ToString() => Weight.ToString();
    }
}
