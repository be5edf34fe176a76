/*
 * Sets a text mesh's text and colour, then commits both.
 */
using UnityEngine;

public class TextModel
{
	public void showText(tk2dTextMesh textMesh, Color color, string text)
	{
		textMesh.text = text;
		textMesh.color = color;
		textMesh.Commit();
	}
}
