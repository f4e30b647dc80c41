using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using ASPNetPortal;
using Talteria.CRM.Core.Localization;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// Check box that enables or disables other controls.
	/// </summary>
	[ToolboxData("<{0}:CheckBox runat=server></{0}:CheckBox>"), 
		Designer(typeof(ContentRotatorDesigner)),
		ParseChildren(false),
		ToolboxBitmap(typeof(CheckBox), "Icons.CheckBox.bmp"),
		ControlBuilder(typeof(CheckBoxControlBuilder))]
	public class CheckBox : System.Web.UI.WebControls.CheckBox
	{
		/// <summary>
		/// Filled from markup children by AddParsedSubObject; each entry names a control whose
		/// state follows this check box.
		/// </summary>
		private CheckBoxItemCollection _items = new CheckBoxItemCollection();

		/// <summary>
		///		Contains objects objects of type binded to auto post back functionality.
		/// </summary>
		public CheckBoxItemCollection Items
		{
			get { return _items; }
		}

		private bool _EnableClientChanging = true;
		private string _Text = string.Empty;

		 /// Gets or sets the text associated  with this CheckBox.
		public override string Text
		{
			get { return base.Text; }
			// Text is localized on assignment, so the getter returns the translated string, not
			// the assigned one.
			set	{base.Text = Translator.ReturnLocString(value);}		
		}

		/// <summary>
		/// Enables or disables immediate calling of client change functions.
		/// This needs to be set to false if this control is inside other
		/// control that uses client state changing itself.
		/// </summary>
		public bool EnableClientChanging
		{
			get{return this._EnableClientChanging;}
			set{this._EnableClientChanging = value;}
		}

		protected override void AddParsedSubObject(object obj) 
		{
			// Markup children other than Item, such as literal text, are dropped.
			if (obj is Item)
			{
				_items.Add(obj);
			}
		}

		/// <summary>
		/// See base method for details.
		/// </summary>
		protected override void CreateChildControls() 
		{
			// Items are added to Controls so they belong to the control tree before rendering.
			IEnumerator denumerator = _items.GetEnumerator();
			while(denumerator.MoveNext())
				this.Controls.Add((Item)denumerator.Current);
		}

		protected override void OnPreRender(EventArgs e)
		{
			// At least one Item is required; a check box without targets fails at PreRender.
			if(this.Items.Count == 0)
				throw new Exception("Changed controls were not specified.");

			// A disabled check box leaves its targets as they are and registers no script.
			if(this.Enabled) //ignores change on disabled control
			{
				//looping through child objects
				foreach(Item item in this.Items)
				{
					//Calls method that finds one controls and
					//sets his enabled/disabled state.
					ChangeStateOfChangedControl(item.ChangedControl,
									item.EnableChangedControl, item.ClearDestinationFields);
				}
    
			}
			base.OnPreRender (e);
		}
	
		protected override void Render(HtmlTextWriter output) 
		{
			// Ensures the Item children exist before the base renders.
			this.EnsureChildControls();
			base.Render(output);
		}

	
		/// <summary>
		/// Recursively finds a control from id on the page.
		/// </summary>
		/// <param name="ControlId">Control id.</param>
		/// <param name="TopControl">Control object.</param>
		/// <returns></returns>
		private Control GetControlFromPageById(string ControlId, Control TopControl)
		{
			if(TopControl.ID==ControlId || TopControl.ClientID == ControlId)
				return TopControl;
			else if(TopControl.HasControls())
			{
				Control Ctr;
				foreach(Control ctrl in TopControl.Controls)
				{
					Ctr = GetControlFromPageById(ControlId, ctrl);
					if(Ctr != null)
						return Ctr;
				}
				return null;
			}
			else return null;
		}

		/// <summary>
		/// Registered under one fixed key, so the function is emitted once per page for all check
		/// boxes that use it.
		/// </summary>
		private void EnebleClientStateChanging()
		{
			if(this.Enabled == false) //if the server control is disabled doesn't enable client state changing
				return;
			System.Text.StringBuilder script = new System.Text.StringBuilder();
			script.Append("\n<script type='text/javascript'>\n");
			script.Append("// <![CDATA[\n");
			script.Append("  <!--\n");
			script.Append("function __ChangeFormFieldState(SourceControlId,FormId,ChangedControlId,EnableChangedControl, clearDestinationFields)\n");
			script.Append("{\n");
			script.Append("var DisableElement = true;");
			script.Append("var SourceControl = document.all.item(SourceControlId);\n");
			script.Append("var ChangedControl = document.all.item(ChangedControlId);\n");
			script.Append("var parentChangedControl = ChangedControl.parentElement;\n");
			// The target is enabled when the box is checked with EnableChangedControl true, or
			// unchecked with it false; otherwise it is disabled.
			script.Append("if(SourceControl.checked && EnableChangedControl)\n");
			script.Append("{\n");
			script.Append("  DisableElement = false;\n");
			script.Append("}\n");
			script.Append("if((!SourceControl.checked) && (!EnableChangedControl))\n");
			script.Append("{\n");
			script.Append("  DisableElement = false;\n");
			script.Append("}\n");
			// A SPAN parent is disabled as a whole. A DIV target disables every descendant and,
			// when clearing is requested, empties inputs and text areas and resets selects to the
			// first option.
			script.Append("if(parentChangedControl.tagName == 'SPAN')\n");
			script.Append("{\n");
			script.Append("  parentChangedControl.disabled = DisableElement;\n");
			script.Append("}\n");
			script.Append("else if(ChangedControl.tagName == 'DIV')");
			script.Append("{\n");
			script.Append("  for(i = 0; i < ChangedControl.all.length; i++)");
			script.Append("  {\n");
			script.Append("    ChangedControl.all.item(i).disabled = DisableElement;\n");
			script.Append("    if(DisableElement == true && clearDestinationFields == true)\n");
			script.Append("    {\n");
			script.Append("      var fieldTagName = ChangedControl.all.item(i).tagName;\n");
			script.Append("      if(fieldTagName == 'TEXTAREA' || fieldTagName == 'INPUT')\n");
			script.Append("      {\n");
			script.Append("        ChangedControl.all.item(i).value = '';\n");
			script.Append("      }\n");
			script.Append("      else if(fieldTagName == 'SELECT')\n");
			script.Append("      {\n");
			script.Append("        ChangedControl.all.item(i).selectedIndex = 0;\n");
			script.Append("      }\n");
			script.Append("    }\n");
			script.Append("  }\n");
			script.Append("  ChangedControl.disabled = DisableElement;\n");
			script.Append("}\n");
			script.Append("else\n");
			script.Append("{\n");
			script.Append("  ChangedControl.disabled = DisableElement;\n");
			script.Append("}\n");
			script.Append("}\n");
			script.Append("// ]]>\n");
			script.Append("// -->\n");
			script.Append("</script>\n");
			this.Page.RegisterStartupScript("CustomControlClientScriptForCheckBox", script.ToString());
		}

		/// <summary>
		/// Dependent on state of current(this) control sets state of other control.
		/// </summary>
		/// <param name="ChangedControlName">Control which state will be changed.</param>
		/// <param name="EnableChangedControlIfSourceChecked">Enables changed control when source check box is checked.</param>
		/// <param name="clearDestinationControl">Clears destination array when source control is checked.</param>
		private void ChangeStateOfChangedControl(string ChangedControlName, bool EnableChangedControlIfSourceChecked, bool clearDestinationControl)
		{
			bool set_postBack = false;
			bool false_postBack = true;
			// Searched from the Page by ID or ClientID; an unknown name throws. Only WebControl
			// targets are changed.
			Control ctrl = GetControlFromPageById(ChangedControlName, this.Page);
			if(ctrl == null)
				throw new Exception("Control " + ChangedControlName + " not found.");
			bool enableChangedControl = false;
			//setting
			if(ctrl is WebControl)
			{
				WebControl Ctrl = (WebControl)ctrl;
				// Server rule matches the client script: enabled when checked with the flag true,
				// or unchecked with the flag false.
				if(this.Checked==true)
					if(EnableChangedControlIfSourceChecked == true)
						enableChangedControl = true;
				if(this.Checked==false)
					if(EnableChangedControlIfSourceChecked == false)
						enableChangedControl = true;
				
				//if changed control is panel
				if(ctrl.GetType().Name.ToLower() == "panel")
				{
					// Panel detection compares only the type name "panel". Only direct WebControl
					// children are switched, not deeper ones.
					if(ctrl.HasControls())
					{
						foreach(Control child in ctrl.Controls)
							if(child is WebControl)
								((WebControl)child).Enabled = enableChangedControl;
					}
					Ctrl.Enabled = enableChangedControl;
				}
				else
				{
					Ctrl.Enabled = enableChangedControl;
				}
				if(_EnableClientChanging)
				{
					this.AutoPostBack |= set_postBack;
					EnebleClientStateChanging();
					// Appended once per Item, so one click updates every target in order; the two
					// flags are written as JavaScript literals true or false.
					string clientCall = "__ChangeFormFieldState('" + this.ClientID
						+ "','" + Ctrl.Parent.ClientID + "','" + Ctrl.ClientID + "',"
						+ EnableChangedControlIfSourceChecked.ToString().ToLower()+","+clearDestinationControl.ToString().ToLower()
						+");";
					if(this.Attributes["onclick"] == null || this.Attributes["onclick"].IndexOf(clientCall) < 0)
						this.Attributes["onclick"] += clientCall;
				}
				else
				{
					// Without client changing, every click posts back so the server recomputes the
					// target states.
					this.AutoPostBack |= false_postBack;
				}
			}
		}
	}
}
