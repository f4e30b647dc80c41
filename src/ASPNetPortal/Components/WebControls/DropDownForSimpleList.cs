/*
 * Drop-down bound to an IListItem array that shows each item's Value and uses its Key as the
 * integer option value. DataBind may insert a blank "-1" option and then selects the option
 * matching SelectedKey. Every option value must parse as Int32.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixleria.Core.Customization;
using Ixleria.Core.Customization.Lists;
using ListItem = System.Web.UI.WebControls.ListItem;

namespace ASPNetPortal.Components.WebControls
{
	using System;

	[ToolboxData("<{0}:DropDownForSimpleList runat=\"server\"> </{0}:DropDownForSimpleList>")]
	public class DropDownForSimpleList : System.Web.UI.WebControls.DropDownList
	{
		protected bool required = false;
		protected int selectedKey = -1;
		protected bool isSelectedKeySet = false;
		
		public DropDownForSimpleList() : base()
		{
			DataTextField="Value";
			DataValueField="Key";

		}

		public IListItem[] DataSource
		{
			get { return ((IListItem[])base.DataSource); }
			set { base.DataSource = value; }
		}
	
		public bool Required
		{
			get {return required;}
			set	{required = value;}
		}
	

		/// <summary>
		/// Before a key is set, this reads the selected option. After a set, it returns the stored
		/// key until the next DataBind clears the flag.
		/// </summary>
		public int SelectedKey
		{	
			get
			{	
				
				if(!isSelectedKeySet && SelectedItem != null)
					return Convert.ToInt32(SelectedItem.Value);
				else
					return selectedKey;
			}
			set
			{
				selectedKey = value;
				isSelectedKeySet = true;
			}
		}
		
		public override void DataBind()
		{
			base.DataBind ();
			
			isSelectedKeySet = false;
			

			// With the default key of -1 and Required false, this blank option ends up selected.
			if(!Required)
			{
				ListItem li = new ListItem(String.Empty,(-1).ToString());
				Items.Insert(0,li);
			}

			foreach(ListItem li in Items)
			{
				int v = Convert.ToInt32(li.Value);
				if(v == selectedKey)
					li.Selected = true;
					else
					li.Selected = false;
			}
		}
	}
}
