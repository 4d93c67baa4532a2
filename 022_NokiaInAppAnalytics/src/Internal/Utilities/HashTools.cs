namespace Nokia.InAppAnalytics.Internal.Utilities
{
    ///<summary>A set of F# inspired utilities for creating composite hash codes in a FP way.</summary>
    internal static class HashTools
    {
        public static int Hash(object o1, object o2)
        {
            int hc1 = GetHashCode(o1);
            int hc2 = GetHashCode(o2);

            unchecked
            {
                // (hc1 << 5) + hc1 is hc1 * 33, and unchecked lets it wrap on overflow. Example:
                // hc1 = 1, hc2 = 2 gives 33 ^ 2 = 35, so swapping the arguments usually changes
                // the result.
                return ((hc1 << 5) + hc1) ^ hc2;
            }
        }

        public static int Hash(object o1, object o2, object o3)
        {
            int rc = Hash(o1, o2);
            unchecked
            {
                rc = ((rc << 5) + rc) ^ GetHashCode(o3);
            }
            return rc;
        }

        /// <summary>Handles null values.</summary>
        /// <param name="entity">The object to hash.</param>
        /// <returns>Returns hash code regardless of the input object entity.</returns>
        public static int GetHashCode(object entity)
        {
            // Null arguments hash to this fixed constant, so a null position still adds a steady
            // value.
            int hc = 1642088727;

            if (entity != null)
            {
                hc = entity.GetHashCode();
            }

            return hc;
        }
    }
}
