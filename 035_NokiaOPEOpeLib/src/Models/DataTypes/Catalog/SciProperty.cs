/*
 * Maps a catalog Property element: a name attribute backed by the typed Name enum, and a plain
 * value attribute.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;







namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
	[XmlRoot("Property", Namespace="http://payment.ovi.com/catalog")]
	public class SciProperty
	{
		[XmlIgnore]
		public SciPropertyName? Name { get; set; }
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[XmlAttribute("name")]
		public string NameString
		{
			get
			{
				// An unset Name yields null, so XmlSerializer writes no name attribute.
				if (!Name.HasValue)
					return null;
				
				return Name.StringValueOf();
			}
			set
			{
				if (value != null)
					Name = value.EnumValueOf<SciPropertyName>();
			}
		}


		[XmlAttribute("value")]
		public string Value { get; set; }
	}
}
