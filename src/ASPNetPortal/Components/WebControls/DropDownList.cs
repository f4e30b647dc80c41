/*
 * Drop-down that keeps each option's HTML attributes across postbacks and renders the options
 * itself. SaveViewState copies each item's attributes into a Hashtable in ViewState, and
 * LoadViewState copies them back onto the restored items. RenderContents writes those attributes
 * on each option tag.
 */
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
	public class DropDownList : System.Web.UI.WebControls.DropDownList
	{
		public DropDownList ()
		{
		}

		protected override void LoadViewState(object savedState) 
		{
			base.LoadViewState(savedState);
			foreach(ListItem li in Items) 
			{
				// The key is built from ClientID, value and text. Two items with the same value
				// and text share one table.
				Hashtable table = ViewState[Page.Server.HtmlEncode(ClientID + li.Value + li.Text)] as Hashtable;
				if(table != null && table.Count > 0) 
				{
					foreach(string key in table.Keys) li.Attributes.Add(key, (string)table[key]);
				}
			}
		}

		/// <summary>
		/// The tables are written before base.SaveViewState, so they are part of the state it
		/// returns.
		/// </summary>
		protected override object SaveViewState() 
		{
			foreach(ListItem li in Items) 
			{
				if(li.Attributes.Count > 0) 
				{
					Hashtable table = new Hashtable();
					foreach (string key in li.Attributes.Keys) table.Add(key, li.Attributes[key]);
					ViewState[Page.Server.HtmlEncode(ClientID + li.Value + li.Text)] = table;
				}
			}
			return base.SaveViewState();
		}

		protected override void RenderContents(HtmlTextWriter writer) 
		{
			ListItemCollection itemsToRender = Items;
			int itemCount = Items.Count;
			bool anySelected = false;
			if(itemCount > 0) 
			{
				for(int itemLoop = 0; itemLoop < itemCount; itemLoop++) 
				{
					ListItem item = itemsToRender[itemLoop];
					writer.WriteBeginTag("option");
					if(item.Selected) 
					{
						// More than one selected item throws instead of rendering.
						if(anySelected) throw new HttpException("Can't multiselect in DropDownList " + ClientID);
						anySelected = true;
						writer.WriteAttribute("selected", "selected", false);
					}
					writer.WriteAttribute("value", item.Value, true);
					if(item.Attributes.Count > 0) 
					{
						foreach (string key in item.Attributes.Keys) writer.WriteAttribute(key, item.Attributes[key], true);
					}
					writer.Write('>');
					HttpUtility.HtmlEncode(item.Text, writer);
					writer.WriteEndTag("option");
					writer.WriteLine();
				}
			}
		}
	}
}
