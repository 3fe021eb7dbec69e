// Stand-in for uniSWF's loading of exported symbols, namespace pumpkin.swf (uniSWF is not available
// here). A uri "dir/file.swf:Symbol[:frameLabel]" names a symbol in the plain view file
// Application.dataPath + "/Resources/dir/file.swf.xml", which holds names, boxes and frames, no art:
//   <swf>
//     <symbol name="Button" width="80" height="20" frames="2">      a symbol and its own box
//       <label frame="2" name="over"/>                               a frame label
//       <text name="txt" x="4" y="0" width="72" height="20" text="OK" input="false"/>
//     </symbol>
//     <symbol name="Panel" width="200" height="100">
//       <clip name="btn_ok" symbol="Button" x="10" y="70"/>          an instance of a symbol
//       <clip name="box" x="10" y="10" width="20" height="20">       a clip with inline children
//         <clip name="dot" width="4" height="4"/>
//       </clip>
//     </symbol>
//   </swf>
// Attributes of every element: name, x, y, width, height, left, top (the own box's corner,
// default 0,0), scaleX, scaleY, alpha, visible; of clips and symbols: frames. A symbol's clip is
// named after the symbol unless its instance has a name. Unknown files or symbols are logged as
// errors and give an empty clip.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using pumpkin.display;
using pumpkin.text;

namespace pumpkin.swf
{
	static class ViewFile
	{
		static readonly Dictionary<string, XElement> files = new Dictionary<string, XElement>();

		internal static void Build(MovieClip mc, string uri)
		{
			string[] parts = uri.Split(':');
			XElement symbol = parts.Length > 1 ? Symbol(parts[0], parts[1]) : null;
			if (symbol == null)
			{
				Debug.LogError("uniSWF: no symbol for '" + uri + "'");
				return;
			}
			Apply(mc, symbol, parts[0]);
			if (parts.Length > 2) mc.gotoAndStop(parts[2]);
		}

		static XElement Symbol(string file, string name)
		{
			XElement root;
			if (!files.TryGetValue(file, out root))
			{
				string path = Path.Combine(Application.dataPath, "Resources", file + ".xml");
				files[file] = root = File.Exists(path) ? XElement.Load(path) : null;
			}
			return root == null ? null : root.Elements("symbol").FirstOrDefault(s => (string)s.Attribute("name") == name);
		}

		static void Apply(DisplayObject d, XElement e, string file)
		{
			var mc = d as MovieClip;
			string symbol = e.Name == "symbol" ? (string)e.Attribute("name") : (string)e.Attribute("symbol");
			if (mc != null && symbol != null)
			{
				if (e.Name != "symbol")
				{
					XElement s = Symbol(file, symbol);
					if (s != null) Apply(mc, s, file);
					else Debug.LogError("uniSWF: no symbol '" + symbol + "' in '" + file + "'");
				}
				mc.symbolName = symbol;
			}
			d.name = (string)e.Attribute("name") ?? d.name;
			d.x = (float?)e.Attribute("x") ?? d.x;
			d.y = (float?)e.Attribute("y") ?? d.y;
			d.scaleX = (float?)e.Attribute("scaleX") ?? d.scaleX;
			d.scaleY = (float?)e.Attribute("scaleY") ?? d.scaleY;
			d.alpha = (float?)e.Attribute("alpha") ?? d.alpha;
			d.visible = (bool?)e.Attribute("visible") ?? d.visible;
			if (e.Attribute("width") != null || e.Attribute("height") != null)
				d.shape = new Rect((float?)e.Attribute("left") ?? 0, (float?)e.Attribute("top") ?? 0, (float?)e.Attribute("width") ?? 0, (float?)e.Attribute("height") ?? 0);
			var t = d as TextField;
			if (t != null)
			{
				t.text = (string)e.Attribute("text") ?? "";
				t.input = (bool?)e.Attribute("input") ?? false;
			}
			if (mc == null) return;
			mc.frames = System.Math.Max(mc.frames, (int?)e.Attribute("frames") ?? 1);
			foreach (XElement c in e.Elements())
			{
				DisplayObject child = c.Name == "clip" ? new MovieClip() : c.Name == "text" ? new TextField() : null;
				if (child != null)
				{
					Apply(child, c, file);
					mc.addChild(child);
				}
				else if (c.Name == "label")
				{
					int f = (int)c.Attribute("frame");
					mc.labels[(string)c.Attribute("name")] = f;
					mc.frames = System.Math.Max(mc.frames, f);
				}
			}
		}
	}
}
