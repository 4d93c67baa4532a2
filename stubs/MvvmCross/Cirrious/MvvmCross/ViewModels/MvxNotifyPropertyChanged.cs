// Stand-in for Cirrious.MvvmCross.ViewModels.MvxNotifyPropertyChanged (MvvmCross): raises PropertyChanged, on the UI
// thread unless told otherwise.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Cirrious.CrossCore.Core;

namespace Cirrious.MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, IMvxNotifyPropertyChanged
    {
        private bool _shouldAlwaysRaiseInpcOnUserInterfaceThread = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread()
        {
            return _shouldAlwaysRaiseInpcOnUserInterfaceThread;
        }

        public void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value)
        {
            _shouldAlwaysRaiseInpcOnUserInterfaceThread = value;
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            MemberExpression member = property.Body as MemberExpression
                ?? (property.Body as UnaryExpression)?.Operand as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("Expression must name a property", "property");
            }

            RaisePropertyChanged(member.Member.Name);
        }

        public void RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
        }

        public void RaiseAllPropertiesChanged()
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }

        public void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            Action raise = () =>
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, changedArgs);
                }
            };
            if (_shouldAlwaysRaiseInpcOnUserInterfaceThread)
            {
                InvokeOnMainThread(raise);
            }
            else
            {
                raise();
            }
        }
    }
}
