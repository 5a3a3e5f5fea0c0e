// Stand-in for NGUI, the UI kit (not rebuilt): plain components that hold what the scripts set.
// NGUI delivers a tap as a SendMessage to the tapped object; the host does the same.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class TweenScale : MonoBehaviour
{
	public float tweenFactor;

	public void ResetToBeginning() { tweenFactor = 0; }
}

public class UIPlaySound : MonoBehaviour { }
