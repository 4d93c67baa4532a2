namespace Nokia.Music
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Features;
    using Nokia.Music.Features.Utilities;

    /// <summary>
    /// A content language of the user's territory and whether the user has selected it.
    /// </summary>
    public class LanguageModel : NotifyPropertyChangedBase
    {
        private readonly Func<LanguageModel, Task> _selectionChanged;

        private string _id;

        private string _label;

        private bool _selected;

        /// <param name="onSelectionChanged">Told of every assignment of <see cref="Selected"/>, the initial one included.</param>
        public LanguageModel(IDispatcher dispatcher, bool selected = false, Func<LanguageModel, Task> onSelectionChanged = null)
            : base(dispatcher)
        {
            this._selectionChanged = onSelectionChanged;
            this.Selected = selected;
        }

        public string Id
        {
            get { return this._id; }
            set { this.SetProperty(ref this._id, value); }
        }

        public string Label
        {
            get { return this._label; }
            set { this.SetProperty(ref this._label, value); }
        }

        public bool Selected
        {
            get
            {
                return this._selected;
            }

            set
            {
                this.SetProperty(ref this._selected, value);
                if (this._selectionChanged != null)
                {
                    this._selectionChanged(this);
                }
            }
        }
    }
}
