namespace Nokia.OPE.OpeUI.ViewModels
{
#region Using directives

using System;
using System.Windows;
using System.Windows.Navigation;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeUI.Localization;
using Nokia.OPE.OpeUI.Models;
using Nokia.Utilities.Phone;

#endregion

/// <summary>
/// View model for the card security code page. The digit count and location both come from
/// SelectedInstrument.Validation.Csc.
/// </summary>
public class CSCViewModel : BaseViewModel
{
    #region Fields (5) 

    /// <summary>
    /// Holds the private version of CSCErrorVisibility
    /// </summary>
    private Visibility cscErrorVisibility;

    /// <summary>
    /// Holds the private version of CSCHintVisibility
    /// </summary>
    private Visibility cscHintVisibility;

    /// <summary>
    /// Holds the private version of PrivacyUrl
    /// </summary>
    private string privacyUrl;

    /// <summary>
    /// Holds the private version of SelectedInstrument
    /// </summary>
    private CheckoutInstrument selectedInstrument;

    /// <summary>
    /// Holds the private version of TermsUrl
    /// </summary>
    private string termsUrl;

    #endregion Fields 

    #region Properties (13) 

    /// <summary>
    /// Gets or sets CSCErrorVisibility
    /// </summary>
    public Visibility CSCErrorVisibility
    {
        get
        {
            return this.cscErrorVisibility;
        }

        set
        {
            // Notifications are raised only when the value really changes, so bindings are not
            // refreshed for repeated identical sets.
            if (value != this.cscErrorVisibility)
            {
                this.cscErrorVisibility = value;
                this.RaisePropertyChanged("CSCErrorVisibility");
            }
        }
    }

    /// <summary>
    /// Gets or sets CSCHelpText
    /// </summary>
    public string CSCHelpText { get; set; }

    /// <summary>
    /// Gets or sets CSCHintText
    /// </summary>
    public string CSCHintText { get; set; }

    /// <summary>
    /// Gets or sets CSCHintVisibility
    /// </summary>
    public Visibility CSCHintVisibility
    {
        get
        {
            return this.cscHintVisibility;
        }

        set
        {
            if (value != this.cscHintVisibility)
            {
                this.cscHintVisibility = value;
                this.RaisePropertyChanged("CSCHintVisibility");
            }
        }
    }

    /// <summary>
    /// Gets or sets PageContent1
    /// </summary>
    public string PageContent1 { get; set; }

    /// <summary>
    /// Gets or sets PageContent2
    /// </summary>
    public string PageContent2 { get; set; }

    /// <summary>
    /// Gets or sets PageContent3
    /// </summary>
    public string PageContent3 { get; set; }

    /// <summary>
    /// Gets or sets privacyUrl
    /// </summary>
    public string PrivacyUrl
    {
        get
        {
            return this.privacyUrl;
        }

        set
        {
            if (value != this.privacyUrl)
            {
                this.privacyUrl = value;
                this.RaisePropertyChanged("PrivacyUrl");
            }
        }
    }

    /// <summary>
    /// Gets or sets SelectedInstrument
    /// </summary>
    public CheckoutInstrument SelectedInstrument
    {
        get
        {
            return this.selectedInstrument;
        }

        set
        {
            if (value != this.selectedInstrument)
            {
                this.selectedInstrument = value;
                this.RaisePropertyChanged("SelectedInstrument");
            }
        }
    }

    /// <summary>
    /// Gets or sets SupportUrl
    /// </summary>
    public string SupportUrl { get; set; }

    /// <summary>
    /// Gets or sets TermsUrl
    /// </summary>
    public string TermsUrl
    {
        get
        {
            return this.termsUrl;
        }

        set
        {
            if (value != this.termsUrl)
            {
                this.termsUrl = value;
                this.RaisePropertyChanged("TermsUrl");
            }
        }
    }

    /// <summary>
    /// Gets or sets UserName
    /// </summary>
    public string UserName { get; set; }

    /// <summary>
    /// Gets or sets NavigationService
    /// </summary>
    internal NavigationService NavigationService { get; set; }

    #endregion Properties 

    #region Methods (5) 

    // Internal Methods (4) 

    /// <summary>
    /// Continue purchase.
    /// </summary>
    internal void ContinuePurchase()
    {
        // A copy is handed to the checkout view model, so later edits made on this screen do not
        // reach the instrument the purchase uses. The ContinuePurchase flag is set before
        // navigating back, so the checkout page sees it when it is shown again.
        Kernel.CheckoutViewModel.SelectedInstrument = SelectedInstrument.GetCopy();
        Kernel.CheckoutViewModel.ContinuePurchase = true;

        // GoBack throws when the back stack is empty, so it is only called when CanGoBack is true.
        // Otherwise the page stays where it is, with the flag already set.
        if (NavigationService.CanGoBack == true)
        {
            NavigationService.GoBack();
        }
    }

    /// <summary>
    /// Called when pin text field loses focus.
    /// </summary>
    internal void CscLostFocus()
    {
        // The hint comes back only when the field is empty, and ValidateCsc then collapses the
        // error, so hint and error are never shown together for an empty field.
        this.CSCHintVisibility = !string.IsNullOrEmpty(this.SelectedInstrument.CSC) ? Visibility.Collapsed : Visibility.Visible;
        this.ValidateCsc(this.SelectedInstrument.CSC, true);
    }

