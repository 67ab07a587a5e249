// Stand-in for 2D Toolkit's tk2dTextMesh (Unikron Software), written for this project.
// It keeps what is set; Commit() takes the text as it would be drawn (at most maxChars characters).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _maxChars = 16;
	internal string committedText = "";
	internal int commitCount;

	public string text { get { return _text; } set { _text = value; } }
	public Color color { get { return _color; } set { _color = value; } }

	public void Commit()
	{
		var t = _text ?? "";
		committedText = t.Length > _maxChars ? t.Substring(0, System.Math.Max(0, _maxChars)) : t;
		commitCount++;
	}
}
