/*
 * Holds a JSON scalar as text and writes it either as quoted, escaped text (both ToString forms
 * ignore the prefix) or in a tagged binary form.
 */
using System.IO;

namespace SimpleJSON
{
	public class JSONData : JSONNode
	{
		private string m_Data;
		public JSONData(string aData)
		{
			m_Data = aData;
		}
		public JSONData(float aData)
		{
			AsFloat = aData;
		}
		public JSONData(double aData)
		{
			AsDouble = aData;
		}
		public JSONData(bool aData)
		{
			AsBool = aData;
		}
		public JSONData(int aData)
		{
			AsInt = aData;
		}

		public override string Value
		{
			get { return m_Data; }
			set { m_Data = value; }
		}
		public override string ToString()
		{
			return "\"" + Escape(m_Data) + "\"";
		}
		public override string ToString(string aPrefix)
		{
			return "\"" + Escape(m_Data) + "\"";
		}
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			// Tries int, float, double, then bool in turn, using a scratch node: a type is chosen
			// only when setting that typed value on the scratch node yields text equal to m_Data,
			// so the first exact match wins.
			var tmp = new JSONData("");
			tmp.AsInt = AsInt;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.IntValue);
				aWriter.Write(AsInt);
				return;
			}
			tmp.AsFloat = AsFloat;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.FloatValue);
				aWriter.Write(AsFloat);
				return;
			}
			tmp.AsDouble = AsDouble;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.DoubleValue);
				aWriter.Write(AsDouble);
				return;
			}

			tmp.AsBool = AsBool;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.BoolValue);
				aWriter.Write(AsBool);
				return;
			}
			// Text that matches no typed form is written with the plain value tag.
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}
}
