namespace Nokia.OPE.OpeUI.Models
{
    /// <summary>
    /// Represents the validation limitations for a particular payment method.
    /// </summary>
    public class InstrumentValidation : BaseModel
    {
        /// <summary>
        /// Backs the CSC property.
        /// </summary>
        private CardCode csc;

        /// <summary>
        /// Gets or sets the CSC code limitatiosn.
        /// </summary>
        /// <value>The data relevant to CSC code.</value>
        public CardCode Csc
        {
            get
            {
                return this.csc;
            }

            set
            {
                // Compared by reference, so assigning a different object with equal limits still
                // raises a notification.
                if (value != this.csc)
                {
                    this.csc = value;
                    this.RaisePropertyChanged("Csc");
                }
            }
        }
    }
}
