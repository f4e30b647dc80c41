using System.Data;

namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// A tab the customer adds to the firm detail, a row of the CustomTab table: the tab shows the
	/// page at URL ({0} = the firm's id) in a frame, at once or when the tab is first opened.
	/// </summary>
	public class CustomTab
	{
		private string _Name;
		private string _Text;
		private string _ToolTip;
		private int _Width;
		private string _URL;
		private bool _BindImmediately;

		public CustomTab(DataRow row)
		{
			_Name = (string)row["Name"];
			_Text = (string)row["Text"];
			_ToolTip = row["ToolTip"] as string;
			_Width = System.Convert.ToInt32(row["Width"]);
			_URL = (string)row["URL"];
			_BindImmediately = System.Convert.ToBoolean(row["BindImmediately"]);
		}

		public string Name { get { return _Name; } }
		public string Text { get { return _Text; } }
		public string ToolTip { get { return _ToolTip; } }
		public int Width { get { return _Width; } }
		public string URL { get { return _URL; } }
		public bool BindImmediately { get { return _BindImmediately; } }
	}
}
