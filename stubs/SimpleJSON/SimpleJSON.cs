// Stand-in for the SimpleJSON library: a small replacement. Nodes read by a missing key are
// empty and are created, nested too, when assigned. Files are JSON text, parsed through
// System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[string key]
		{
			// Even a plain node reads a missing key as a JSONLazyCreator; unlike SimpleJSON, no ==
			// is defined here, so that creator never compares equal to null.
			get { return new JSONLazyCreator(this, key); }
			set { }
		}

		public virtual string Value
		{
			get { return string.Empty; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public int AsInt
		{
			get { int number; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0; }
			set { SetRaw(value.ToString(CultureInfo.InvariantCulture)); }
		}

		public float AsFloat
		{
			get { float number; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0f; }
			set { SetRaw(value.ToString("R", CultureInfo.InvariantCulture)); }
		}

		public bool AsBool
		{
			// Only the exact text "true" reads as true; SimpleJSON parses the value as a bool and
			// otherwise counts any non-empty text as true.
			get { return Value == "true"; }
			set { SetRaw(value ? "true" : "false"); }
		}

		/// <summary>
		/// Stores a number or boolean, written to JSON without quotes.
		/// </summary>
		protected virtual void SetRaw(string text)
		{
		}

		public static implicit operator JSONNode(string text)
		{
			return new JSONData(text, false);
		}

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}

		public static JSONNode Parse(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return FromElement(document.RootElement);
			}
		}

		public static JSONNode LoadFromFile(string fileName)
		{
			return Parse(File.ReadAllText(fileName));
		}

		static JSONNode FromElement(JsonElement element)
		{
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					JSONClass table = new JSONClass();
					foreach (JsonProperty property in element.EnumerateObject()) {
						table[property.Name] = FromElement(property.Value);
					}
					return table;
				case JsonValueKind.String:
					return new JSONData(element.GetString(), false);
				default:
					return new JSONData(element.GetRawText(), true);
			}
		}
	}

	public class JSONClass : JSONNode
	{
		readonly List<string> keys = new List<string>();
		readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get { return items.ContainsKey(key) ? items[key] : new JSONLazyCreator(this, key); }
			set {
				if (!items.ContainsKey(key)) {
					keys.Add(key);
				}
				items[key] = value;
			}
		}

		public override int Count
		{
			get { return keys.Count; }
		}

		public string GetKey(int index)
		{
			return keys[index];
		}

		public void SaveToFile(string fileName)
		{
			// Writes JSON text, where SimpleJSON's SaveToFile writes its own binary format;
			// LoadFromFile here reads that text back.
			File.WriteAllText(fileName, ToString());
		}

		public override string ToString()
		{
			StringBuilder text = new StringBuilder("{");
			foreach (string key in keys) {
				if (text.Length > 1) {
					text.Append(',');
				}
				text.Append(JsonSerializer.Serialize(key)).Append(':').Append(items[key].ToString());
			}
			return text.Append('}').ToString();
		}
	}

	public class JSONData : JSONNode
	{
		string data;
		bool raw;

		public JSONData(string data, bool raw)
		{
			this.data = data;
			this.raw = raw;
		}

		public override string Value
		{
			get { return data; }
			set { data = value; raw = false; }
		}

		protected override void SetRaw(string text)
		{
			data = text;
			raw = true;
		}

		public override string ToString()
		{
			return raw ? data : JsonSerializer.Serialize(data);
		}
	}

	/// <summary>
	/// What a missing key reads as: empty, and added to its parent once something is assigned.
	/// </summary>
	public class JSONLazyCreator : JSONNode
	{
		readonly JSONNode parent;
		readonly string key;

		public JSONLazyCreator(JSONNode parent, string key)
		{
			this.parent = parent;
			this.key = key;
		}

		public override JSONNode this[string childKey]
		{
			get { return new JSONLazyCreator(this, childKey); }
			set {
				JSONClass table = new JSONClass();
				table[childKey] = value;
				parent[key] = table;
			}
		}

		public override string Value
		{
			get { return string.Empty; }
			set { parent[key] = new JSONData(value, false); }
		}

		protected override void SetRaw(string text)
		{
			parent[key] = new JSONData(text, true);
		}

		public override string ToString()
		{
			return string.Empty;
		}
	}
}
