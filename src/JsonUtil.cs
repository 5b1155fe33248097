using Newtonsoft.Json;

/// <summary>
/// JSON for the save data and the ranking answers: public fields by name.
/// </summary>
public class JsonUtil
{
	public static string GetSerialize<T>(T obj)
	{
		return JsonConvert.SerializeObject(obj);
	}

	public static T GetDeserialize<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}
}
