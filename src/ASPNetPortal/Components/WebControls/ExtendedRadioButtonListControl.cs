/*
 * Radio button list that names a related property and a related control. The control is looked up
 * in the parent's control collection.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNetPortal.Components.WebControls;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// Represents extanded radiobuttonlist.
	/// </summary>
	public class ExtendedRadioButtonListControl:RadioButtonList
	{	
		private string _relatedProperty;
		private string _relatedControlIds;

        public string RelatedProperty
        {
			get 
			{ 
				// A null or empty value throws on read, not on assignment.
				if (_relatedProperty == null || _relatedProperty == "")
					throw new Exception("No property assigned.");
				return _relatedProperty; 
			}
			set { _relatedProperty = value; }
        }

        public string RelatedControlIds
        {
			get { return _relatedControlIds; }
			set { _relatedControlIds = value; }
        }

        public WebControl RelatedControl
        {
			// A missing control gives null. A control that is not a WebControl throws an
			// InvalidCastException.
			get {return (WebControl)Parent.FindControl(RelatedControlIds);}
        }

        public ExtendedRadioButtonListControl()
        {		
        }
	}
}
