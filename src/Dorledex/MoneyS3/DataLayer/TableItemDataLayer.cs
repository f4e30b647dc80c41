/*
 * Reads and writes the address-key and activity lookup tables, and a contact's chosen items, in
 * the portal database. Every method uses the shared connection from Connections.Portal. Most
 * methods pick a stored procedure from the TypeOfTableItem value, bind parameters, open the
 * connection, run the command and close the connection in a finally block.
 * UpdateTableItemInContact instead builds an UPDATE on UserField whose column depends on both the
 * item type and the contact's external type. GetTable lets SqlDataAdapter manage the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;
using Dorledex.MoneyS3.Entities;
using Dorledex.MoneyS3.Services;
using Ixleria.Invoicing.Entities;
using Dorledex.MoneyS3.DataLayer;

namespace Dorledex.MoneyS3.DataLayer
{
  public class TableItemDataLayer
  {
    public static void UpdateTableItemInContact(Guid idContact, string values, TypeOfTableItem typeOfTableItem, Ixleria.Core.ExternalTypes externalType)
    {
      SqlConnection cn = Connections.Portal;
      // The shared connection may already be open, and SqlConnection.Open throws on an open
      // connection, so it is opened only when it is not open. The finally block below closes it
      // either way.
      if (cn.State != System.Data.ConnectionState.Open) cn.Open();

      string tableItems = string.Empty;
      switch (typeOfTableItem)
      {
        case TypeOfTableItem.AddressKey:
          // Address keys have separate UserField columns for firms and persons; only Firma and
          // Osoba map to a column here.
          switch (externalType)
          {
            case Ixleria.Core.ExternalTypes.Firma: tableItems = TableItemServices.AddressKeyFirm; break;
            case Ixleria.Core.ExternalTypes.Osoba: tableItems = TableItemServices.AddressKeyPerson; break;
          }
          break;
        case TypeOfTableItem.Activity:
          // Activities map to a column only for firms.
          switch (externalType)
          {
            case Ixleria.Core.ExternalTypes.Firma: tableItems = TableItemServices.ActivityFirm ; break;
          }
          break;
        default:
          break;
      }
      string sql = "UPDATE UserField SET " + tableItems + " = @Values WHERE ExternalId = @id_Contact AND ExternalType = @ExternalType";

      SqlCommand cm = new SqlCommand(sql, cn);

      SqlParameter id_contact = cm.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.NVarChar, 50));
      // The contact GUID is stored as text, so it is compared in its default 36-character string
      // form within the 50-character parameter.
      id_contact.Value = idContact.ToString();

      SqlParameter param = cm.Parameters.Add(new SqlParameter("@Values", SqlDbType.NVarChar, 400));
      // Concatenating with string.Empty turns a null values argument into "", so the parameter
      // never has a null Value, which SqlClient treats as not supplied.
      param.Value = string.Empty + values;

      SqlParameter type = cm.Parameters.Add(new SqlParameter("@ExternalType", SqlDbType.Int));
      // The enum is sent as its integer value to match the integer ExternalType column.
      type.Value = (int) externalType;

      try
      {
        cm.ExecuteNonQuery();
      }
      finally
      {
        // The shared connection is closed even when the update throws, so the next caller finds it
        // closed.
        cn.Close();
      }
    }

    /// <summary>
    /// Gets specified table
    /// </summary>
    /// <param name="typeOfTableItem">Type of table</param>
    /// <returns>DataTable object containing all items int the specified table</returns>    
    public static System.Data.DataTable GetTable(TypeOfTableItem typeOfTableItem)
    {
      // There is no explicit Open here: SqlDataAdapter.Fill opens a closed connection itself and
      // closes it again afterwards.
      SqlConnection cn = Connections.Portal;

      string sql = string.Empty;
      // Only AddressKey and Activity name a procedure to call.
      switch (typeOfTableItem)
      {
        case TypeOfTableItem.AddressKey:
          sql = "proc_CIGLER_GetAddressKeys";
          break;
        case TypeOfTableItem.Activity:
          sql = "proc_CIGLER_GetActivities";
          break;
        case TypeOfTableItem.Region:
          break;
        case TypeOfTableItem.WebAddress:
          break;
      }

      SqlDataAdapter da = new SqlDataAdapter(sql, cn);
      da.SelectCommand.CommandType = CommandType.StoredProcedure;

      DataSet ds = new DataSet();
      da.Fill(ds);

      DataTable table = null;
      // Returns the first result set, or null when the procedure produced none.
      if (ds != null && ds.Tables.Count > 0) table = ds.Tables[0];

      return table;
    }

    /// <summary>
    /// Add new Table Item
    /// </summary>
    /// <param name="tableItem">TableItem object</param>
    public static void AddTableItem(TableItem tableItem)
    {
      // The connection is opened unconditionally further down, so it must be closed on entry;
      // SqlConnection.Open throws on an already open connection.
      SqlConnection cn = Connections.Portal;

      string sql = string.Empty;
      switch (tableItem.TypeOfTableItem)
      {
        case TypeOfTableItem.AddressKey:
          sql = "proc_CIGLER_AddAddressKey";
          break;
        case TypeOfTableItem.Activity: 
          sql = "proc_CIGLER_AddActivity";
          break;
        case TypeOfTableItem.Region:
          break;
        case TypeOfTableItem.WebAddress:
          break;
      }

      SqlCommand cm = new SqlCommand(sql, cn);
      cm.CommandType = CommandType.StoredProcedure;

      // Keys are limited to 50 characters and descriptions to 200 by the parameter sizes.
      SqlParameter key = cm.Parameters.Add(new SqlParameter("@Key", SqlDbType.NVarChar, 50));
      key.Value = tableItem.Key;

      SqlParameter description = cm.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
      description.Value = tableItem.Description;

      cn.Open();
      try
      {
        cm.ExecuteNonQuery();
      }
      finally
      {
        cn.Close();
      }
    }


    /// <summary>
    /// Updates TableItem
    /// </summary>
    /// <param name="tableItem">TableItem object</param>
    public static void UpdateTableItem(TableItem tableItem)
    {
      // Sends the same @Key and @Description parameters as AddTableItem; only the procedure name
      // chosen by item type differs.
      SqlConnection cn = Connections.Portal;

      string sql = string.Empty;
      switch (tableItem.TypeOfTableItem)
      {
        case TypeOfTableItem.AddressKey:
          sql = "proc_CIGLER_UpdateAddressKey";
          break;
        case TypeOfTableItem.Activity: 
          sql = "proc_CIGLER_UpdateActivity";
          break;
        case TypeOfTableItem.Region:
          break;
        case TypeOfTableItem.WebAddress:
          break;
      }

      SqlCommand cm = new SqlCommand(sql, cn);
      cm.CommandType = CommandType.StoredProcedure;

      SqlParameter key = cm.Parameters.Add(new SqlParameter("@Key", SqlDbType.NVarChar, 50));
      key.Value = tableItem.Key;

      SqlParameter description = cm.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
      description.Value = tableItem.Description;

      cn.Open();
      try
      {
        cm.ExecuteNonQuery();
      }
      finally
      {
        cn.Close();
      }      
    }

    /// <summary>
    /// Updates AddressKey dependent fields - Color and DisplayInSemaphore
    /// </summary>
    /// <param name="id">Id_Item</param>
    /// <param name="color">Color</param>
    /// <param name="displayInSemaphore">DisplayInSemaphore</param>
    public static void UpdateAddressKeyColor(int id, string color, bool displayInSemaphore)
    {
      // Uses the address-key colour procedure whatever the id refers to; the id is the integer
      // id_Item that AddressKey exposes as PrimaryKey.
      SqlConnection cn = Connections.Portal;

      SqlCommand cm = new SqlCommand("proc_CIGLER_UpdateAdKeyColor", cn);
      cm.CommandType = CommandType.StoredProcedure;

      SqlParameter idParameter = cm.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int));
      idParameter.Value = id;

      SqlParameter colorParameter = cm.Parameters.Add(new SqlParameter("@Color", SqlDbType.NVarChar, 50));
      colorParameter.Value = color;

      SqlParameter displayInSemaphoreParameter = cm.Parameters.Add(new SqlParameter("@DisplayInSemaphore", SqlDbType.Bit));
      // The bool is sent as a SQL bit.
      displayInSemaphoreParameter.Value = displayInSemaphore;
      cn.Open();
      try
      {
        cm.ExecuteNonQuery();
      }
      finally
      {
        cn.Close();
      }
    }
  }
}
