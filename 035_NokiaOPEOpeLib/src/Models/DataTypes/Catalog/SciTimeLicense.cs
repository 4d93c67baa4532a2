/*
 * Maps a TimeLicense element with three optional attributes: timeBase, length and result.
 * XmlSerializer ignores each typed nullable property, and a hidden string property converts it to
 * and from the attribute text, so an unset value can be left out of the XML.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;







namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
	[XmlRoot("TimeLicense", Namespace="http://payment.ovi.com/catalog")]
	public class SciTimeLicense
	{
		[XmlIgnore]
		public RecurrenceBasis? TimeBase { get; set; }

		[Browsable(false)]
		[XmlAttribute("timeBase")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public string TimeBaseString
		{
			get
			{
				if (!TimeBase.HasValue)
					return null;
				
				return TimeBase.StringValueOf();
			}
			set
			{
				if (value != null)
					TimeBase = value.EnumValueOf<RecurrenceBasis>();
			}
		}


		[XmlIgnore]
		public int? Length { get; set; }
		
	        /// <summary>
	        /// Length goes through XmlExtensions rather than the enum helpers; a null attribute
	        /// string never reaches ToInt32, so Length keeps its previous value.
	        /// </summary>
	        [XmlAttribute("length")]
	        [Browsable(false)]
	        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
	        public string LengthString
	        {
	            get
	            {
	                return Utilities.XmlExtensions.ToXmlString(Length);
	            }
	            set
	            {
	                if (value != null)
	                    Length = Utilities.XmlExtensions.ToInt32(value);
	            }
	        }


		[XmlIgnore]
		public LicenseResult? Result { get; set; }
		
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
					Result = value.EnumValueOf<LicenseResult>();
			}
		}

	}
}
