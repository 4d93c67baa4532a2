// Stand-in for Coding4Fun.Toolkit.Controls.PopUpEventArgs<T, TPopUpResult> (Coding4Fun phone toolkit).
namespace Coding4Fun.Toolkit.Controls
{
    using System;

    public class PopUpEventArgs<T, TPopUpResult> : EventArgs
    {
        public T Result { get; set; }

        public TPopUpResult PopUpResult { get; set; }

        public Exception Error { get; set; }
    }
}
