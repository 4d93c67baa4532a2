/*
 * Maps a Confirmation element with primaryConfirmation and secondaryConfirmation attributes, both
 * backed by the same PaymentConfirmationType enum through hidden string properties.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;


namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Confirmation", Namespace="http://payment.ovi.com/nps")]
	public class NpsConfirmation
	{
		[XmlIgnore]
		public PaymentConfirmationType? PrimaryConfirmation { get; set; }
		
		/// <summary>
		/// Null when unset, so the attribute is omitted; a present attribute is parsed with
		/// EnumValueOf, and a null string leaves the value untouched.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[XmlAttribute("primaryConfirmation")]
		[Browsable(false)]
		public string PrimaryConfirmationString
		{
			get
			{
				if (!PrimaryConfirmation.HasValue)
					return null;
	
				return PrimaryConfirmation.StringValueOf();
			}
			set
			{
				if (value != null)
					PrimaryConfirmation = value.EnumValueOf<PaymentConfirmationType>();
			}
		}
		
		/// <summary>
		/// Separate from PrimaryConfirmation; either may be set alone.
		/// </summary>
		[XmlIgnore]
		public PaymentConfirmationType? SecondaryConfirmation { get; set; }

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[XmlAttribute("secondaryConfirmation")]
		[Browsable(false)]
		public string SecondaryConfirmationString
		{
			get
			{
				if (!SecondaryConfirmation.HasValue)
					return null;

				return SecondaryConfirmation.StringValueOf();
			}
			set
			{
				if (value != null)
					SecondaryConfirmation = value.EnumValueOf<PaymentConfirmationType>();
			}
		}
	}
}
