// Stand-in for NGUI's widgets, which no registry serves: the fields that the app's scripts read and
// write, with no drawing.
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";

    /// <summary>The text's size in characters and lines: y is the label's number of lines.</summary>
    public Vector2 relativeSize
    {
        get
        {
            var lines = (text ?? "").Split('\n');
            return new Vector2(lines.Max(l => l.Length), lines.Length);
        }
    }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue;
    public float alpha = 1;
}
