/*
 * Parses a server reply given as XML and walks the direct children of its root, turning them into
 * text, rows of a DataSet table, or bytes in a file. LoadCMD must be called first, because every
 * decoder reads the document it leaves behind. An empty message clears that document, and the
 * decoders then return false with empty output. Each decoder returns true when the root is not
 * REPLAY or when any ERR child appears, and it collects TXT and ERR text into ResultString.
 */
using System;
using System.Xml;
using System.Data;
using System.IO;

namespace TELDEREL
{
	public class CmdDecoder
	{
		/// <summary>
		/// The last loaded reply, shared by all the decode methods and FindParam.
		/// </summary>
		private XmlDocument XmlCmdDoc;
		private MDLogger LO;

		public CmdDecoder(MDLogger mlo)
		{
			LO=mlo;
			XmlCmdDoc=new XmlDocument();
			// A null resolver stops the parser from fetching external resources, such as DTDs,
			// that a reply refers to.
			XmlCmdDoc.XmlResolver=null;
		}

		public void LoadCMD(string cmdmsg)
		{
			// Only an exactly empty string clears the document; RemoveAll leaves DocumentElement
			// null, which every reader treats as an empty reply.
			if (cmdmsg=="")
			{
				XmlCmdDoc.RemoveAll();
				return;
			}
			try
			{
				XmlCmdDoc.LoadXml(cmdmsg);
			}
			catch (Exception exc)
			{
				// Parse errors are shown through the logger and are not rethrown, so callers
				// cannot tell from this method whether the load succeeded.
				LO.DisplayErrMsg(exc.ToString(),MDLogger.smsg_ParsingServerResultError);
				return;
			}
		}

		/// <summary>
		/// The name of the previous sibling picks the separator. Consecutive FLD nodes are joined
		/// with ", ", consecutive VAL nodes with "; ", and a change of node kind starts a new line.
		/// For example, FLD a, FLD b, NL, VAL 1, VAL 2 gives "a, b", then "\r\n" from NL, then
		/// another "\r\n" because VAL follows NL, then "1; 2". Unknown node names add nothing but
		/// still count as the previous name.
		/// </summary>
		public bool DecodeToString(out string ResultString)
		{
			bool hasErr=false;
			ResultString="";
			XmlNode docroot = XmlCmdDoc.DocumentElement;
			if (docroot==null) return hasErr;
			if (docroot.Name!="REPLAY")
			{
				LO.DisplayErrMsg("Rendarel: Damaged or wrong server replay!",MDLogger.smsg_REPLAYexpctd);
				ResultString="Rendarel: Damaged or wrong server replay!:<REPLAY> expected!";
				return true;
			}
			if (!(docroot.HasChildNodes)) return hasErr;
			docroot=docroot.FirstChild;
			string prevname;
			prevname="";
			while (docroot!=null)
			{
				switch (docroot.Name)
				{
					case "TXT": //text
						if (prevname!="") ResultString+="\r\n";
						ResultString+=docroot.InnerText;
						break;
					case "ERR": //error
						hasErr=true;
						if (prevname!="") ResultString+="\r\n";
						ResultString+="ERROR:\r\n"+docroot.InnerText;
						break;
					case "FLD": //field
						if ((prevname!="")&&(prevname!="FLD")) ResultString+="\r\n";
							if (prevname=="FLD") ResultString+=", ";
						ResultString+=docroot.InnerText;
						break;
					case "VAL": //value
						if ((prevname!="")&&(prevname!="VAL")) ResultString+="\r\n";
						if (prevname=="VAL") ResultString+="; ";
						ResultString+=docroot.InnerText;
						break;
					case "NL": //end of record
						ResultString+="\r\n";
						break;
				}
				prevname=docroot.Name;
				docroot=docroot.NextSibling;
			}
			return hasErr;
		}

		/// <summary>
		/// Returns the text of the first direct child of the root with the given name; unlike the
		/// decoders, it does not require the root to be REPLAY.
		/// </summary>
		public bool FindParam(string ParamName, out string ParamValue)
		{
			ParamValue="";
			XmlNode docroot=XmlCmdDoc.DocumentElement;
			if (docroot==null) return false;
			if (!(docroot.HasChildNodes)) return false;
			docroot=docroot.FirstChild;
			while (docroot!=null)
			{
				if (docroot.Name==ParamName)
				{
					ParamValue=docroot.InnerText;
					return true;
				}
				docroot=docroot.NextSibling;
			}//while
			return false;
		}

