/*
 * Holds the client's database-type enum, its fixed captions, messages, ports and tags, and a
 * logger that writes timestamped entries into a TextBox, shows message boxes and saves the log to
 * a file. The static helpers convert between the two-letter server tags, the combo-box texts and
 * DBType, and each falls back to Interbase for any unrecognised input. The logger keeps no state
 * of its own beyond the TextBox it was given; the log lives entirely in that control's text.
 */
namespace TELDEREL
{
	using System;
	using System.Windows.Forms;
	using System.IO;

	/// <summary>
	/// ORACLE has no tag, combo text or port constant here, so none of the static lookups below can
	/// return it.
	/// </summary>
	public enum DBType : int
	{
		IBFB = 0,
		MYSQL = 1,
		MSSQL = 2,
		ORACLE = 3
	};

	public class MDLogger
	{
		public const string GlaosCaption = " GLaos Client";
		public const string GlaosClientLabelTXT = "GLaos Client v1.1";
		public const string concb_IBFB = "Interbase";
		public const string concb_MYSQL = "MySQL";
		public const string concb_MSSQL = "MSSQL";
		public const string conport_IBFB = "37977";
		public const string conport_MYSQL = "37978";
		public const string conport_MSSQL = "37979";
		public const string contag_IBFB = "IB";
		public const string contag_MYSQL = "MY";
		public const string contag_MSSQL = "MS";
		public const string smsg_LoadingCKFError = "Loading CKF error";
		public const string smsg_DamagedCKF = "Damaged or wrong configuration key file!";
		public const string smsg_CKFDoesntExist = "ConnectKey file does not exist!";
		public const string smsg_CONNECTexpctd = "<CONNECT> expected!";
		public const string smsg_LoadingDPFError = "Loading DPF error";
		public const string smsg_DamagedDPF = "Damaged or wrong database parameters file!";
		public const string smsg_DBLISTexpctd = "<DBLIST> expected!";
		public const string smsg_ToConnectDB = "To connect Database first connect to GLAOS";
		public const string smsg_WritingDPFError = "Writing DPF error";
		public const string smsg_ParsingServerResultError = "Error during parsing (XML) server result";
		public const string smsg_WrongProtocolNoIB = "Glaos: Wrong protocol version or active DB type (IB/FB expected)!";
		public const string smsg_WrongProtocolNoMY = "Glaos: Wrong protocol version or active DB type (MYSQL expected)!";
		public const string smsg_WrongProtocolNoMS = "Glaos: Wrong protocol version or active DB type (MSSQL expected)!";
		public const string smsg_WrongProtocolNoOR = "Glaos: Wrong protocol version or active DB type (Oracle expected)!";
		public const string smsg_DamagedSRVReplay = "Glaos: Damaged or wrong server replay!";
		public const string smsg_REPLAYexpctd = "<REPLAY> expected!";
		public const string smsg_Done =  "Done! ";
		public const string smsg_ErrorHasOccured = "Error has occured!";
		public const string smsg_Error = "Error";
		public const string smsg_Warning = "Warning";
		public const string smsg_PleaseWait = "Please wait!";
		public const string smsg_SendingRequest = "Sending Request.";
		public const string smsg_SeeOutputForDetails = "See output for details.";
		public const string smsg_DataNotReadyYet = "Glaos: Data not ready yet. Try later!";
		public const string smsg_ReceiveDataError = "Glaos client: Receive data error.";
		public const string smsg_SendingDataError = "Glaos client: Sending data error.";
		public const string smsg_ConnectionError = "Glaos client: Connection error.";
		public const string smsg_CantConnectToServer = "Glaos client: Can't connect to the server ";
		public const string smsg_NoDataReceive = "Glaos client: No data receive!";
		public const string smsg_UnknownServerAnswer = "Unknown server Glaos answer!";
		public const string smsg_AuthFailed = "Glaos: Authentication failed (unknown or blocked userid)!";
		public const string smsg_ServerDsntAcceptData = "Glaos server does't accept data!";

		// Log Content
		private System.Windows.Forms.TextBox MsgCntnt;

