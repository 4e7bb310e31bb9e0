// Stand-in for the MiniJSON plug-in: JSON text to and from Hashtable, ArrayList, double, string, bool
// and null, with the parsing handed to System.Text.Json.
using System.Collections;
using System.Linq;
using System.Text.Json;

public class MiniJSON
{
	public static string jsonEncode (object json)
	{
		return JsonSerializer.Serialize (json);
	}

	/// <summary>
	/// null when the text is not JSON.
	/// </summary>
	public static object jsonDecode (string json)
	{
		try {
			using (JsonDocument document = JsonDocument.Parse (json))
				return Value (document.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Value (JsonElement element)
	{
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable ();
			foreach (JsonProperty property in element.EnumerateObject ())
				table [property.Name] = Value (property.Value);
			return table;
		case JsonValueKind.Array:
			return new ArrayList (element.EnumerateArray ().Select (Value).ToArray ());
		case JsonValueKind.Number:
			return element.GetDouble ();
		case JsonValueKind.String:
			return element.GetString ();
		case JsonValueKind.True:
		case JsonValueKind.False:
			return element.GetBoolean ();
		default:
			return null;
		}
	}
}
