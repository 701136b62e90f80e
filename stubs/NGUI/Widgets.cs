// Stands in for NGUI's widgets: only the values the game reads and writes. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	// No atlas holds pixel sizes here, so the size stays as it is.
	public void MakePixelPerfect () { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget { }

public class UIAtlas : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public UILabel label;
}

public class UIScrollView : MonoBehaviour { }

public class UIGrid : MonoBehaviour { }
