namespace Nokia.Analytics.Internal.Utilities
{
    internal static class HashTools
    {
        public static int Hash(object o1, object o2)
        {
            // Nulls hash to a fixed constant, so arguments may be null.
            int hash1 = GetHashCode(o1);
            int hash2 = GetHashCode(o2);            

            // http://stackoverflow.com/questions/263400/what-is-the-best-algorithm-for-an-overridden-system-object-gethashcode?rq=1
            return ((hash1 << 5) + hash1) ^ hash2;
        }

        public static int Hash(object o1, object o2, object o3)
        {
            // This is a compound call that can incorporate other Hash calls to add a compound hash with a given degree of entropy
            // http://stackoverflow.com/questions/263400/what-is-the-best-algorithm-for-an-overridden-system-object-gethashcode?rq=1
            int hash = Hash(o1, o2);            

            return ((hash << 5) + hash) ^ GetHashCode(o3);
        }

        public static int GetHashCode(object entity)
        {
            // this just cropped up more than once - so was merged into its oen routine
            int hash = 1642088727;
            if (entity != null)
            {
                hash = entity.GetHashCode();
            }
            return hash;
        }
    }
}
