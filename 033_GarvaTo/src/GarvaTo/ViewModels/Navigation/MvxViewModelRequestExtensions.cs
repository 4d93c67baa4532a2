/*
 * Records a view model type's full name in a navigation request's presentation values under a
 * fixed key, and reads it back as a Type.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;

namespace GarvaTo.ViewModels.Navigation
{
	public static class MvxViewModelRequestExtensions
	{
		private const string OriginalRequestedViewModelTypeKey = "originalRequestedViewModelType";

		public static void SetOriginalRequestedViewModelType(this MvxViewModelRequest request, Type viewModelType)
		{
			if (request.PresentationValues == null)
			{
				request.PresentationValues = new Dictionary<string, string>();
			}
			// Add throws if the key is already present, so this can be set only once per request.
			request.PresentationValues.Add(OriginalRequestedViewModelTypeKey, viewModelType.FullName);
		}

		public static Type GetOriginalRequestedViewModelType(this MvxViewModelRequest request)
		{
			if (request.PresentationValues != null && request.PresentationValues.ContainsKey(OriginalRequestedViewModelTypeKey))
			{
				// Type.GetType given only a full name returns null when the type cannot be found.
				return Type.GetType(request.PresentationValues[OriginalRequestedViewModelTypeKey]);
			}

			return null;
		}
	}
}
