// Stand-in for UnityEngine.TextAsset (Unity 4 engine): the text and bytes of a .txt/.json/.bytes asset.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset() : this("", new byte[0]) { }

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_bytes = bytes ?? new byte[0];
		}

		public byte[] bytes { get { return m_bytes; } }

		public string text { get { return Decode(m_bytes); } }

		/// <summary>UTF-8 text without a byte-order mark.</summary>
		internal static string Decode(byte[] data)
		{
			int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(data, start, data.Length - start);
		}

		public override string ToString() { return text; }
	}
}
