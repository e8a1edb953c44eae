/*
 * Keeps its items in a list; an index outside the list reads as null instead of throwing, and
 * ToString writes items comma-separated with no spaces, null items as null.
 */
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// A JSON array: child nodes by index.
	/// </summary>
	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : null; }
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		public void Add(JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		public override string ToString()
		{
			var result = new StringBuilder("[");
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0) result.Append(",");
				result.Append(m_List[i] == null ? "null" : m_List[i].ToString());
			}
			return result.Append("]").ToString();
		}
	}
}
