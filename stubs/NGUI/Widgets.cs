// Stand-in for the NGUI plug-in (Tasharen Entertainment, 2.x), written for this project: widgets
// (labels, sprites, textures), atlases and fonts. Nothing is drawn; each widget keeps what is set on it
// in serialized fields (so Instantiate copies it), and its size is its transform's scale times its
// relative size, as in NGUI 2.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public virtual Texture mainTexture
	{
		get { return material != null ? material.mainTexture : null; }
		set { if (material != null) material.mainTexture = value; }
	}

	// Size of the widget relative to its transform's scale (a sprite fills its scale).
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		transform.localPosition = pos;
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] bool mEncoding = true;
	[SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public UIFont font { get { return mFont; } set { mFont = value; } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }
	public UIFont.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

	// Without a material of its own, the label keeps one (its font has none here).
	public override Material material
	{
		get { return mMat != null ? mMat : (mMat = new Material { name = "Label Material" }); }
		set { mMat = value; }
	}

	// The text is printed unwrapped.
	public override Vector2 relativeSize
	{
		get
		{
			if (mFont == null || mFont.size <= 0) return Vector2.one;
			Vector2 v = mFont.CalculatePrintedSize(mText, mEncoding, mSymbols);
			v /= mFont.size;
			return new Vector2(Mathf.Max(v.x, 1f), Mathf.Max(v.y, 1f));
		}
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : mMat; }
		set { mMat = value; }
	}

}

public class UISlicedSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	// The texture set on it is kept by the widget itself, with or without a material.
	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : base.mainTexture; }
		set { mTexture = value; }
	}
}

// An atlas without sprites (its sprites' sizes are not loaded): a sprite fills its scale.
public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] float mPixelSize = 1f;

	public Material spriteMaterial { get { return material; } set { material = value; } }
	public float pixelSize { get { return mPixelSize; } }
}

// A bitmap font. Glyph metrics are not loaded: a glyph's advance is the font size for wide (CJK,
// Hangul, full-width) characters and half of it for the others.
public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { Uncolored }

	[SerializeField] int mSize = 16;

	public int size { get { return mSize; } set { mSize = value; } }

	public float GlyphWidth(char c)
	{
		bool wide = c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
			|| (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6));
		return wide ? mSize : mSize * 0.5f;
	}

	// Length of an encoded color symbol ([RRGGBB] or [-]) at index i, or 0.
	public static int SymbolLength(string text, int i)
	{
		if (text[i] != '[') return 0;
		if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
		if (i + 7 < text.Length && text[i + 7] == ']')
		{
			for (int k = 1; k < 7; k++)
				if (!System.Uri.IsHexDigit(text[i + k])) return 0;
			return 8;
		}
		return 0;
	}

	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float x = 0f, maxX = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '\n') { maxX = Mathf.Max(maxX, x); x = 0f; lines++; continue; }
			int sym = encoding ? SymbolLength(text, i) : 0;
			if (sym > 0) { i += sym - 1; continue; }
			x += GlyphWidth(c);
		}
		maxX = Mathf.Max(maxX, x);
		return new Vector2(maxX, lines * mSize);
	}

	// Wraps the text to lines no wider than maxWidth, breaking at spaces where it can; with
	// maxLineCount > 0 the text stops after that many lines.
	public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return "";
		var lines = new List<string>();
		var line = new StringBuilder();
		float width = 0f;
		int lastSpace = -1;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '\n')
			{
				lines.Add(line.ToString());
				line.Length = 0; width = 0f; lastSpace = -1;
				if (maxLineCount > 0 && lines.Count >= maxLineCount) return string.Join("\n", lines.ToArray());
				continue;
			}
			int sym = encoding ? SymbolLength(text, i) : 0;
			if (sym > 0) { line.Append(text, i, sym); i += sym - 1; continue; }
			float w = GlyphWidth(c);
			if (width + w > maxWidth && line.Length > 0)
			{
				string rest = "";
				if (c != ' ' && lastSpace > 0)
				{
					rest = line.ToString(lastSpace + 1, line.Length - lastSpace - 1);
					line.Length = lastSpace;
				}
				lines.Add(line.ToString().TrimEnd(' '));
				if (maxLineCount > 0 && lines.Count >= maxLineCount) return string.Join("\n", lines.ToArray());
				line.Length = 0;
				line.Append(rest);
				width = rest.Length > 0 ? CalculatePrintedSize(rest, encoding, symbolStyle).x : 0f;
				lastSpace = -1;
				if (c == ' ') continue;
			}
			if (c == ' ') lastSpace = line.Length;
			line.Append(c);
			width += w;
		}
		if (line.Length > 0) lines.Add(line.ToString());
		return string.Join("\n", lines.ToArray());
	}
}
