/*
 * Maps a Delivery element with two enum-backed attributes, result and status, each exposed in XML
 * through a hidden string property that converts with StringValueOf and EnumValueOf.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Delivery", Namespace="http://payment.ovi.com/nps")]
	public class NpsDelivery
	{
		[XmlIgnore]
		public GeneralValueResult? Result { get; set; }
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[XmlAttribute("result")]
		[Browsable(false)]
		public string ResultString
		{
			get
			{
				if (!Result.HasValue)
					return null;
				
				return Result.StringValueOf();
			}
			set
			{
				if (value != null)
					Result = value.EnumValueOf<GeneralValueResult>();
			}
		}


		[XmlIgnore]
		public DeliveryStatus? Status { get; set; }
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		[XmlAttribute("status")]
		public string StatusString
		{
			get
			{
				// Returning null for an unset Status drops the status attribute, and on reading an
				// absent attribute leaves Status null.
				if (!Status.HasValue)
					return null;
				
				return Status.StringValueOf();
			}
			set
			{
				if (value != null)
					Status = value.EnumValueOf<DeliveryStatus>();
			}
		}
	}
}
