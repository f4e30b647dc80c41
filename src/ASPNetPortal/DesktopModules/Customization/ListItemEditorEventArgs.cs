/*
 * Carries one list item's text value, integer key, active flag and editor mode as event data; the
 * constructor sets them and read-only properties expose them.
 */
using System;
namespace ASPNetPortal.DesktopModules.Customization
{
    public class ListItemEditorEventArgs : EventArgs
    {
        protected string _value;
        protected int key;
        protected bool isActive;
        protected ListItemEditor.ModeTypes mode;
        /// <summary>
        /// Arguments are stored as given, with no checks, so a null value comes back from Value as
        /// null.
        /// </summary>
        public ListItemEditorEventArgs(string __value, int _key, bool _isActive, ListItemEditor.ModeTypes _mode)
        {
            _value = __value;
            key = _key;
            isActive = _isActive;
            mode = _mode;
        }
        public bool IsActive
        {
            get { return isActive; }
        }
        public string Value
        {
            get { return _value; }
        }
        public int Key
        {
            get { return key; }
        }
        public ListItemEditor.ModeTypes Mode
        {
            get { return mode; }
        }
    }
}