		/// <summary>
		/// Rebuilds table 0, which must already exist. Each FLD adds a string column (under the
		/// table's default name when its own is taken) and increments flds, so every FLD must come
		/// before any VAL that fills its column. VAL nodes fill a row from left to right, and the
		/// row is added once flds values have arrived. With FLD a, FLD
		/// b, VAL 1, VAL 2, VAL 3, one row (1, 2) is added and 3 sits in a row that is never added.
		/// An NL resets curfld, so a partly filled row is dropped and the next VAL starts a new
		/// row.
		/// </summary>
		public bool DecodeSQLToString(ref System.Data.DataSet DT, out string ResultString)
		{
			bool hasErr=false;
			ResultString="";
			DT.Tables[0].Clear();
			DT.Tables[0].Columns.Clear();
			XmlNode docroot = XmlCmdDoc.DocumentElement;
			if (docroot==null) return hasErr;
			if (docroot.Name!="REPLAY")
			{
				LO.DisplayErrMsg("Rendarel: Damaged or wrong server replay!",MDLogger.smsg_REPLAYexpctd);
				ResultString="Rendarel: Damaged or wrong server replay!:<REPLAY> expected!";
				return true;
			}
			if (!(docroot.HasChildNodes)) return hasErr;
			docroot=docroot.FirstChild;
			string prevname;
			int reccnt;
			prevname="";
			DataRow dr=null;
			reccnt=0;
			int curfld=0;
			int flds=0;
			while (docroot!=null)
			{
				switch (docroot.Name)
				{
					case "TXT": //text
						if (prevname!="") ResultString+="\r\n";
						ResultString+=docroot.InnerText;
						break;
					case "ERR": //error
						hasErr=true;
						if (prevname!="") ResultString+="\r\n";
						ResultString+="ERROR:\r\n"+docroot.InnerText;
						break;
					case "NL": //end of line
						curfld=0;
						break;
					case "FLD": //column titles
						DT.Tables[0].Columns.Add(new DataColumn(DT.Tables[0].Columns.Contains(docroot.InnerText)?null:docroot.InnerText,System.Type.GetType("System.String")));
						flds++;
						break;
					case "VAL": //value
						//new row => dr
						if (curfld==0)
						{
							dr=DT.Tables[0].NewRow();
						}
						dr[curfld]=docroot.InnerText;
						curfld++;
						if (curfld==flds)
						{
							curfld=0;
							DT.Tables[0].Rows.Add(dr);
							reccnt++;
						}
						break;
				}
				prevname=docroot.Name;
				docroot=docroot.NextSibling;
			}
			// The row count is put before any TXT or ERR text.
			ResultString="Added "+reccnt.ToString()+" rows.\r\n"+ResultString;
			return hasErr;
		}

		/// <summary>
		/// Applies the same text rules as DecodeToString and also writes the text of every BIN node
		/// to the file, one byte for each character. The file is created or truncated only after the
		/// root checks pass, so an empty or wrong reply leaves any existing file untouched.
		/// </summary>
		public bool DecodeToFile(string OutFName, out string ResultString)
		{
			string rm;
			bool hasErr=false;
			ResultString="";
			XmlNode docroot = XmlCmdDoc.DocumentElement;
			if (docroot==null) return hasErr;
			if (docroot.Name!="REPLAY")
			{
				LO.DisplayErrMsg("Rendarel: Damaged or wrong server replay!",MDLogger.smsg_REPLAYexpctd);
				ResultString="Rendarel: Damaged or wrong server replay!:<REPLAY> expected!";
				return true;
			}
			if (!(docroot.HasChildNodes)) return hasErr;
			//File stuff ...
			FileStream fs = new FileStream(OutFName,FileMode.Create);
			BinaryWriter bw=new BinaryWriter(fs);
			try
			{
				docroot=docroot.FirstChild;
				rm="";
				string prevname;
				prevname="";
				while (docroot!=null)
				{
					switch (docroot.Name)
					{
						case "TXT": //text
							if (prevname!="") ResultString+="\r\n";
							ResultString+=docroot.InnerText;
							break;
						case "ERR": //error
							hasErr=true;
							if (prevname!="") ResultString+="\r\n";
							ResultString+="ERROR:\r\n"+docroot.InnerText;
							break;
						case "FLD": //field
							if ((prevname!="")&&(prevname!="FLD")) ResultString+="\r\n";
							if (prevname=="FLD") ResultString+=", ";
							ResultString+=docroot.InnerText;
							break;
						case "VAL": //value
							if ((prevname!="")&&(prevname!="VAL")) ResultString+="\r\n";
							if (prevname=="VAL") ResultString+="; ";
							ResultString+=docroot.InnerText;
							break;
						case "NL": //end of record
							ResultString+="\r\n";
							break;
						case "BIN": //file !!!, need speciall save!
							rm=docroot.InnerText;
							for (int i=0;i<rm.Length;i++)
							{
								char c=rm[i];
								// Each character carries one byte of the file.
								bw.Write((byte)c);
							}
							break;
					}//case
					prevname=docroot.Name;
					docroot=docroot.NextSibling;
				}//while
			}
			finally
			{
				// Runs even if a write throws, so the file handle is always released.
				bw.Close();
				fs.Close();
			}
			return hasErr;
		}
	}
}
