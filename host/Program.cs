// The host: loads the scene, then reads commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Execute turns each command line into reply text; every reply that is not empty ends in a
/// newline.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene.Load();
		// Reading stops at end of input or at a line that trims to quit; PlayerPrefs are written
		// only after the loop.
		string line;
		while((line = Console.ReadLine()) != null && line.Trim() != "quit") Console.Write(Execute(line));
		PlayerPrefs.Save();
	}

	public static string Execute(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		// "click UI Root/Team" gives command "click" and rest "UI Root/Team"; only the first space
		// splits, so paths may hold spaces.
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		try
		{
			if(command == "show") return Show(rest == "" ? "UI Root" : rest);
			if(command == "click") return Click(rest) + "\n";
			if(command == "call") return Call(rest) + "\n";
			if(command == "wait")
			{
				// "0.5" parses the same on any locale and runs 0.5 × 60 = 30 frames.
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				return "";
			}
		}
		catch(Exception e)
		{
			// Reflection wraps a called method's exception, so the inner one's message is shown; a
			// parse error has no inner one and shows its own.
			return "error: " + (e.InnerException ?? e).Message + "\n";
		}
		return line == "" ? "" : "commands: show [path], click path, call Method arg, arg..., wait seconds, quit\n";
	}

	// Each active object under the path (marked when it is itself inactive) that has a text, a sprite or a button.
	static string Show(string path)
	{
		GameObject go = GameObject.Find(path);
		if(go == null) return "no object " + path + "\n";
		StringBuilder text = new StringBuilder(go.activeInHierarchy ? "" : path + ": (inactive)\n");
		Describe(go.transform, path.Trim('/'), text);
		return text.ToString();
	}

	/// <summary>
	/// Lists the objects that have any of these components. Children whose own flag is off are
	/// skipped along with their subtree, and paths grow as parent/child, e.g. UI Root/HUD/Gold.
	/// </summary>
	static void Describe(Transform t, string path, StringBuilder text)
	{
		string line = "";
		UILabel label = t.GetComponent<UILabel>();
		if(label != null) line += " \"" + label.text.Replace("\r\n", "\\n") + "\" font=" + (label.bitmapFont == null ? "none" : label.bitmapFont.name);
		tk2dTextMesh mesh = t.GetComponent<tk2dTextMesh>();
		if(mesh != null) line += " \"" + mesh.text + "\"";
		UISprite sprite = t.GetComponent<UISprite>();
		if(sprite != null) line += " sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
		SpriteRenderer portrait = t.GetComponent<SpriteRenderer>();
		if(portrait != null) line += " portrait=" + (portrait.sprite == null ? "none" : portrait.sprite.name);
		UIButton button = t.GetComponent<UIButton>();
		if(button != null) line += button.isEnabled ? " [button]" : " [button] (disabled)";
		if(line != "") text.AppendLine(path + ":" + line);
		foreach(Transform child in t)
		{
			if(child.gameObject.activeSelf) Describe(child, path + "/" + child.gameObject.name, text);
		}
	}

	// An NGUI click: refused when the object is inactive, its layer takes no clicks now or its button is off.
	static string Click(string path)
	{
		GameObject go = GameObject.Find(path);
		if(go == null) return "no object " + path;
		UIButton button = go.GetComponent<UIButton>();
		if(!go.activeInHierarchy) return "refused: " + path + " is inactive";
		// An object on layer 5 passes only if bit 32 of the mask is set; with no object named
		// Camera this throws, and Execute replies with an error.
		if((GameObject.Find("Camera").GetComponent<UICamera>().eventReceiverMask & (1 << go.layer)) == 0) return "refused: layer " + go.layer + " takes no clicks now";
		if(button == null) return "refused: " + path + " has no button";
		if(!button.isEnabled) return "refused: the button is off";
		button.OnClick();
		return "clicked " + path;
	}

	// Calls a public UIManager method; arguments: numbers, true/false, enum names, GameObject paths.
	static string Call(string rest)
	{
		int space = rest.IndexOf(' ');
		string name = space < 0 ? rest : rest.Substring(0, space);
		// "Name 3, 2.5" gives name Name and the arguments 3 and 2.5; every comma splits, so no
		// argument can contain one.
		string[] args = space < 0 ? new string[0] : rest.Substring(space + 1).Split(',');
		// Overloads and inherited public methods are tried in GetMethods order; the first whose
		// arguments all convert is invoked, and each missing argument needs a default value.
		foreach(MethodInfo method in typeof(UIManager).GetMethods())
		{
			ParameterInfo[] parameters = method.GetParameters();
			if(method.Name != name || args.Length > parameters.Length) continue;
			object[] values = new object[parameters.Length];
			bool converted = true;
			for(int i = 0; i < parameters.Length && converted; i++)
			{
				values[i] = parameters[i].DefaultValue;
				if(i < args.Length) converted = TryConvert(args[i].Trim(), parameters[i].ParameterType, out values[i]);
				else converted = parameters[i].HasDefaultValue;
			}
			if(!converted) continue;
			object result = method.Invoke(SingletonMono<UIManager>.Instance, values);
			return method.ReturnType == typeof(void) ? "done" : result.ToString();
		}
		return "no UIManager method " + name + " takes those arguments";
	}

	/// <summary>
	/// Only int, float, bool, enum and GameObject parameters are filled, so a string parameter
	/// never matches; enum names are case-sensitive.
	/// </summary>
	static bool TryConvert(string text, Type type, out object value)
	{
		value = null;
		if(type == typeof(int) && int.TryParse(text, out int number)) value = number;
		else if(type == typeof(float) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float real)) value = real;
		else if(type == typeof(bool) && bool.TryParse(text, out bool flag)) value = flag;
		else if(type.IsEnum && Enum.TryParse(type, text, out object member)) value = member;
		else if(type == typeof(GameObject)) value = GameObject.Find(text);
		// A GameObject path that Find cannot resolve yields null and so counts as a failed
		// conversion.
		return value != null;
	}
}
