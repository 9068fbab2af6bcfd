// Stand-in for the ES2 save library (not served by NuGet): keeps each file's tags on disk as JSON
// in the working folder and reads them back as the type asked.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class ES2
{
	public static void Save<T>(T data, string identifier)
	{
		string file = identifier.Split('?')[0];
		Dictionary<string, JsonElement> tags = Read(file);
		tags[Tag(identifier)] = JsonSerializer.SerializeToElement(data);
		File.WriteAllText(file, JsonSerializer.Serialize(tags));
	}

	public static T Load<T>(string identifier)
	{
		return Read(identifier.Split('?')[0])[Tag(identifier)].Deserialize<T>();
	}

	public static bool Exists(string identifier)
	{
		string file = identifier.Split('?')[0];
		return File.Exists(file) && (!identifier.Contains("?") || Read(file).ContainsKey(Tag(identifier)));
	}

	private static string Tag(string identifier)
	{
		return identifier.Substring(identifier.IndexOf("tag=") + 4);
	}

	private static Dictionary<string, JsonElement> Read(string file)
	{
		return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
	}
}
