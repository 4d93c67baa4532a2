/*
 * Builds user-facing text for the card entry UI from payment method data: a list of accepted
 * cards, CSC help and hint text from the required digit counts, a default nickname that avoids
 * clashing with stored instruments of the same type, and a city/state line. Every string comes
 * from a localized template in OpeLocalizationStrings. It also decides which card names need a
 * start date. A null receiver gives an empty string or false.
 */
using System.Text;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using PaymentMethod = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.PaymentMethod;
using Nokia.OPE.OpeUI.Localization;

namespace Nokia.OPE.OpeUI.General
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.OPE.OpeLib.General;

    public static class Extensions
    {
        /// <summary>
        /// Joins every DisplayName with the localized separator between names but not after the
        /// last one, then wraps the list in the accepted-cards template. For example, methods A, B,
        /// C give "A", separator, "B", separator, "C". A null collection gives an empty string.
        /// </summary>
        public static string GetAcceptedCardsMessage(this PaymentMethods paymentMethods)
        {
            var result = string.Empty;

            if (paymentMethods != null)
            {
                var i = 0;
                var accepted = new StringBuilder();
                foreach (var c in paymentMethods.PaymentMethodList)
                {
                    accepted.Append(c.DisplayName);
                    // The counter spots the last item, so no trailing separator is added.
                    if (i < paymentMethods.PaymentMethodList.Count - 1)
                    {
                        accepted.Append(OpeLocalizationStrings.APC_Separator);
                    }

                    i += 1;
                }

                result = string.Format(OpeLocalizationStrings.APC_Error_Inline_AcceptedCards, accepted);
            }

            return result;
        }

        /// <summary>
        /// Picks one of six templates by code location and digit range. Loc equal to Both uses the
        /// xf/xyf templates, and any other location uses xb/xyb. An exact length of 4 (Both) or 3
        /// (otherwise) passes a localized word instead of the number. For example, min 3 and max 4
        /// with Both fill APC_CSC_Help_xyf with 3 and 4.
        /// </summary>
        public static string GetCscHelpMessage(this PaymentMethod paymentMethod)
        {
            if (paymentMethod == null)
            {
                return string.Empty;
            }

            var min = paymentMethod.Required.Csc.Min;
            var max = paymentMethod.Required.Csc.Max;

            if (paymentMethod.Required.Csc.Loc == CardCodeLocation.Both)
            {
                if (min == 4 && max == 4)
                {
                    return string.Format(OpeLocalizationStrings.APC_CSC_Help_xf, OpeLocalizationStrings.APC_CSC_Help_Four);
                }

                if (min == max)
                {
                    return string.Format(OpeLocalizationStrings.APC_CSC_Help_xf, min);
                }

                return string.Format(OpeLocalizationStrings.APC_CSC_Help_xyf, min, max);
            }

            if (min == 3 && max == 3)
            {
                return string.Format(OpeLocalizationStrings.APC_CSC_Help_xb, OpeLocalizationStrings.APC_CSC_Help_Three);
            }

            if (min == max)
            {
                return string.Format(OpeLocalizationStrings.APC_CSC_Help_xb, min);
            }

            return string.Format(OpeLocalizationStrings.APC_CSC_Help_xyb, min, max);
        }

        /// <summary>
        /// Same digit logic without regard to location: a fixed length fills the single-count
        /// template and a range fills the two-value template.
        /// </summary>
        public static string GetCscHintMessage(this PaymentMethod paymentMethod)
        {
            if (paymentMethod == null)
            {
                return string.Empty;
            }

            var min = paymentMethod.Required.Csc.Min;
            var max = paymentMethod.Required.Csc.Max;
            if (min == max)
            {
                return string.Format(OpeLocalizationStrings.APC_MultipleDigits, min);
            }

            return string.Format(OpeLocalizationStrings.APC_MultipleDigits_xy, min, max);
        }

        /// <summary>
        /// Appends a number to the display name when stored instruments of the same type exist. The
        /// number starts at 2 and goes one past the largest trailing integer in those nicknames.
        /// With "Visa" and "Visa 3" stored, "Visa" adds nothing and "Visa 3" raises it to 4, giving
        /// "Visa 4".
        /// </summary>
        public static string GetNickname(this PaymentMethod paymentMethod, IList<StoredInstrument> instruments)
        {
            if (paymentMethod == null)
            {
                return string.Empty;
            }

            var paymentMethodName = paymentMethod.DisplayName;

            // handle reuse of same card type
            if (instruments != null && instruments.Any())
            {
                // Type is cast to the nullable enum so it can be compared with each instrument's
                // nullable Type.
                var similarTypes = instruments.Where(inst => inst.Type == (PaymentMethodType?)paymentMethod.Type).Select(inst => inst.NickName).ToList();
                if (similarTypes.Any())
                {
                    var nextId = 2;
                    foreach (var sim in similarTypes)
                    {
                        var nicknameWords = sim.Split(' ');
                        var index = 0;
                        // Only the last space-separated word is parsed, and only values at or
                        // above the current candidate raise it.
                        if (int.TryParse(nicknameWords[nicknameWords.Length - 1], out index) && index >= nextId)
                        {
                            nextId = index + 1;
                        }
                    }

                    paymentMethodName += " " + nextId;
                }
            }

            return string.Format(OpeLocalizationStrings.APC_Nickname_Template, paymentMethodName);
        }

        /// <summary>
        /// Only Cup and Maestro need a start date; no value means none is needed.
        /// </summary>
        public static bool RequiresStartDate(this CardPaymentMethodName? paymentMethod)
        {
            if (paymentMethod.HasValue)
            {
                return paymentMethod == CardPaymentMethodName.Cup 
                    || paymentMethod == CardPaymentMethodName.Maestro;
            }

            return false;
        }

        /// <summary>
        /// Writes City, the separator, then State; the separator is written even if either part is
        /// empty, and a null value gives an empty string.
        /// </summary>
        public static string ToFormattedString(this AddressCityState cityState)
        {
            var stringBuilder = new StringBuilder();

            if (cityState != null)
            {
                stringBuilder.Append(cityState.City);
                stringBuilder.Append(OpeLocalizationStrings.APC_Separator);
                stringBuilder.Append(cityState.State);
            }

            return stringBuilder.ToString();
        }
    }
}
