namespace CRMS3Manager.Entities
{
	/// <summary>
	/// What fills one CRM column in the import: a column of the source or a fixed text.
	/// </summary>
	public class MappedField
	{
		private bool _IsText;
		private string _ColumnName;
		private string _Text;

		public MappedField(bool isText, string column, string text)
		{
			_IsText = isText;
			_ColumnName = column;
			_Text = text;
		}

		public bool IsText { get { return _IsText; } }
		public string ColumnName { get { return _ColumnName; } }
		public string Text { get { return _Text; } }

		/// <summary>
		/// The source column, or the fixed text in quotes.
		/// </summary>
		public string ShowColumnName
		{
			get { return IsText ? "\"" + Text + "\"" : ColumnName; }
		}
	}
}
