// Stand-in for Microsoft.Web.UI.WebControls.CssCollection of the IE WebControls add-on: an ordered
// set of CSS properties that the tree and tab items carry as their styles.
using System;
using System.Collections;
using System.Web.UI;

namespace Microsoft.Web.UI.WebControls
{
	public class CssCollection
	{
		private ArrayList names = new ArrayList();
		private Hashtable values = new Hashtable(StringComparer.OrdinalIgnoreCase);

		public CssCollection()
		{
		}

		/// <summary>Reads "name:value;name:value".</summary>
		public CssCollection(string cssText)
		{
			if (cssText == null)
				return;
			foreach (string part in cssText.Split(';'))
			{
				int colon = part.IndexOf(':');
				if (colon > 0)
					Add(part.Substring(0, colon).Trim(), part.Substring(colon + 1).Trim());
			}
		}

		public CssCollection(CssStyleCollection style)
		{
			foreach (string name in style.Keys)
				Add(name, style[name]);
		}

		public string this[string name]
		{
			get { return (string) values[name]; }
			set { Add(name, value); }
		}

		/// <summary>Sets a property; a name already present keeps its place and takes the new value.</summary>
		public void Add(string name, string value)
		{
			if (!values.ContainsKey(name))
				names.Add(name);
			values[name] = value;
		}

		/// <summary>Copies the properties of source; one already present is replaced only when overwrite.</summary>
		public void Merge(CssCollection source, bool overwrite)
		{
			if (source == null)
				return;
			foreach (string name in source.names)
				if (overwrite || !values.ContainsKey(name))
					Add(name, (string) source.values[name]);
		}

		public string CssText
		{
			get
			{
				System.Text.StringBuilder text = new System.Text.StringBuilder();
				foreach (string name in names)
					text.Append(name).Append(':').Append(values[name]).Append(';');
				return text.ToString();
			}
		}

		public override string ToString()
		{
			return CssText;
		}
	}
}
