/*
 * Carries a field's string value, value type id, order and DynamicFieldEditor mode as event data,
 * set once by the constructor and exposed only through getters.
 */
using System;

namespace ASPNetPortal.DesktopModules.Customization
{
	public class DynamicFieldEditorEventArgs: EventArgs
	{
    #region Constructor

    protected String _value;
    protected int valueTypeId;
		protected int order;
		protected DynamicFieldEditor.ModeTypes mode;

		/// <summary>
		/// Stores each argument without checks, so a null value or any integer passes through
		/// unchanged to the properties.
		/// </summary>
		public DynamicFieldEditorEventArgs(String __value, Int32 _valueTypeId, Int32 _order, DynamicFieldEditor.ModeTypes _mode) 
		{
      _value = __value;
      valueTypeId  = _valueTypeId;
      order = _order;
			mode = _mode;
		}

    #endregion

    #region Properties
    public int Order
    {
      get { return order; }
    }
    
    public String Value
    {
      get { return _value; }
    }

    public int ValueTypeId
    {
      get{return valueTypeId;}
    }

		public DynamicFieldEditor.ModeTypes Mode
		{
      get{return mode;}
		}

    #endregion
	}
}
