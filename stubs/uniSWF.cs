// Stand-in for uniSWF (pumpkin.*), which plays the Flash-made UI: no drawing, only the members that the game's scripts,
// the example and the tests call. A MovieClip's display tree comes from blank placeholder art, Art/NAME.swf.txt:
// one line for each clip or text field, with its path, kind, width, height and frames.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

namespace pumpkin.events
{
	public class CEvent
	{
		public object currentTarget;
	}

	public class MouseEvent : CEvent
	{
		public const string MOUSE_UP = "mouseUp", MOUSE_DOWN = "mouseDown", MOUSE_ENTER = "mouseEnter", MOUSE_LEAVE = "mouseLeave";
	}
}

namespace pumpkin.display
{
	public class DisplayObject
	{
		Dictionary<string, Action<CEvent>> listeners = new Dictionary<string, Action<CEvent>> ();
		internal float drawnWidth, drawnHeight;
		public string name;
		public DisplayObjectContainer parent;
		public float x, y, scaleX = 1, scaleY = 1, alpha = 1;
		public bool visible = true, mouseEnabled = true;
		public float width { get { return drawnWidth * scaleX; } }
		public float height { get { return drawnHeight * scaleY; } }

		public void addEventListener (string type, Action<CEvent> listener) { listeners [type] = listeners.GetValueOrDefault (type) + listener; }
		public void removeEventListener (string type, Action<CEvent> listener) { listeners [type] = listeners.GetValueOrDefault (type) - listener; }

		// for the host: a tap, or the pointer passing over without a press, reaches the clip only where it and its parents
		// are shown and take the mouse
		public bool tap (bool press = true)
		{
			for (DisplayObjectContainer p = parent; p != null; p = p.parent)
				if (!p.visible || !p.mouseChildrenEnabled)
					return false;
			if (!visible || !mouseEnabled)
				return false;
			foreach (string type in press ? new[] { MouseEvent.MOUSE_ENTER, MouseEvent.MOUSE_DOWN, MouseEvent.MOUSE_UP, MouseEvent.MOUSE_LEAVE } : new[] { MouseEvent.MOUSE_ENTER, MouseEvent.MOUSE_LEAVE })
				listeners.GetValueOrDefault (type)?.Invoke (new MouseEvent { currentTarget = this });
			return true;
		}
	}

	public class DisplayObjectContainer : DisplayObject
	{
		List<DisplayObject> children = new List<DisplayObject> ();
		public bool mouseChildrenEnabled = true;
		public int numChildren { get { return children.Count; } }

		public DisplayObject addChild (DisplayObject child)
		{
			child.parent = this;
			children.Add (child);
			return child;
		}

		public DisplayObject getChildAt (int index) { return children [index]; }
		public DisplayObject getChildByName (string name) { return children.Find (c => c.name == name); }
	}

	public class Stage : DisplayObjectContainer
	{
	}

	public class MovieClip : DisplayObjectContainer
	{
		public int currentFrame = 1, totalFrames = 1;

		public MovieClip ()
		{
		}

		// "Art/UI01.swf:All": the placeholder art's clips and text fields, each under its parent
		public MovieClip (string symbolName)
		{
			foreach (string line in File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, symbolName.Split (':') [0] + ".txt"))) {
				string[] f = line.Split (' ');
				string[] path = f [0].Split ('/');
				DisplayObject child = f [1] == "text" ? new TextField () : new MovieClip { totalFrames = int.Parse (f [4]) };
				child.name = path [path.Length - 1];
				child.drawnWidth = float.Parse (f [2]);
				child.drawnHeight = float.Parse (f [3]);
				DisplayObjectContainer parent = this;
				for (int i = 0; i < path.Length - 1; i++)
					parent = (DisplayObjectContainer)parent.getChildByName (path [i]);
				parent.addChild (child);
			}
		}

		public void gotoAndStop (int frame) { currentFrame = frame; }
	}
}

namespace pumpkin.text
{
	public class TextField : DisplayObject
	{
		public string text = "";
	}
}

namespace pumpkin.swf
{
	// once added to the camera's object, it is the instance and holds the Stage
	public class MovieClipOverlayCameraBehaviour : MonoBehaviour
	{
		public static MovieClipOverlayCameraBehaviour instance;
		public Stage stage = new Stage ();

		public MovieClipOverlayCameraBehaviour ()
		{
			instance = this;
		}
	}
}
