/*
 * An address-key table item built from a database row: the value and Description columns go to
 * TableItem, and id_Item, Color and DisplayInSemaphore fill the extra fields.
 */
using System;
using Dorledex.MoneyS3.Entities;

namespace Dorledex.MoneyS3.Entities
{
  public class AddressKey : TableItem
  {
    private int _PrimaryKey = -1;
    private string _Color = null;
    private bool _DisplayInSemaphore = false;

    /// <summary>
    /// id_Item must be an int or the cast throws. DisplayInSemaphore is parsed from text, so a bit
    /// column's "True" or "False" works but DBNull gives "" and throws FormatException.
    /// </summary>
    public AddressKey(System.Data.DataRow dr) : base(TypeOfTableItem.AddressKey, dr["value"].ToString(), dr["Description"].ToString())
    {
      _PrimaryKey = (int)dr["id_Item"];
      Color = dr["Color"].ToString();
      DisplayInSemaphore = Boolean.Parse(dr["DisplayInSemaphore"].ToString());
    }
    public int PrimaryKey
    {
      get { return _PrimaryKey; }
    }
    public string Color
    {
      get { return _Color; }
      set { _Color = value; }
    }
    public bool DisplayInSemaphore
    {
      get { return _DisplayInSemaphore; }
      set { _DisplayInSemaphore = value; }
    }
  }

}
