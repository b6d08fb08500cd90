using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads the news kept on the device: news_&lt;language&gt;.txt under persistentDataPath, one news a
/// line, fields split by ';':
///
///     id;title;text;image;onetime;reload;prizes
///
/// image is a picture file beside it (may be empty); onetime and reload are 0 or 1; prizes are
/// key=value pairs split by ',', where a value written with '+' adds to the saved value and one
/// without replaces it, e.g. "gold=+5,missiles=+1". No file gives no news.
/// </summary>
public class NewsLoader : MonoBehaviour {

	public List<News> LoadFromDisk() {
		List<News> news = new List<News>();
		string file = Path.Combine(Application.persistentDataPath, "news_" + LoadLanguage.language + ".txt");
		if (!File.Exists(file)) {
			return news;
		}
		foreach (string line in File.ReadAllLines(file)) {
			string[] fields = line.Split(';');
			if (fields.Length < 7) {
				continue;
			}
			News item = new News { ID = fields[0], Title = fields[1], Text = fields[2], Img = loadImage(fields[3]),
				OneTime = fields[4] == "1", ReloadScene = fields[5] == "1", Prizes = new List<Prize>() };
			foreach (string prize in fields[6].Split(',')) {
				string[] keyvalue = prize.Split('=');
				if (keyvalue.Length == 2) {
					item.Prizes.Add(new Prize { Key = keyvalue[0].Trim(), Value = int.Parse(keyvalue[1]), IsAccumulative = keyvalue[1].Trim().StartsWith("+") });
				}
			}
			news.Add(item);
		}
		return news;
	}

	private Texture loadImage(string image) {
		string file = Path.Combine(Application.persistentDataPath, image);
		if (image == string.Empty || !File.Exists(file)) {
			return null;
		}
		Texture2D tex = new Texture2D(2, 2);
		tex.LoadImage(File.ReadAllBytes(file));
		tex.name = image;
		return tex;
	}
}
