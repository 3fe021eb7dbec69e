using System.Collections;
using UnityEngine;

/* Helper functions to return the actual width and height of a static 3d text mesh */
public class TextSize
{
	Hashtable dict;	// hashtable containing the width of all char values that have been separately measured	
	private TextMesh textMesh;
	private Renderer renderer;

	public TextSize (TextMesh tm)
	{
		textMesh = tm;
		renderer = tm.renderer;
		dict = new Hashtable();
		
		getSpace();
	}
	
	private void getSpace()
	{
		string origStr = textMesh.text;
		textMesh.text = "a";
		float aWidth = renderer.bounds.size.x;
		textMesh.text = "a a";
		float spaceWidth = renderer.bounds.size.x - (2*aWidth);
		dict.Add (' ', spaceWidth);
		dict.Add ('a', aWidth);
		textMesh.text = origStr;
	}
	

	
	public float GetTextWidth(string s)
	{
		char[] chars = s.ToCharArray();
		float width = 0.0f;
		char c;
		
		string origStr = textMesh.text;
		for(int i=0; i<chars.Length; i++) 
		{
			c = chars[i];
			if (dict.ContainsKey(c))	// if this char i we already measured, just take this width
			{
				width += (float) dict[c];
			}
				
			else
			{	// otherwise measure it and add to the dictionary for future reference
				textMesh.text = "" + c;
				float charWidth = renderer.bounds.size.x;

				dict.Add (c, charWidth);
				width += charWidth;	
			}
		}
		textMesh.text = origStr;
		return width;
	}

	public float width
	{	
		get {return this.GetTextWidth(textMesh.text);}
	}

	public float height
	{
		get {return renderer.bounds.size.y;}
	}
}
