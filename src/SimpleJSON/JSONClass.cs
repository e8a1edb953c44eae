using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// A JSON object: named child nodes in the order they were added. A missing key reads as null.
	/// </summary>
	public class JSONClass : JSONNode
	{
		private readonly List<KeyValuePair<string, JSONNode>> m_Dict = new List<KeyValuePair<string, JSONNode>>();

		public override JSONNode this[string aKey]
		{
			get
			{
				foreach (var pair in m_Dict)
				{
					if (pair.Key == aKey) return pair.Value;
				}
				return null;
			}
			set
			{
				m_Dict.RemoveAll(pair => pair.Key == aKey);
				m_Dict.Add(new KeyValuePair<string, JSONNode>(aKey, value));
			}
		}

		public override string ToString()
		{
			var result = new StringBuilder("{");
			foreach (var pair in m_Dict)
			{
				if (result.Length > 1) result.Append(",");
				result.Append("\"").Append(Escape(pair.Key)).Append("\":").Append(pair.Value == null ? "null" : pair.Value.ToString());
			}
			return result.Append("}").ToString();
		}
	}
}
