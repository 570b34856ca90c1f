namespace TELDEREL
{
	using System.Xml;
	
	/// <summary>
	/// Builds GLAOS commands as XML
	/// </summary>
	public class CmdCoder		
	{
		// System command flag
		private bool IsSystemCMD;		
		// DOM parser
		private XmlDocument XmlCmdDoc;  
		private XmlElement XmlCmdElem;
		private MDLogger LO;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mlo">Logger</param>
		public CmdCoder(MDLogger mlo)
		{
			LO = mlo;
			XmlCmdDoc=new XmlDocument();
			XmlCmdElem = null;
		}

		/// <summary>
		/// Creates empty GLAOS command ready for adding arguments (tag, attr)
		/// </summary>
		public string CreateCommand(string Cmd, bool SystemCMD)
		{
			string RootTagText = "";
			IsSystemCMD = SystemCMD;
			if (SystemCMD) RootTagText = "CMD"; else RootTagText = "SQL";
			XmlCmdElem=XmlCmdDoc.CreateElement(RootTagText);
			XmlCmdElem.InnerText = Cmd;
			return XmlCmdElem.OuterXml;
		}
		/// <summary>
		/// Adds named parameter (attribute) to the GLAOS command
		/// </summary>
		public string AddParam(string paramName, string paramValue)
		{
			if (XmlCmdElem == null) return "";
			XmlCmdElem.SetAttribute(paramName, paramValue);
			// Output
			return XmlCmdElem.OuterXml;
		}

		/// <summary>
		/// Returns current command
		/// </summary>
		public string SayEncodedCMD()
		{
			if (XmlCmdElem == null) return "";
			return XmlCmdElem.OuterXml;
		}
	}
}
