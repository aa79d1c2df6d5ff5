/*
 * Runs one command per line from standard input against the live scene after FenneVelScene.Start
 * builds it. frames advances Engine.Frame N times and keeps a running count. send, hit, speed and
 * steer reach scripts through SendMessage or the car controller's fields, while show and axis
 * print state through the reflective Format. Parse, lookup and index errors print a message or the
 * usage and the loop goes on; any other exception ends the program.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

// The start: Unity's part for FenneVel. Builds the scene, then carries out one command a line from standard input.
const string usage = "commands: frames N | send OBJECT METHOD [true|false] | hit OBJECT | speed X | steer X | show OBJECT | axis NAME";
FenneVelScene.Start();
Console.WriteLine("FenneVel loaded; " + usage);
int frame = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// A line of one word gives no command and falls to the usage text; every command needs at
	// least one argument.
	string command = word.Length > 1 ? word[0] : "";
	try
	{
		switch (command)
		{
			// Checked before the cases below, so with no car chosen these three commands print the
			// hint and never reach them.
			case "hit" or "speed" or "steer" when !FenneVelGame.Instance.player:
				Console.WriteLine("no car chosen yet: send Select Load");
				break;
			case "frames":
				for (int i = int.Parse(word[1]); i > 0; i--, frame++)
				{
					Engine.Frame();
				}
				Console.WriteLine("frame " + frame + ", timeScale " + Time.timeScale);
				break;
			case "send":
				GameObject target = FenneVelScene.Find(word[1]);
				// Three words send no value; a fourth must parse as true or false. The reply reads
				// activeInHierarchy after sending, because SendMessage skips inactive objects.
				target.SendMessage(word[2], word.Length == 3 ? null : bool.Parse(word[3]));
				Console.WriteLine((target.activeInHierarchy ? "sent " : "not sent, inactive: ") + word[2] + " to " + word[1]);
				break;
			case "hit":
				FenneVelGame.Instance.player.SendMessage("OnCollisionEnter", new Collision { gameObject = FenneVelScene.Find(word[1]) });
				Console.WriteLine(FenneVelGame.Instance.player.name + " hit " + word[1] + ", timeScale " + Time.timeScale);
				break;
			case "speed":
				FenneVelGame.Instance.carController.speed = Number(word[1]);
				Console.WriteLine("speed " + word[1]);
				break;
			case "steer":
				foreach (EVP.WheelData wheel in FenneVelGame.Instance.carController.wheelData)
				{
					wheel.steerAngle = Number(word[1]);
				}
				Console.WriteLine("steer angle " + word[1]);
				break;
			case "show":
				FenneVelScene.Find(word[1]);	// says when there is none
				foreach (GameObject go in Engine.objects.Where(o => o.name == word[1]))
				{
					Transform t = go.transform;
					Console.WriteLine(go.name + " active " + go.activeSelf + " position " + Format(t.position) + " rotation " + Format(t.rotation.eulerAngles) + " scale " + Format(t.localScale) + ", timeScale " + Time.timeScale);
					foreach (Component c in go.GetComponents<Component>().Skip(1))
					{
						Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => " " + f.Name + "=" + Format(f.GetValue(c)))));
					}
				}
				break;
			case "axis":
				// AxisExists comes first because an unknown name makes VirtualAxisReference throw
				// KeyNotFoundException, which the catch does not take.
				Console.WriteLine(CrossPlatformInputManager.AxisExists(word[1]) ? word[1] + " " + Format(CrossPlatformInputManager.VirtualAxisReference(word[1]).GetValue) : "no axis " + word[1]);
				break;
			default:
				Console.WriteLine(usage);
				break;
		}
	}
	catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
	{
		Console.WriteLine(e is IndexOutOfRangeException ? usage : e.Message);
	}
}

static float Number(string text)
{
	return float.Parse(text, CultureInfo.InvariantCulture);
}

// Objects by name, numbers rounded, lists and plain values field by field
static string Format(object value)
{
	// Null and destroyed objects both test false and print none; live ones print only their name,
	// so printing never recurses through references.
	if (value == null || value is UnityEngine.Object)
	{
		UnityEngine.Object o = value as UnityEngine.Object;
		return o ? o.name : "none";
	}
	if (value is float f)
	{
		return f.ToString("0.###", CultureInfo.InvariantCulture);
	}
	// Strings are enumerable chars, so they are kept out of this branch.
	if (value is IEnumerable list && !(value is string))
	{
		return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
	}
	if (value is string || value.GetType().IsPrimitive)
	{
		return value + "";
	}
	// Structs print their public instance fields: a Vector3 gives (0 1 -6), while a Quaternion,
	// whose only field is internal, gives ().
	return "(" + string.Join(" ", value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => Format(f.GetValue(value)))) + ")";
}
