/*
 * Holds one settable Link string; the class has no logic or validation.
 */
namespace GarvaTo.ViewModels.FTU
{
    public class TermsDetails
    {
        public string Link { get; set; }
    }
}
