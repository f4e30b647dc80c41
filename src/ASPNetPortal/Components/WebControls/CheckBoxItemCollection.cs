/*
 * Wraps a private ArrayList behind the non-generic IList interface, and every member just forwards
 * to it. The typed indexer and the explicit IList indexer both cast elements to Item, so reading a
 * non-Item element throws InvalidCastException, and the IList setter rejects non-Item values the
 * same way. Add and Insert take any object without a check, so these are the only ways such an
 * element can get in.
 */
using System;
using System.Web;
using System.Collections;

namespace ASPNetPortal.Components.WebControls
{
  /// <summary>
  /// Summary description for CheckBoxItemCollection.
  /// </summary>
  public class CheckBoxItemCollection: IList
  {
    /// <summary>
    /// Holds all elements. The indexers assume every element is an Item.
    /// </summary>
    private ArrayList items = new ArrayList();

    public int Count { get { return items.Count; } }
    public int Capacity { get { return items.Capacity;} set { items.Capacity = value;} }
    public bool IsSynchronized { get { return items.IsSynchronized; } }
    public Item this [int index]
    {
      get { return ( (Item) items[index] );}
      set { items[index] = value; }
    }
    /// <summary>
    /// The cast in the setter makes assigning a non-Item through IList throw before anything is
    /// stored.
    /// </summary>
    object IList.this [int index]
    {
      get { return ( (Item) items[index] );}
      set { items[index] = ((Item) value); }
    }

    /// <summary>
    /// Returns the index of the new element. The value is not checked to be an Item.
    /// </summary>
    public int Add(object AddValue)
    {
      return items.Add( AddValue );
    }

    public object SyncRoot { get { return items.SyncRoot; } }
    public void CopyTo(Array _Array, int index) { items.CopyTo(_Array,index); }
    public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    public void Clear() { items.Clear(); }
    public bool Contains ( object _item ) { return items.Contains( _item ); }
    public int IndexOf(object _value) { return items.IndexOf( _value ); }
    public void Insert( int _index, object _value) { items.Insert( _index, _value); }
    public bool IsFixedSize { get { return items.IsFixedSize; } }
    public bool IsReadOnly { get { return items.IsReadOnly; } }
    public void Remove( object _obj ){ items.Remove( _obj ); }
    public void RemoveAt( int _index ){ items.RemoveAt( _index ); }
  }
}
