namespace GarvaTo
{
    using System;
    using System.Threading.Tasks;
    using GarvaTo.Features;       
    using GarvaTo.Features.Utilities;

    /// <summary>
    /// Model representing a language for user display
    /// </summary>
    public class LanguageModel : NotifyPropertyChangedBase
    {
        private string _id;
        private string _label;
        private bool _selected;
        private Func<LanguageModel, Task> _selectionChanged;

        /// <summary>
        /// Gets or sets the unique identifier for this language
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { this.SetProperty(ref _id, value); }
        }

        /// <summary>
        /// Gets or sets the string representation of this language
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { this.SetProperty(ref _label, value); }
        }

        /// <summary>
        /// Gets or sets whether this language is selected
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                this.SetProperty(ref _selected, value);

                // Notify any functions listening
                if (_selectionChanged != null)
                {
                    // The callback runs on every assignment, even when the value is unchanged, and
                    // its returned task is not awaited here.
                    _selectionChanged(this);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the language model
        /// </summary>
        /// <param name="dispatcher">The dispatcher to use for property change purposes</param>
        /// <param name="selected">Whether this language is currently selected</param>
        /// <param name="onSelectionChanged">Optional function to notify when the selection has changed</param>
        public LanguageModel(IDispatcher dispatcher, bool selected = false, Func<LanguageModel, Task> onSelectionChanged = null)
            : base(dispatcher)
        {
            // The callback must be stored before Selected is set, so the listener is also told of
            // the initial value.
            _selectionChanged = onSelectionChanged;
            Selected = selected;
        }
    }
}
