// Stand-in for 2D Toolkit's tk2dTextMesh (Unikron Software), written for this project.
// It keeps what is set; nothing is drawn, so Commit() has no mesh to build.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;

	public string text { get { return _text; } set { _text = value; } }
	public Color color { get { return _color; } set { _color = value; } }

	public void Commit() { }
}
