/*
 * Print page fed by a `DataTable` and a `DataGrid` column collection left in session under keys
 * ending in the request's `id` value. Each is read lazily and removed from session on that first
 * read, so a handoff is used only once. The value is then cached in a field for the rest of the
 * request. `MyColumns` converts the columns into `MyColumn` snapshots that reduce the supported
 * column types to a field name and format string.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace TALTERIA.CRM.Dorledex.DesktopModules
{
  /// <summary>
  /// Code behind for PrintSLC.aspx, provides data grid content and columns stored in session
  /// </summary>
	public class PrintSLC : System.Web.UI.Page
	{
    protected DataTable DataSource
    {
      get
      {
        // The session entry is removed after the first read, so this cache is the only copy for
        // later accesses in the request.
        if (_DataSource != null) return _DataSource;
        
        // For `id=5` the key is "DataTable_5". A missing entry gives null, which is not cached, so
        // the next access looks in session again.
        _DataSource = (DataTable) Session["DataTable_" + Request["id"]];
        Session.Remove("DataTable_" + Request["id"]);
                
        return _DataSource;
      }
    }
    
    protected DataGridColumnCollection Columns
    {
      get
      {
        if (_Columns != null) return _Columns;
        
        // Same handoff as `DataSource`, under keys like "Columns_5", read once and then removed.
        _Columns = (DataGridColumnCollection) Session["Columns_" + Request["id"]];
        Session.Remove("Columns_" + Request["id"]);
                
        return _Columns;
      }
    }
    
    protected MyColumn[] MyColumns
    {
      get
      {
        if (_MyColumns != null) return _MyColumns;
        
        // Built once from `Columns`, which consumes the session entry if it has not been read yet.
        _MyColumns = MyColumn.CreateArray(Columns);
        return _MyColumns;
      }
    }
    
    private void Page_Load(object sender, System.EventArgs e)
    {
    }
    protected override void OnInit(EventArgs e)
    {
      InitializeComponent();
      base.OnInit(e);
    }
    
    private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);
    }
    
    /// <summary>
    /// These backing fields stay null until their properties are first read.
    /// </summary>
    private DataTable _DataSource = null;
    private DataGridColumnCollection _Columns = null;
    
    private MyColumn[] _MyColumns = null;
  }

  /// <summary>
  /// Plain snapshot of one grid column: visibility, header, bound field and format string.
  /// </summary>
  public class MyColumn
  {
    public bool Visible;
    public string HeaderText;
    public string DataField;
    public string DataFormatString;
    
    public MyColumn(DataGridColumn column)
    {
      Visible = column.Visible;
      HeaderText = column.HeaderText;
      
      // The type checks run in this order and the first match sets the field; for
      // `TrimmedHyperLinkColumn` the text field and text format are used.
      if (column is ASPNetPortal.Components.WebControls.BoundColumn) 
      {
        DataField = ((ASPNetPortal.Components.WebControls.BoundColumn)column).DataField;
        DataFormatString = ((ASPNetPortal.Components.WebControls.BoundColumn)column).DataFormatString;
      }            
      else if (column is ASPNetPortal.Components.WebControls.TrimmedHyperLinkColumn) 
      {
        DataField = ((ASPNetPortal.Components.WebControls.TrimmedHyperLinkColumn)column).DataTextField;
        DataFormatString = ((ASPNetPortal.Components.WebControls.TrimmedHyperLinkColumn)column).DataTextFormatString;
      }
      else if (column is ASPNetPortal.Components.WebControls.TrimmedBoundColumn) 
      {
        DataField = ((ASPNetPortal.Components.WebControls.TrimmedBoundColumn)column).DataField;
        DataFormatString = ((ASPNetPortal.Components.WebControls.TrimmedBoundColumn)column).DataFormatString;
      }
      else
      {
        // Any other column type has no data field, so it is marked hidden whatever
        // `column.Visible` was.
        DataField = string.Empty;
        DataFormatString = string.Empty;
        Visible = false;
      }
    }
    
    public static MyColumn[] CreateArray(DataGridColumnCollection dgcc)
    {
      MyColumn[] myArray;
      
      // One `MyColumn` per grid column, in the same order; an empty collection gives an empty
      // array.
      myArray = new MyColumn[dgcc.Count];
      
      for (int i=0; i < dgcc.Count; i++) myArray[i] = new MyColumn(dgcc[i]);
      return myArray;
    }
  }
}
