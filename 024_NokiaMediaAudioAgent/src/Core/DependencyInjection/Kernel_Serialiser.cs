/*
 * Lazily creates one Serialiser, which the tile factory, image cache pipelines, data context
 * factories and models built in these classes all receive through ISerialiser.
 */
using System.Threading;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_Serialiser
    {

        #region backing fields
        private static ISerialiser _Serialiser;
        #endregion // backing fields


        public static ISerialiser Get(int depth = 0)
        {
            if (_Serialiser != null)
            {
                return _Serialiser;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (ISerialiser))
            {
                // Re-checked under the lock so that threads making their first calls at the same
                // time end with one serialiser, instead of each one overwriting the field.
                if (_Serialiser != null)
                {
                    return _Serialiser;
                }

                _Serialiser = new Serialiser();
            } 


            return _Serialiser;
        }

        public static void Clear()
        {
            _Serialiser = null;
        }

        public static void Rebind(ISerialiser value)
        {
            _Serialiser = value;
        }
    }
}
