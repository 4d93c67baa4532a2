using System;
using System.Reflection;

namespace Tests.Shared
{
    /// <summary>
    /// An object of an interface of the code under test whose calls are answered by a test (by the member's name and its
    /// arguments); linked into the test projects that use it.
    /// </summary>
    public class InterfaceFake<T> : DispatchProxy where T : class
    {
        private Func<string, object[], object> answer;

        public static T With(Func<string, object[], object> answer)
        {
            T fake = Create<T, InterfaceFake<T>>();
            ((InterfaceFake<T>)(object)fake).answer = answer;
            return fake;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            return answer(targetMethod.Name, args);
        }
    }
}
