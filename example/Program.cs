// The start. It does Unity's part for the game's scripts: registers the scenes and prefabs
// (Scenes.cs), loads MenusScene, runs frames and turns typed lines into taps.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		Console.WriteLine("Type: <object> <method> [arg] | wait <seconds> | tilt <x> | show [object] | quit");
		string line;
		// The loop ends when ReadLine returns null at the end of input or when Run returns false
		// for quit, and either way control falls through to the save.
		while ((line = Console.ReadLine()) != null && Host.Run(line))
		{
		}
		// The device keeps its storage when the game quits.
		PlayerPrefs.Save();
	}
}

public static class Host
{
	/// <summary>
	/// Register must add MenusScene before LoadLevel asks for it by name, and the five frames run
	/// before the first typed line is read.
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel("MenusScene");
		Frames(5);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>Runs one typed line, then a few frames; false once the line is quit.</summary>
	public static bool Run(string line)
	{
		// Runs of spaces are dropped, so a blank line gives no words and returns true without
		// running any frames.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string arg = words.Length > 1 ? words[1] : null;
		try
		{
			switch (words[0])
			{
				case "quit":
					return false;
				case "wait":
					// Seconds become a whole number of frames at Engine.fixedStep each, rounded.
					// With a step of 0.02, wait 1.5 runs 75 frames. It returns at once, so wait
					// skips the five trailing frames.
					Frames((int)Math.Round(Number(arg) / Engine.fixedStep));
					return true;
				case "tilt":
					Input.acceleration = new Vector3(Number(arg), 0, 0);
					break;
				case "show":
					Show(arg);
					return true;
				default:
					Tap(words[0], arg, words.Length > 2 ? words[2] : null);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentNullException)
		{
			// float.Parse throws ArgumentNullException when wait or tilt has no argument, and
			// FormatException on text such as abc. Both land here, and the five frames after the
			// switch still run.
			Console.WriteLine("Not a number: " + arg);
		}
		Frames(5);
		return true;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>A tap: SendMessage to the active object of that name, the argument made to fit.</summary>
	static void Tap(string objectName, string method, string arg)
	{
		// GameObject.Find returns only active objects, so a tap on an inactive object is reported
		// as missing.
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			Console.WriteLine("No active object named " + objectName);
			return;
		}
		// Each component's class and its bases up to MonoBehaviour are searched, private methods
		// included. The first method of that name that has no parameters, or one parameter the
		// argument converts to, is called. So Carousel UnlockEpisdoe 2 sends the int 2.
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == method))
				{
					ParameterInfo[] parameters = m.GetParameters();
					object value;
					if (parameters.Length == 0)
					{
						target.SendMessage(method);
						return;
					}
					if (parameters.Length == 1 && TryConvert(arg, parameters[0].ParameterType, out value))
					{
						target.SendMessage(method, value);
						return;
					}
				}
		Console.WriteLine(objectName + " has no method " + method + (arg == null ? "" : " taking " + arg));
	}

	static bool TryConvert(string arg, Type type, out object value)
	{
		value = null;
		// Enums parse without regard to case, so fun matches FUN, and a Vector2 takes x,y text
		// such as 3,4.
		try
		{
			// With no argument, a one-parameter method still gets its type's default: 0 for int,
			// false for bool, null for a reference type.
			if (arg == null)
				value = type.IsValueType ? Activator.CreateInstance(type) : null;
			else if (type.IsEnum)
				value = Enum.Parse(type, arg, true);
			else if (type == typeof(Vector2))
				value = new Vector2(Number(arg.Split(',')[0]), Number(arg.Split(',')[1]));
			else
				value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			return true;
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
		{
			// False makes Tap try the next method of that name. A Vector2 argument with no comma,
			// such as 3, ends here through IndexOutOfRangeException.
			return false;
		}
	}

	/// <summary>Prints the active objects under the named one (or every root): labels, sprites, moves, turns.</summary>
	static void Show(string name)
	{
		GameObject start = name == null ? null : GameObject.Find(name);
		if (name != null && start == null)
			Console.WriteLine("No active object named " + name);
		// Without a name every root is printed. For a name that is not found, the message above is
		// printed and the loop runs over an empty array.
		foreach (GameObject root in name == null ? Engine.RootObjects().ToArray() : start ? new[] { start } : new GameObject[0])
			Show(root.transform, 0);
	}

	static void Show(Transform t, int depth)
	{
		// activeSelf is the object's own flag, and returning here skips its whole subtree.
		if (!t.gameObject.activeSelf)
			return;
		string text = new string(' ', depth * 2) + t.name;
		UILabel label = t.GetComponent<UILabel>();
		UISprite sprite = t.GetComponent<UISprite>();
		UIPanel panel = t.GetComponent<UIPanel>();
		if (label)
			text += " \"" + label.text + "\"";
		if (sprite)
			text += " [" + sprite.spriteName + "]";
		// Alpha 0 is how SubMenusManager hides the HUD while leaving it active, so the HUD is
		// still printed here, marked hidden.
		if (panel && panel.alpha == 0)
			text += " (hidden)";
		if (t.localPosition.x != 0 || t.localPosition.y != 0 || t.localPosition.z != 0)
			text += " at " + t.localPosition;
		if (t.eulerAngles.x != 0 || t.eulerAngles.y != 0 || t.eulerAngles.z != 0)
			text += " turned " + t.eulerAngles;
		Console.WriteLine(text);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), depth + 1);
	}
}
