/*
 * Adds a two-step client-side check to an HTML button before it posts back. In OnPreRender, if
 * ClientSideFunction is set, two script blocks are registered and onclick is pointed at the first.
 * The first block evaluates ClientSideFunction and, only when it is true, calls the second. The
 * second evaluates SecondClientSideFunction and posts back with "Yes" or "No". RaisePostBackEvent
 * reads that argument, stores it in str and raises ServerClick only for "Yes".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
    /// <summary>
    ///		Html button that runs two client side functions before posting back.
    /// </summary>
    [ToolboxData("<{0}:ButtonExtended runat=server></{0}:ButtonExtended>")]
    public class ButtonExtended : System.Web.UI.HtmlControls.HtmlButton, IPostBackEventHandler
    {
        #region Declaration
		/// <summary>
		/// Trimmed by the setter and then inserted verbatim into generated JavaScript as an
		/// expression, so it must be valid script such as confirm('Save?').
		/// </summary>
		private string _ClientSideFunction = null;
		private string _SecondClientSideFunction = null;
		/// <summary>
		/// Holds "Y" or "N" from the last postback handled by RaisePostBackEvent.
		/// </summary>
		public string str;
		#endregion
		#region Properties
		public string ClientSideFunction
		{
			get	
			{
				return _ClientSideFunction;
			}	
			set
			{
				_ClientSideFunction = value;
				if(value != null)
					_ClientSideFunction = value.Trim();
			}	
		}
		public string SecondClientSideFunction
		{
			get	
			{
				return _SecondClientSideFunction;
			}	
			set
			{
				_SecondClientSideFunction = value;
				if(value != null)
					_SecondClientSideFunction = value.Trim();
			}	
		}
		/// <summary>
		/// Only the first letter is checked, so "Yes" gives "Y" and raises ServerClick. A null,
		/// empty or "No" argument gives "N" and raises no event.
		/// </summary>
		public virtual void RaisePostBackEvent(string eventArgument) 
        {
            if(eventArgument != null && eventArgument.Length > 0 && eventArgument[0].ToString()=="Y") 
            {
				str = "Y";
                OnServerClick(EventArgs.Empty);
            }
			else
				str = "N";
        }
		#endregion

		protected override void OnPreRender(System.EventArgs e)
		{
            // If only SecondClientSideFunction is set, no script is registered and onclick is left
            // as it was.
            if (_ClientSideFunction != null && _ClientSideFunction != string.Empty)
			{
                // Render client functions;
			    RenderClientFunctions();

				// Set client properties
				Attributes.Remove("onclick");
				// The first generated function always returns false, which cancels the button's
				// own action. A postback can then come only from the second function.
				Attributes.Add("onclick",
					"return ClientSideFunctionIxleriaButton_" + ClientID + "();");
			}
			
			// These are added on every render, whether or not the client functions are set.
			Attributes.Add("onmouseover",AdditionalAppSettings.OnMouseOverColorForButton);
			Attributes.Add("onmouseout",AdditionalAppSettings.OnMouseOutColorForButton);

			base.OnPreRender (e);
		}

		private void RenderClientFunctions() 
		{
			string strScript  = "\n<script language=\"JavaScript\">\n";
			strScript += "<!--\n";
			strScript += "function ClientSideFunctionIxleriaButton_"+ this.ClientID + "()\n";
			strScript += "{\n";
			// For example, "confirm('Save?')" becomes if(confirm('Save?')==true).
			strScript += " if("+ _ClientSideFunction +"==true)\n";
			strScript += " {\n";
			strScript += " SecondClientSideFunctionIxleriaButton_" + this.ClientID + "()\n";
			strScript += " }\n";
			strScript += "return false;\n";
			strScript += "}\n";
			strScript += "//-->\n";
			strScript += "</script>\n";
			// The key includes ClientID, so each button registers its own pair of functions.
			Page.RegisterClientScriptBlock("ClientSideFunctionIxleriaButton_"+this.ClientID,strScript);

			string strScript1 = "\n<script language=\"JavaScript\">\n";
			strScript1 += "<!--\n";
			strScript1 += "function SecondClientSideFunctionIxleriaButton_"+ this.ClientID + "()\n";
			strScript1 += "{\n";
			strScript1 += " if("+ _SecondClientSideFunction +"==true)\n";
			strScript1 += " {\n";
			// Both branches post back and differ only in the argument, which RaisePostBackEvent
			// reads.
			strScript1 += " " + Page.GetPostBackEventReference(this, "Yes") + "\n";
			strScript1 += " return true;\n";
			strScript1 += " }\n";
			strScript1 += " " + Page.GetPostBackEventReference(this, "No") + "\n";
			strScript1 += " return true;\n";
			strScript1 += "}\n";
			strScript1 += "//-->\n";
			strScript1 += "</script>\n";
			Page.RegisterClientScriptBlock("SecondClientSideFunctionIxleriaButton_"+this.ClientID,strScript1);
    
		}
	}
}
