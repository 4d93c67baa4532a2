/*
 * Maps an element with min, max and loc attributes; XmlRoot sets only a namespace, so the root
 * element name defaults to the class name NpsCardCode.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;


namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot(Namespace="http://payment.ovi.com/nps")]
	public class NpsCardCode
	{
		/// <summary>
		/// Min and Max are nullable shorts that are set separately; their hidden string properties
		/// convert through XmlExtensions.ToShort.
		/// </summary>
		[XmlIgnore]
		public short? Min { get; set; }
	        
		[Browsable(false)]
		[XmlAttribute("min")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public string MinString
		{
			get
			{
				return Utilities.XmlExtensions.ToXmlString(Min);
			}
			set
			{
				if (value != null)
					Min = Utilities.XmlExtensions.ToShort(value);
			}
		}
	        
	        
		[XmlIgnore]
		public short? Max { get; set; }
	        
	        [XmlAttribute("max")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string MaxString
		{
			get
			{
				return Utilities.XmlExtensions.ToXmlString(Max);
			}
			set
			{
				if (value != null)
					Max = Utilities.XmlExtensions.ToShort(value);
			}
		}


		[XmlIgnore]
		public CardCodeLocation? CardCodeLocation { get; set; }
		
		/// <summary>
		/// The XML attribute uses the short name loc, not cardCodeLocation; renaming it would
		/// change the serialized form.
		/// </summary>
		[XmlAttribute("loc")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string CardCodeLocationString
		{
			get
			{
				if (!CardCodeLocation.HasValue)
					return null;
				
				return CardCodeLocation.StringValueOf();
			}
			set
			{
				if (value != null)
					CardCodeLocation = value.EnumValueOf<CardCodeLocation>();
			}
		}
	}
}
