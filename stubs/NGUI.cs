// Stand-in for the NGUI kit's label (not NGUI's code): the text and colour that scripts set.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1);
}
