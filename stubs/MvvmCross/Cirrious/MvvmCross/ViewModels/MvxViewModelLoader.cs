// Stand-in for Cirrious.MvvmCross.ViewModels.MvxViewModelLoader (MvvmCross): builds the view model of a request
// through the container (constructor injection), then runs its life cycle: Init with the request's parameters,
// ReloadState with saved state (if any), then Start.
using System.Reflection;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Exceptions;

namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request == null || request.ViewModelType == null)
            {
                throw new MvxException("A view-model request needs a view-model type");
            }

            IMvxViewModel viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            viewModel.RequestedBy = request.RequestedBy;
            try
            {
                viewModel.CallBundleMethods("Init", new MvxBundle(request.ParameterValues));
                if (savedState != null)
                {
                    viewModel.CallBundleMethods("ReloadState", savedState);
                }

                viewModel.Start();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw new MvxException(e.InnerException, "Failed to start view model {0}", request.ViewModelType.Name);
            }

            return viewModel;
        }
    }
}