		/// <summary>
		/// Every instance method except the pure message-box ones reads or writes this TextBox, so
		/// it must be non-null before Clear, Add, Save or DisplayErrMsg is called.
		/// </summary>
		public MDLogger(System.Windows.Forms.TextBox whereOut)
		{
			MsgCntnt=whereOut;
		}
		public void Clear()
		{
			MsgCntnt.Text=String.Empty;
		}
		/// <summary>
		/// Rebuilds the whole Text on each call, so the cost grows with log length; a null msg
		/// throws on Trim.
		/// </summary>
		public void Add(string msg)
		{
			// Validate
			if (msg.Trim() == String.Empty) return;
			// Each entry is a separator line, then the time of day and the trimmed message, e.g.
			// "\r\n-------\r\n14:03:22.1234567 Done!".
			MsgCntnt.Text=MsgCntnt.Text+"\r\n-------\r\n"+System.DateTime.Now.TimeOfDay+" "+msg.Trim();
		}
		public void Save()
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = "";
			saveFileDialog1.Filter = "Text Files (*.txt)|*.txt|Log Files (*.log)|*.log|All files (*.*)|*.*" ;
			saveFileDialog1.FilterIndex = 0;
			// Writes only when the user confirms and a name was chosen; File.CreateText replaces
			// any existing file with that name.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK && saveFileDialog1.FileName !=  String.Empty )
			{
				using(StreamWriter sw = File.CreateText(saveFileDialog1.FileName))
				{
					sw.Write(MsgCntnt.Text);
					sw.Close();
				}
			}
		}
		/// <summary>
		/// Unlike DisplayErrMsg, this and ErrorHasOccured only show a box with the current date and
		/// time and add nothing to the log, so the details must already have been logged by the
		/// caller.
		/// </summary>
		public void MsgDone(string CaptionStr)
		{
			DisplayMsg(smsg_Done+"\r\n"+System.DateTime.Now.ToString()+"\r\n"+smsg_SeeOutputForDetails, CaptionStr);
		}
		public void ErrorHasOccured(string CaptionStr)
		{
			DisplayMsg(smsg_ErrorHasOccured+"\r\n"+System.DateTime.Now.ToString()+"\r\n"+smsg_SeeOutputForDetails, CaptionStr);
		}
		public void DisplayMsg(string txtmsg, string cpnmsg)
		{
			MessageBox.Show(txtmsg, cpnmsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}
		/// <summary>
		/// The log receives the trimmed text while the box shows errmsg unchanged; a blank errmsg
		/// is skipped by Add but still shown.
		/// </summary>
		public void DisplayErrMsg(string errmsg, string cpnmsg)
		{
			Add(errmsg);
			MessageBox.Show(errmsg, cpnmsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
		}
		/// <summary>
		/// Returns the user's button so the caller decides whether to repeat the failed step.
		/// </summary>
		public DialogResult DisplayQuestionRetryCancel(string errmsg, string cpnmsg)
		{
			return MessageBox.Show(errmsg, cpnmsg, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
		}
		/// <summary>
		/// Any other tag, including null, yields the Interbase text, e.g. "OR" gives "Interbase".
		/// </summary>
		static public string GetComboDBTypeText(string SrvTypeTag)
		{
			if (SrvTypeTag == contag_MYSQL) return concb_MYSQL;
			if (SrvTypeTag == contag_IBFB) return concb_IBFB;
			if (SrvTypeTag == contag_MSSQL) return concb_MSSQL;
			return concb_IBFB;
		}
		/// <summary>
		/// Same fallback as above: an unknown tag maps to DBType.IBFB.
		/// </summary>
		static public DBType GetDBTypeByTag(string SrvTypeTag)
		{
			if (SrvTypeTag == contag_MYSQL) return DBType.MYSQL;
			if (SrvTypeTag == contag_IBFB) return DBType.IBFB;
			if (SrvTypeTag == contag_MSSQL) return DBType.MSSQL;
			return DBType.IBFB;
		}
		/// <summary>
		/// A null or unknown ComboText matches no case and drops to the IBFB default.
		/// </summary>
		static public DBType GetDBTypeByComboText(string ComboText)
		{
			switch (ComboText)
			{
				case concb_IBFB : return DBType.IBFB;
				case concb_MYSQL : return DBType.MYSQL;
				case concb_MSSQL : return DBType.MSSQL;
			}
			return DBType.IBFB;
		}
		/// <summary>
		/// Together with GetComboDBTypeText this round-trips the three known types, e.g. "MySQL"
		/// gives "MY" and "MY" gives back "MySQL".
		/// </summary>
		static public string GetDBTypeTagByComboText(string ComboText)
		{
			switch (ComboText)
			{
				case concb_IBFB : return contag_IBFB;
				case concb_MYSQL : return contag_MYSQL;
				case concb_MSSQL : return contag_MSSQL;
			}
			return contag_IBFB;
		}

	}
}
