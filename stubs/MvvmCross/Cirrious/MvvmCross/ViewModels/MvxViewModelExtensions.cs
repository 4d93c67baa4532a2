// Stand-in for Cirrious.MvvmCross.ViewModels.MvxViewModelExtensions (MvvmCross): calls a view model's public methods
// of a given name (Init, ReloadState) with arguments read from a bundle: the bundle itself, one object built from it,
// or one argument per parameter name.
using System.Linq;
using System.Reflection;
using Cirrious.MvvmCross.Platform;

namespace Cirrious.MvvmCross.ViewModels
{
    public static class MvxViewModelExtensions
    {
        public static void CallBundleMethods(this IMvxViewModel viewModel, string methodName, IMvxBundle bundle)
        {
            MethodInfo[] methods = viewModel.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy)
                .Where(m => m.Name == methodName && !m.IsAbstract)
                .ToArray();
            foreach (MethodInfo method in methods)
            {
                viewModel.CallBundleMethod(method, bundle);
            }
        }

        public static void CallBundleMethod(this IMvxViewModel viewModel, MethodInfo methodInfo, IMvxBundle bundle)
        {
            ParameterInfo[] parameters = methodInfo.GetParameters();
            if (parameters.Length == 1 && parameters[0].ParameterType == typeof(IMvxBundle))
            {
                methodInfo.Invoke(viewModel, new object[] { bundle ?? new MvxBundle() });
                return;
            }

            if (parameters.Length == 1 && !MvxSimplePropertyDictionaryExtensionMethods.CanParse(parameters[0].ParameterType))
            {
                object argument = (bundle ?? new MvxBundle()).Read(parameters[0].ParameterType);
                methodInfo.Invoke(viewModel, new[] { argument });
                return;
            }

            object[] arguments = (bundle ?? new MvxBundle()).CreateArgumentList(parameters, viewModel.GetType().Name).ToArray();
            methodInfo.Invoke(viewModel, arguments);
        }
    }
}
