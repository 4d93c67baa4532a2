/*
 * Wraps an account offering and the current payment providers for display, turning subscription,
 * package and free-trial data into flags and localised strings. Most properties build on
 * ActiveSubscription, OverriddenSubscription and ActivePackage, which each pick the first matching
 * entry from the offering's lists. Apart from the settable IsDefaultOfferingActive, the wrapper
 * stores nothing derived and recomputes every value on each read. The static DurationIsoToString
 * turns an ISO-style duration into localised text and is also used by PackageWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Payments;

namespace GarvaTo.Features.Purchase
{
    public class OfferingWrapper : NotifyPropertyChangedBase
    {
        private Offering _offering;
	    private IPaymentProviders _paymentProviders;

        public OfferingWrapper(Offering offering, IPaymentProviders paymentProviders)
        {
            _offering = offering;
            _paymentProviders = paymentProviders;
        }

        /// <summary>
        /// Checks run in a fixed order and the first true case wins: the flagged active default
        /// offering, then a default offering, then any active subscription, otherwise None.
        /// Example: a default offering with IsDefaultOfferingActive set yields ActiveDefault, not
        /// Default.
        /// </summary>
        public OfferingType OfferingType
        {
            get
            {
                if (IsDefaultOfferingActive)
                    return Purchase.OfferingType.ActiveDefault;

                if (IsDefaultOffering)
                    return Purchase.OfferingType.Default;

                if (IsActiveSubscription)
                    return Purchase.OfferingType.ActiveSubscription;

                return Purchase.OfferingType.None;
            }
        }

        public Offering Details
        {
            get { return _offering; }
        }

        public bool IsDefaultOffering
        {
            // only subscribed status, or default (non-existant) offering
            get { return _offering.Features == null && _offering.Subscriptions == null && _offering.FreeTrial == null; }
        }
        
        public bool IsActiveSubscription
        {
            get { return ActiveSubscription != null; }
        }

        public bool IsOverriddenSubscription
        {
            get { return OverriddenSubscription != null; }
        }

        /// <summary>
        /// Set by callers; it takes precedence over every other case in OfferingType.
        /// </summary>
        public bool IsDefaultOfferingActive { get; set; }

        /// <summary>
        /// Null when there is no active subscription or no package carries its PackageId.
        /// </summary>
        public string ActiveSubscriptionDuration
        {
            get
            {
                var package = ActivePackage;
                return package == null ? null : package.DurationIso;
            }
        }

        /// <summary>
        /// Formats the expiry as a short date ('d') in the current UI culture; null without an
        /// active subscription or without validity data. OverriddenSubscriptionExpires does the
        /// same for the overridden subscription.
        /// </summary>
        public string ActiveSubscriptionExpires
        {
            get
            {
                var subscription = ActiveSubscription;
                return subscription != null && subscription.Validity != null ? subscription.Validity.Expires.ToString("d", System.Globalization.CultureInfo.CurrentUICulture) : null;
            }
        }

        public string OverriddenSubscriptionExpires
        {
            get
            {
                var subscription = OverriddenSubscription;
                return subscription != null && subscription.Validity != null ? subscription.Validity.Expires.ToString("d", System.Globalization.CultureInfo.CurrentUICulture) : null;
            }
        }

        /// <summary>
        /// Every condition must hold, including IsPurchaseAvailable, so a trial is never offered
        /// when there are no packages or no matched providers.
        /// </summary>
        public bool IsFreeTrialAvailable
        {
            get
            {
                return _offering != null && _offering.FreeTrial != null && _offering.FreeTrial.Available &&
                       _offering.FreeTrial.CanAcquire && IsPurchaseAvailable;
            }

        }

        /// <summary>
        /// True only with at least one package and at least one entry in Providers; a non-empty
        /// Supportedpaymentproviders list alone does not count.
        /// </summary>
        public bool IsPurchaseAvailable
        {
            // No packages is possible if territory not saved on Nokia Account profile and config returns zero packages because of no territory
            get { return Details.Packages.Count > 0 && _paymentProviders != null && _paymentProviders.Providers != null && _paymentProviders.Providers.Count > 0; }
        }

        public bool DisplaySupportedOperators // message shown when non of the payment providers match the users device mcc/mnc
        {
            // Example: Providers empty and two supported names gives true; one matched provider
            // gives false whatever the supported list holds.
            get
            {
                return (_paymentProviders.Providers == null || _paymentProviders.Providers.Count == 0) &&
                       _paymentProviders.Supportedpaymentproviders != null && _paymentProviders.Supportedpaymentproviders.Count > 0;
            }
        }

        /// <summary>
        /// Both Active and Cancelled entries count, so a free-trial entry with status Cancelled
        /// still reports true.
        /// </summary>
        public bool ActiveSubscriptionIsFreeTrial
        {
            get
            {
                if (_offering != null && _offering.Subscriptions != null)
                {
                    return
                        _offering.Subscriptions.FirstOrDefault(
                            x => (x.Status == SubscriptionStatus.Active || x.Status == SubscriptionStatus.Cancelled) && x.FreeTrial) != null;
                }
                return false;
            }
        }

        /// <summary>
        /// Only non-trial entries count, so a cancelled free trial gives false here while
        /// ActiveSubscriptionIsFreeTrial gives true.
        /// </summary>
        public bool IsActiveSubscriptionCancelled
        {
            get
            {
                if (_offering != null && _offering.Subscriptions != null)
                {
                    return _offering.Subscriptions.FirstOrDefault(x => (x.Status == SubscriptionStatus.Cancelled && !x.FreeTrial)) != null;
                }
                return false;
            }
        }
        
        
        /// <summary>
        /// The active subscription wins over the overridden one; with neither, the result is an
        /// empty string. A free trial shows the trial label with the offering's free-trial
        /// duration, a paid subscription shows its package's price, duration and payments
        /// processor. A Cancelled status, or package text that could not be built, gives the
        /// cancelled label instead.
        /// </summary>
        public string SubscriptionInfo
        {
            get
            {
                var package = ActivePackage;
                var activeSub = ActiveSubscription;
                var overriddenSub = OverriddenSubscription;
                var packageString = string.Empty;
                var subStatus = string.Empty;

                if (activeSub != null)
                {
                    if (activeSub.FreeTrial)
                    {
                        packageString =
                            string.Format(Strings.Translation.C_SubAcquireFreeTrialLabel,
                                          DurationIsoToString(_offering.FreeTrial.DurationIso));
                    }
                    else 
                    {
                        if (package != null)
                        {
                            packageString = string.Format(Strings.Translation.C_SubDialogSubDescription,
                                                          package.PriceFormattedValue,
                                                          DurationIsoToString(package.DurationIso),
                                                          activeSub.PaymentsProcessor);
                        }
                    }

                    subStatus = activeSub.Status == SubscriptionStatus.Cancelled || string.IsNullOrEmpty(packageString) 
                                    ? Strings.Translation.C_SubDialogSubCancelledLabel : packageString;
                }
                else if (overriddenSub != null)
                {
                    // ActivePackage only covers the active subscription, so the overridden
                    // subscription's package is looked up here by its own PackageId.
                    var overriddenPackage = _offering.Packages.Where(x => x.Id == overriddenSub.PackageId).FirstOrDefault();
                    if (overriddenPackage != null)
                    {
                        packageString = string.Format(Strings.Translation.C_SubDialogSubDescription, overriddenPackage.PriceFormattedValue,
                                                      DurationIsoToString(overriddenPackage.DurationIso), overriddenSub.PaymentsProcessor);
                    }

                    subStatus = overriddenSub.Status == SubscriptionStatus.Cancelled || string.IsNullOrEmpty(packageString) 
                                    ? Strings.Translation.C_SubDialogSubCancelledLabel : packageString;
                }

                return subStatus;
            }
        }

        /// <summary>
        /// Example with A, B, C: at i=0, 0+2&lt;3 so a comma follows A; at i=1, 1+2&lt;3 fails but
        /// 1+1&lt;3 holds so the 'and' delimiter follows B; C gets nothing. One name returns just
        /// that name, an empty list returns an empty string.
        /// </summary>
        private static string AppendOperatorString(List<string> providers)
        {
            var sb = new StringBuilder();

            for (int i = 0; i < providers.Count; i++)
            {
                sb.Append(providers[i]);
                if (i + 2 < providers.Count)
                {
                    sb.Append(Strings.Translation.C_DelimiterComma);
                }

                else if (i + 1 < providers.Count)
                {
                    sb.Append(Strings.Translation.C_DelimiterAnd);
                }
            }

            return sb.ToString();
        }

	    /// <summary>
	    /// Empty when there is no supported list at all. Otherwise names of matched providers are
	    /// preferred, supported names are used only when nothing matched, and the joined list is
	    /// inserted into the premium-unavailable note.
	    /// </summary>
	    public string OperatorString
	    {
            get
            {
                if (_paymentProviders.Supportedpaymentproviders == null)
			        return string.Empty;
                var providerString = Strings.Translation.C_IN_PremiumUnavailableNote;
                List<String> providers;
                if (_paymentProviders.Providers != null && _paymentProviders.Providers.Count > 0)
                {
                    providers = _paymentProviders.Providers.Select(x => x.Name).ToList();
                }
                else
                {
                    providers = _paymentProviders.Supportedpaymentproviders.ToList();
                }

                return string.Format(providerString, AppendOperatorString(providers));
            }
        }

        /// <summary>
        /// More than one package gives a generic label (the upsell label when
        /// DisplaySupportedOperators is true); exactly one package gives its price and duration; no
        /// offering or no packages gives an empty string.
        /// </summary>
        public string BuyButtonString
        {
            get
            {
                if (_offering != null && _offering.Packages != null && _offering.Packages.Count > 1)
                {
                    return DisplaySupportedOperators ? Strings.Translation.C_IN_PremiumUpsellGetUnlimited : Strings.Translation.C_SubDialogBuyButton;
                }
                    
                Package package = null;
                if (_offering != null && _offering.Packages != null)
                {
                    package = _offering.Packages.FirstOrDefault();
                }

                return package != null ? string.Format(Strings.Translation.C_SubDialogSubCostDuration, package.PriceFormattedValue, DurationIsoToString(package.DurationIso)) : string.Empty;
            }
        }

        /// <summary>
        /// Empty unless IsFreeTrialAvailable; otherwise formats the free label with the duration of
        /// the first package in the list.
        /// </summary>
        public string FreeTrialButtonString
        {
            get
            {
                Package package = null;
                if (IsFreeTrialAvailable && _offering != null && _offering.Packages != null)
                {
                    package = _offering.Packages.FirstOrDefault();
                }

                return package != null ? string.Format(Strings.Translation.C_SubDialogSubFreeLabel, DurationIsoToString(package.DurationIso)) : string.Empty;
            }
        }

        /// <summary>
        /// The active subscription is preferred over the overridden one; Cancelled or free-trial
        /// subscriptions get the expires label, others the renews label, and null is returned when
        /// neither exists.
        /// </summary>
        public string ExpiringOrRenewingString
        {
            get
            {
                var subscription = ActiveSubscription ?? OverriddenSubscription;

                return subscription != null ? (subscription.Status == SubscriptionStatus.Cancelled || subscription.FreeTrial) ? Strings.Translation.C_SubDialogExpiresLabel : Strings.Translation.C_SubDialogRenewsLabel : null;
            }
        }

        /// <summary>
        /// Null when the offering or its subscription list is null or no entry satisfies
        /// IsActiveSubscriptionState.
        /// </summary>
        public Subscription ActiveSubscription
        {
            get { return _offering != null && _offering.Subscriptions != null ? _offering.Subscriptions.FirstOrDefault(x => x.Status.IsActiveSubscriptionState()) : null; }
        }

        public Subscription OverriddenSubscription
        {
            get
            {
                return _offering != null && _offering.Subscriptions != null ? _offering.Subscriptions.FirstOrDefault(x => x.Status.IsOverriddenSubscriptionState()) : null;
            }
        }

        public Package ActivePackage
        {
            get
            {
                var subscription = ActiveSubscription;
                return subscription != null ? _offering.Packages.FirstOrDefault(x => x.Id == subscription.PackageId) : null;
            }
        }

        /// <summary>
        /// Takes the first run of digits as the amount and the first d, w, m or y in either case as
        /// the unit. Example: 'P1M' gives 1 and m, so the singular month text; 'P3M' gives the
        /// plural. alwaysSingular forces the singular texts for any amount. Null, empty, no digits,
        /// no unit letter or an amount too large for int all yield an empty string.
        /// </summary>
        public static string DurationIsoToString(string iso, bool alwaysSingular = false)
        {
            if (iso != null)
            {
                if (!string.IsNullOrEmpty(iso))
                {
                    var matchAmount = Regex.Match(iso, "\\d+");
                    var matchPeriod = Regex.Match(iso, "[dDwWmMyY]");

                    int amount;
                    if (matchAmount.Success && matchPeriod.Success && int.TryParse(matchAmount.Value, out amount))
                    {
                        // Lower-casing maps both cases onto the four switch labels, so every
                        // matched letter reaches a case.
                        var period = matchPeriod.Value.ToLowerInvariant().ToCharArray()[0];
                        if (alwaysSingular || amount == 1)
                        {
                            switch (period)
                            {
                                case 'd': return string.Format(Strings.Translation.C_SubDialogDaySingular, amount);
                                case 'w': return string.Format(Strings.Translation.C_SubDialogWeekSingular, amount);
                                case 'm': return string.Format(Strings.Translation.C_SubDialogMonthSingular, amount);
                                case 'y': return string.Format(Strings.Translation.C_SubDialogYearSingular, amount);
                            }
                        }
                        else
                        {
                            switch (period)
                            {
                                case 'd': return string.Format(Strings.Translation.C_SubDialogDayPlural, amount);
                                case 'w': return string.Format(Strings.Translation.C_SubDialogWeekPlural, amount);
                                case 'm': return string.Format(Strings.Translation.C_SubDialogMonthPlural, amount);
                                case 'y': return string.Format(Strings.Translation.C_SubDialogYearPlural, amount);
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }


    }
}
