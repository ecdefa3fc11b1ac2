// Stand-ins for the NGUI widgets the scripts use: state only, nothing is drawn. UIAtlas answers
// a blank placeholder for any sprite name, since the art is missing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int width, height, depth;
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Font trueTypeFont;
}

public class UISlider : MonoBehaviour
{
	public float value = 1;
}

public class UIButton : MonoBehaviour
{
	string mNormalSprite;

	// Setting it also shows the sprite on the button.
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
	public bool isEnabled = true;
}

public class UIGrid : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 320;
}

public class UISpriteData
{
	public int width = 32;
	public int height = 32;
}

public class UIAtlas : MonoBehaviour
{
	public UISpriteData GetSprite(string name) { return new UISpriteData(); }
}

// Tweens keep their settings; nothing moves.
public class UITweener : MonoBehaviour
{
	public void ResetToBeginning() { }

	public void Play() { enabled = true; }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public void SetStartToCurrentValue() { from = transform.position; }
}

public class TweenScale : UITweener
{
	public Vector3 from, to;
}

public class TweenAlpha : UITweener
{
	public float from, to;
}
