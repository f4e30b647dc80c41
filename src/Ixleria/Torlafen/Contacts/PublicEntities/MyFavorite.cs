/*
 * A saved favorite contact with a name, an order and other details. It works in one of two modes:
 * loaded from a data row, or backed by an IMyFavoriteImpl. With impl set, Contact and Name fill
 * lazily from impl on first read and write every change back to it; without impl, they are plain
 * cached values.
 */
using System;
using System.Data;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{

	public partial class MyFavorite : IMyFavorite
	{
		#region Definition

        #region Contants and vars
	    
		protected IMyFavoriteImpl impl;
		
		private Ixleria.Torlafen.Contacts.Services.Contacts contacts_;

		private NullableBool isPrivate = NullableBool.Null;
		
		private IBasicContact contact;

		private string name;

	    private NullableDateTime _createdDate = NullableDateTime.Null;

		private int _order;

	    #endregion
		#region Constructors
	    
		public MyFavorite()
		{
		}


		/// <summary>
		/// Loads the row eagerly. A null id_Contact gives no contact; otherwise the basic contact
		/// is fetched from the contact services at once. impl stays null, so the property setters
		/// called here write nowhere else.
		/// </summary>
		public MyFavorite(DataRow myFavoriteDataRow)
		{
	        isPrivate = NullableBool.Null;
	        _createdDate = NullableDateTime.Null;
			NullableGuid contactKey =(NullableGuid) Functions.GetValueFromDataRow(myFavoriteDataRow,"id_Contact",typeof(NullableGuid));

			if (contactKey ==NullableGuid.Null)
				this.Contact = null;
			else
				this.Contact =	
					Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(
						new Guid(contactKey.ToString()));
			
			CreatedDate = (DateTime)Functions.GetValueFromDataRow(myFavoriteDataRow,"CreatedDate",typeof(DateTime));
			IsPrivate = (bool )Functions.GetValueFromDataRow(myFavoriteDataRow,"IsPrivate",typeof(bool));
			Name = (string )Functions.GetValueFromDataRow(myFavoriteDataRow,"Name",typeof(string));
            Order = (int)Functions.GetValueFromDataRow(myFavoriteDataRow, "Order", typeof(int));

		}

		protected internal MyFavorite(IMyFavoriteImpl impl)
		{
			this.impl = impl;
		}		
	    #endregion
    #endregion
		#region Properties
		#region Public Properties
		/// <summary>
		/// With impl set, assigning null throws NullReferenceException, because the contact's
		/// Id_Contact is copied into impl.
		/// </summary>
		public IBasicContact Contact
		{
		
			get
			{
				if (contact == null && impl != null)
					contact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(impl.id_Contact);
				return contact;

			}
			set
			{
				contact = value;
				
				if (impl != null)
					impl.id_Contact = contact.Id_Contact;
			}
		}


		/// <summary>
		/// A null name from impl is not cached, so impl is asked again on each read until it
		/// returns a name.
		/// </summary>
		public string Name
		{
			get
			{
				if (name == null && impl != null)
					name = impl.Name;
				return name;
			}
			set
			{
				name = value;
				if (impl != null)
					impl.Name = name;	
			}
		}

		/// <summary>
		/// Not mirrored into impl.
		/// </summary>
		public int Order
		{
			get { return _order; }
			set { _order = value; }
		}

		#endregion
		#region Protected Properties

		/// <summary>
		/// Created on first access and reused after that.
		/// </summary>
		protected Ixleria.Torlafen.Contacts.Services.Contacts contacts
		{
			get
			{
				if (contacts_ == null)
				{
					contacts_ = new Ixleria.Torlafen.Contacts.Services.Contacts();
				}
				return contacts_;
			}
		}
		#endregion
		#endregion

	}
}
