// Stand-in for uniSWF's TextField, namespace pumpkin.text (uniSWF is not available here): a
// container without children (as Widget.dumpHierarchy implies) holding text in lines of a fixed
// 20 px height; scrollV is the first shown line (1-based), maxScrollV the last value that still
// fills the box. An input field takes typed characters (backspace deletes; Enter and Return are
// not inserted, the field is single-line for typing).
using System;
using System.Linq;
using UnityEngine;
using pumpkin.display;

namespace pumpkin.text
{
	public class TextField : DisplayObjectContainer
	{
		const float LineHeight = 20f;

		internal bool input;
		string m_Text = "";
		int m_ScrollV = 1;

		public Color colorTransform = Color.white;

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int scrollV { get { return Math.Max(1, Math.Min(m_ScrollV, maxScrollV)); } set { m_ScrollV = value; } }
		public int maxScrollV { get { return Math.Max(1, lines.Length - shownLines + 1); } }

		string[] lines { get { return m_Text.Split('\n'); } }
		int shownLines { get { return Math.Max(1, (int)(shape.height / LineHeight)); } }

		internal string shownText() { return string.Join("\n", lines.Skip(scrollV - 1).Take(shownLines)); }

		internal void typeChar(char c)
		{
			if (!input || c == '\n' || c == '\r') return;
			if (c == '\b') { if (m_Text.Length > 0) m_Text = m_Text.Substring(0, m_Text.Length - 1); }
			else m_Text += c;
		}
	}
}
