using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene and builds the objects that the scripts look up by name; what
// the scripts log is kept in log.
public abstract class SceneTest
{
	protected StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Host.Reset();
		Console.SetOut(log);
	}

	protected static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		if (parent != null)
		{
			g.transform.parent = parent.transform;
		}
		return g;
	}

	// A 256 by 128 texture centred on its viewport position.
	protected static GUITexture Texture(string name, GameObject parent = null, float x = 0.5f, float y = 0.5f)
	{
		GUITexture t = Make(name, parent, x, y).AddComponent<GUITexture>();
		t.pixelInset = new Rect(-128, -64, 256, 128);
		return t;
	}

	protected static void Run(float seconds, float frame = 0.1f)
	{
		for (int i = (int)Math.Round(seconds / frame); i > 0; i--)
		{
			Host.Frame(frame);
		}
	}

	protected static void Press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.buttonDown = 0;
		Host.Frame(0.1f);
	}

	protected static void Press(GUITexture t)
	{
		Rect r = t.GetScreenRect();
		Press(r.x + r.width / 2, r.y + r.height / 2);
	}
}
