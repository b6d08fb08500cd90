// Stand-in for 2D Toolkit's tk2dTextMesh: keeps state, draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int _textureGradient;
	string shown = "";

	/// <summary>The set text; it is shown once Commit is called.</summary>
	public string text { get => _text; set => _text = value ?? ""; }
	public Color color { get => _color; set => _color = value; }
	public Vector3 scale { get => _scale; set => _scale = value; }
	public int textureGradient { get => _textureGradient; set => _textureGradient = value; }

	/// <summary>Makes the set text the shown one, and logs "[name] text" when that changes it.</summary>
	public void Commit()
	{
		if (shown == _text) return;
		shown = _text;
		Debug.Log("[" + name + "] " + shown);
	}

	/// <summary>Half a unit a character, one unit a line, times scale; anchored at the upper left.</summary>
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? "").Split('\n');
		int longest = 0;
		foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
		Vector3 size = new Vector3(longest * 0.5f * _scale.x, lines.Length * _scale.y, 0f);
		return new Bounds(new Vector3(size.x / 2f, -size.y / 2f, 0f), size);
	}
}
