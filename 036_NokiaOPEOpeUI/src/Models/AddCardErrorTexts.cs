/*
 * Holds four error message strings for a card entry form and, through the inherited
 * RaisePropertyChanged, tells listeners when any of them changes, so a bound view can show or
 * clear each message.
 */
namespace Nokia.OPE.OpeUI.Models {
    public class AddCardErrorTexts: BaseModel {

        private string cardNumber;
        private string expiry;
        private string inline;
        private string startDate;
        
        public string CardNumber {
            get {
                return this.cardNumber;
            }
            set {
                // String != compares content, so reassigning equal text, or null over null, raises
                // no notification.
                if (value != this.cardNumber) {
                    this.cardNumber = value;
                    // The name passed is a literal and must stay equal to the property name for
                    // listeners to match it.
                    this.RaisePropertyChanged("CardNumber");
                }
            }
        }
        
        public string Expiry {
            get {
                return this.expiry;
            }
            set {
                if (value != this.expiry) {
                    this.expiry = value;
                    this.RaisePropertyChanged("Expiry");
                }
            }
        }
        
        public string Inline {
            get {
                return this.inline;
            }
            set {
                if (value != this.inline) {
                    this.inline = value;
                    this.RaisePropertyChanged("Inline");
                }
            }
        }
        
        public string StartDate {
            get {
                return this.startDate;
            }
            set {
                // As in the other setters, notification fires only on a real change.
                if (value != this.startDate) {
                    this.startDate = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
    }
}