    /// <summary>
    /// Inits this instance.
    /// </summary>
    internal void Init()
    {
        // If there are two occurrences of instrument nickname or masked Number within content, then Nickname and Masked number should be shown one above the other.
        string[] words = OpeLocalizationStrings.CSC_Required_Text.Split(new string[] { "{0} / {1}" }, StringSplitOptions.None);

        // When the localized text contains "{0} / {1}", the nickname and masked number get their
        // own line between the text before and after it. For example, "Enter code for {0} / {1}
        // below" gives "Enter code for ", "Nick / ****1234" and " below". Only the first two split
        // parts are used.
        if (words.Length > 1)
        {
            this.PageContent1 = words[0];
            this.PageContent2 = SelectedInstrument.Nickname + " / " + SelectedInstrument.MaskedNumber; // For two => {0} / {1}
            this.PageContent3 = words[1];
        }
        else
        {
            // With no such separator, the whole text is formatted in one piece, and PageContent2
            // and PageContent3 are left unset.
            this.PageContent1 = string.Format(OpeLocalizationStrings.CSC_Required_Text, SelectedInstrument.Nickname, SelectedInstrument.MaskedNumber);
        }

        // This reads SelectedInstrument.Validation.Csc, so SelectedInstrument must be set before
        // Init is called.
        this.DefineCscMessages();

        // The hint starts visible because the code field starts empty.
        this.CSCHintVisibility = Visibility.Visible; // Hint should be visible at initial
        this.CSCErrorVisibility = Visibility.Collapsed; // Error is not visible at initial

        this.UserName = Kernel.Username;
        this.SupportUrl = Kernel.SupportUrl;
        this.TermsUrl = Kernel.TermsUrl;
        this.PrivacyUrl = Kernel.PrivacyUrl;
    }

    /// <summary>
    /// Validations the text.
    /// </summary>
    /// <param name="csc">csc text.</param>
    /// <param name="lostFocus">if set to <c>true</c> [lost focus].</param>
    internal void ValidateCsc(string csc, bool lostFocus)
    {
        bool isValid = true;

        if (!string.IsNullOrEmpty(csc))
        {
            bool maxExceed = csc.Length > this.SelectedInstrument.Validation.Csc.Max;
            // While typing, only an over-long code is flagged; a too-short one is flagged only
            // once focus is lost, so the error does not appear after the first digit. An empty or
            // null code never shows the error, and the hint covers that case instead.
            if ((lostFocus && (csc.Length < this.SelectedInstrument.Validation.Csc.Min)) || maxExceed)
            {
                isValid = false;
            }
        }

        this.CSCErrorVisibility = isValid ? Visibility.Collapsed : Visibility.Visible;
    }

    // Private Methods (1) 

    /// <summary>
    /// Defines the CSC messages.
    /// </summary>
    private void DefineCscMessages()
    {
        short cscMin = this.SelectedInstrument.Validation.Csc.Min;
        short cscMax = this.SelectedInstrument.Validation.Csc.Max;
        CardCodeLocation cscLocation = this.SelectedInstrument.Validation.Csc.Location;

        // 3 and Back of Card
        if ((cscMin == 3) && (cscMax == 3) && cscLocation == CardCodeLocation.Back)
        {
            this.CSCHelpText = string.Format(OpeLocalizationStrings.APC_CSC_Help_xb, OpeLocalizationStrings.APC_CSC_Help_Three);
            this.CSCHintText = string.Format(OpeLocalizationStrings.APC_MultipleDigits, 3);
        }

        // 4 and Front of Card
        else if ((cscMin == 4) && (cscMax == 4) && cscLocation == CardCodeLocation.Front)
        {
            this.CSCHelpText = string.Format(OpeLocalizationStrings.APC_CSC_Help_xf, OpeLocalizationStrings.APC_CSC_Help_Four);
            this.CSCHintText = string.Format(OpeLocalizationStrings.APC_MultipleDigits, 4);
        }

        else
        {
            // Front of
            if (cscLocation == CardCodeLocation.Front)
            {
                // Range
                if (cscMin != cscMax)
                {
                    this.CSCHelpText = string.Format(OpeLocalizationStrings.APC_CSC_Help_xyf, cscMin, cscMax);
                    this.CSCHintText = string.Format(OpeLocalizationStrings.APC_MultipleDigits_xy, cscMin, cscMax);
                }

                // Specific
                else
                {
                    this.CSCHelpText = string.Format(OpeLocalizationStrings.APC_CSC_Help_xf, cscMin);
                    this.CSCHintText = string.Format(OpeLocalizationStrings.APC_MultipleDigits, cscMin);
                }
            }

            // Back of
            else
            {
                // Range
                if (cscMin != cscMax)
                {
                    this.CSCHelpText = string.Format(OpeLocalizationStrings.APC_CSC_Help_xyb, cscMin, cscMax);
                    this.CSCHintText = string.Format(OpeLocalizationStrings.APC_MultipleDigits_xy, cscMin, cscMax);
                }

                // Specific
                else
                {
                    this.CSCHelpText = string.Format(OpeLocalizationStrings.APC_CSC_Help_xb, cscMin);
                    this.CSCHintText = string.Format(OpeLocalizationStrings.APC_MultipleDigits, cscMin);
                }
            }
        }
    }

    #endregion Methods 
}
}
