namespace Nokia.OPE.OpeUI.Models
{
    using Nokia.OPE.OpeLib.General;

    /// <summary>
    /// Represents the CSC code and its limitations.
    /// </summary>
    public class CardCode : BaseModel
    {
        /// <summary>
        /// Backs the Location Property
        /// </summary>        
        private CardCodeLocation location;

        /// <summary>
        /// Backs the max property
        /// </summary>
        private short max;

        /// <summary>
        /// Backs the Min Field
        /// </summary>
        private short min;

        /// <summary>
        /// Gets or sets the CSC location.
        /// </summary>
        /// <value>The location for the CSC.</value>
        public CardCodeLocation Location
        {
            get
            {
                return this.location;
            }

            set
            {
                // The equality guard prevents redundant PropertyChanged events for repeated
                // assignments.
                if (value != this.location)
                {
                    this.location = value;
                    this.RaisePropertyChanged("Location");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the maximum length of the CSC for a particular payment option.
        /// </summary>
        /// <value>The maximum length.</value>
        public short Max
        {
            get
            {
                return this.max;
            }

            set
            {
                // Max and Min are lengths of the security code in characters, not numeric values.
                if (value != this.max)
                {
                    this.max = value;
                    this.RaisePropertyChanged("Max");
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum length of the CSC for a particular payment option.
        /// </summary>
        /// <value>The minimum length.</value>
        public short Min
        {
            get
            {
                return this.min;
            }

            set
            {
                if (value != this.min)
                {
                    this.min = value;
                    this.RaisePropertyChanged("Min");
                }
            }
        }
    }
}
