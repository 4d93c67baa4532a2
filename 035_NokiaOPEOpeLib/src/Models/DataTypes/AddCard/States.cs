using System.Collections.Generic;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Data for states available
    /// </summary>
    [XmlRoot]
	public class States
    {
        /// <summary>
        /// States available
        /// </summary>
        [XmlElement("State")]
		public List<State> StateList { get; set; }
    }
}
