/// <summary>
/// Converts T to and from a string, loading into a new or existing value.
/// </summary>
public interface PlayerPrefsStringDataSerializer<T>
{
	string Save (T data);
	T Load (string source);
	void Load (string source, ref T data);
}
