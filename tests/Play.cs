using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example on a new install (fresh PlayerPrefs and singletons) and plays it
/// with the example's commands.
/// </summary>
public abstract class Play : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();

	protected Play()
	{
		foreach (Type type in new Type[] { typeof(GameManager), typeof(PlayerModel), typeof(Levels), typeof(BusinessLevels), typeof(Snipers) }) {
			type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		typeof(NativeScript).GetField("firstObject", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		((HashSet<GameObject>)typeof(Engine).GetField("kept", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		Engine.quitRequested = false;
		Time.timeScale = 1;
		Time.time = 0;
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Program.start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>
	/// Runs the commands, one a line, and returns what they printed.
	/// </summary>
	protected string play(string commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in commands.Split('\n')) {
			Program.run(line);
		}
		return output.ToString().Substring(from);
	}

	protected static bool shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// The text of the shown label or text mesh.
	/// </summary>
	protected static string text(string name)
	{
		GameObject gameObject = GameObject.Find(name);
		UILabel label = gameObject.GetComponent<UILabel>();
		return label != null ? label.text : gameObject.GetComponent<TextMesh>().text;
	}

	protected static List<GameObject> enemies()
	{
		return Engine.activeObjects().FindAll(gameObject => gameObject.tag == "Enemy");
	}

	/// <summary>
	/// The animator's state: walk 0, fire 1, look 2, die 3, aim 5, run 6.
	/// </summary>
	protected static int state(GameObject enemy)
	{
		return enemy.GetComponent<Animator>().GetInteger("state");
	}

	/// <summary>
	/// Runs frames of a tenth of a second until the condition holds, at most the given seconds, and
	/// returns what they printed.
	/// </summary>
	protected string waitFor(Func<bool> condition, float seconds)
	{
		string printed = "";
		for (float waited = 0; waited < seconds && !condition(); waited += 0.1f) {
			printed += play("frames 1 0.1");
		}
		return printed;
	}

	/// <summary>
	/// From the menu to the level with 500 rounds of the free rifle; a contract is bought first.
	/// </summary>
	protected string start(string page, int nexts = 0)
	{
		Snipers.instance.find("SVD").setAmmoCount(500);
		string commands = "click " + page + "\n";
		for (int i = 0; i < nexts; i++) {
			commands += "click Next\n";
		}
		if (page == "Contracts") {
			commands += "click Buy\n";
		}
		return play(commands + "click Play\nclick Start\nframes 1");
	}

	protected string startMission(int index)
	{
		PlayerModel.instance.setAchievedLevel(index);
		return start("Campaign");
	}

	/// <summary>
	/// Hits the given number of living enemies, waiting for each to come.
	/// </summary>
	protected string hit(int times, string part = "body")
	{
		string printed = "";
		for (int i = 0; i < times && !vp_TimeUtility.Paused; i++) {
			waitFor(() => enemies().Exists(enemy => state(enemy) != 3), 10);
			printed += play("hit " + part);
		}
		return printed;
	}
}
