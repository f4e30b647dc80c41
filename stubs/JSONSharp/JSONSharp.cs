// Stand-in for the JSONSharp library, written from its one caller (YearMonthCombo): a JSON string value and
// a JSON array of values, each written as JSON text by ToString().
using System.Collections;
using System.Text;

namespace JSONSharp
{
	public abstract class JSONValue
	{
	}
}

namespace JSONSharp.Values
{
	public class JSONStringValue : JSONValue
	{
		private readonly string value;

		public JSONStringValue(string value)
		{
			this.value = value;
		}

		public override string ToString()
		{
			StringBuilder json = new StringBuilder("\"");
			foreach (char c in value)
			{
				if (c == '"' || c == '\\')
					json.Append('\\').Append(c);
				else if (c < ' ' || c == '<' || c == '>')
					json.AppendFormat("\\u{0:x4}", (int)c);
				else
					json.Append(c);
			}
			return json.Append('"').ToString();
		}
	}
}

namespace JSONSharp.Collections
{
	public class JSONArrayCollection : JSONValue
	{
		private readonly ArrayList values = new ArrayList();

		public void Add(JSONValue value)
		{
			values.Add(value);
		}

		public override string ToString()
		{
			StringBuilder json = new StringBuilder("[");
			for (int i = 0; i < values.Count; i++)
				json.Append(i == 0 ? "" : ",").Append(values[i]);
			return json.Append(']').ToString();
		}
	}
}
