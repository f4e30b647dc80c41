/*
 * Wraps an ArrayList as an IList of the validator's parameters, forwarding each member to it. Add,
 * Insert and Contains accept any object, but both indexers cast to
 * WebServiceValidationControlParameter. An item of another type therefore throws
 * InvalidCastException when read through an indexer.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ASPNetPortal.Components.WebControls
{
	public class WebServiceValidationControlParametersCollection :  IList
	{
		private ArrayList	_Parameters=new ArrayList();

		public int Count
		{
			get	{	return	_Parameters.Count;	}
		}

		public int Capacity
		{
			get	{	return	_Parameters.Capacity;	}
			set {	_Parameters.Capacity=value;		}
		}

		public bool IsSynchronized
		{
			get	{	return	_Parameters.IsSynchronized;	}
		}

		/// <summary>
		/// Typed access for callers that know the items are parameters; an out-of-range index
		/// throws just as it does on ArrayList.
		/// </summary>
		public WebServiceValidationControlParameter this[int index]
		{
			get 
			{  
				return	(WebServiceValidationControlParameter)_Parameters[index];
			}
			set 
			{ 
				_Parameters[index]=value;
			}
		}

		object IList.this[int index] 
		{
			get 
			{  
				return	(WebServiceValidationControlParameter)_Parameters[index];
			}
			set 
			{ 
				_Parameters[index]=(WebServiceValidationControlParameter)value;
			}
		}
		/// <summary>
		/// Returns the index of the new item; the validator calls this for each parsed parameter
		/// tag.
		/// </summary>
		public int Add(Object AddValue)
		{
			return	_Parameters.Add	(AddValue);
		}
	
		public Object SyncRoot
		{
			get	{	return	_Parameters.SyncRoot;	}
		}	

		public void CopyTo(Array _Array,int index) 
		{
			_Parameters.CopyTo(_Array,index);
		}	

		public IEnumerator GetEnumerator() 
		{
			return			_Parameters.GetEnumerator();
		}	

		public void Clear() 
		{
			_Parameters.Clear();
		}

		public bool Contains(Object _item) 
		{
			return	_Parameters.Contains(_item);
		}

		public int IndexOf(Object _value) 
		{
			return	_Parameters.IndexOf(_value);
		}

		public void Insert(int _index, Object _value) 
		{
			_Parameters.Insert(_index,_value);
		}

		public bool IsFixedSize
		{
			get	{	return	_Parameters.IsFixedSize;	}
		}

		public bool IsReadOnly
		{
			get	{	return	_Parameters.IsReadOnly;	}
		}

		public void Remove(Object _obj) 
		{
			_Parameters.Remove(_obj);
		}

		public void RemoveAt(int _index) 
		{
			_Parameters.RemoveAt(_index);
		}
	}
}
