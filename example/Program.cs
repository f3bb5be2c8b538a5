// The program's start, doing the Unity engine host's part for the game: loads the level named by
// the first argument (Mission1 by default; a second argument is stored as the Language setting),
// then runs one frame for each line of standard input and prints what is on screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Levels.Start(args.Length > 0 ? args[0] : "Mission1", args.Length > 1 ? int.Parse(args[1]) : null);
string line;
while ((line = Console.ReadLine()) != null)
{
	// [count] words: keys held (Q, E, Escape, Mouse0), mouse=X,Y, scroll=F, call=Object.Method[:arg], print.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	int count = 1;
	if (words.Length > 0 && int.TryParse(words[0], out int n))
	{
		count = n;
		words = words[1..];
	}
	bool print = words.Contains("print");
	for (int i = 0; i < count; i++)
	{
		Input.held.Clear();
		Input.scrollWheel = 0f;
		foreach (string word in words)
		{
			if (word.StartsWith("mouse="))
			{
				string[] xy = word[6..].Split(',');
				Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
			}
			else if (word.StartsWith("scroll="))
				Input.scrollWheel = float.Parse(word[7..]);
			else if (word.StartsWith("call="))
			{
				string[] call = word[5..].Split(':', 2);
				int dot = call[0].LastIndexOf('.');
				object arg = call.Length < 2 ? null : int.TryParse(call[1], out int number) ? number : call[1];
				GameObject.Find(call[0][..dot])?.SendMessage(call[0][(dot + 1)..], arg);
			}
			else if (word != "print")
				Input.held.Add(Enum.Parse<KeyCode>(word));
		}
		Engine.Frame();
		if (print) Print();
	}
}
Print();

static void Print()
{
	Console.WriteLine($"frame {Engine.frameCount}, level {Application.loadedLevelName}, timeScale {Time.timeScale}");
	foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
	{
		string shown = "  " + o.name + " " + o.transform.position;
		GUIText guiText = o.GetComponent<GUIText>();
		if (guiText != null) shown += $" \"{guiText.text}\" alpha {guiText.color.a:F2}";
		Text text = o.GetComponent<Text>();
		if (text != null) shown += $" \"{text.text}\"";
		foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string)))
				shown += $" {f.Name}={f.GetValue(b)}";
		Console.WriteLine(shown.Replace("\n", "\\n"));
	}
}
