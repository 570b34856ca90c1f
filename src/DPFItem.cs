/*
 * One entry of the database list file (.dpf): a database connection record. Every field is an
 * empty string after construction and after Clear.
 */
namespace TELDEREL
{
	public class DPFItem
	{
		public string DBTYPE;
		public string DBNAME;
		public string DBHOST;
		public string DBPATH;
		public string USER;
		public string PSSW;
		public string IBROLE;
		public string IBSQLDIALECT;
		public string IBDEFCHARSET;
		public string MYDBPORT;
		public string MSOSAUT;

		public DPFItem()
		{
			Clear();
		}

		public void Clear()
		{
			DBTYPE = "";
			DBNAME = "";
			DBHOST = "";
			DBPATH = "";
			USER = "";
			PSSW = "";
			IBROLE = "";
			IBSQLDIALECT = "";
			IBDEFCHARSET = "";
			MYDBPORT = "";
			MSOSAUT = "";
		}
	}
}
