// Stand-in for the NGUI toolkit's widgets: plain holders of what a reader would see, with only the
// members that the game's scripts and the host call. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public int depth;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Font trueTypeFont;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public bool isEnabled = true;
}

public class UIScrollView : MonoBehaviour
{
}

/// <summary>Lays its children out in a column, in order, on the Update after repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
	public bool repositionNow;

	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		return list;
	}

	public void AddChild(Transform child)
	{
		child.parent = transform;
	}

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		List<Transform> children = GetChildList();
		for (int i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(0f, -i * cellHeight, 0f);
	}
}

/// <summary>The typed value is shown by its label.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string defaultText;

	public string value
	{
		get { return label.text; }
		set { label.text = value; }
	}
}

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
}

/// <summary>Fades its widget in; with nothing drawn, the end value is set at once.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float to = 1f;

	public void PlayForward()
	{
		GetComponent<UIWidget>().color.a = to;
	}
}
