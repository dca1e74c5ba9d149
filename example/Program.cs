// The start: does Unity's part for the game's scripts. It builds the menu scene at launch, and a
// level's scene when the scripts load it, runs frames, delivers the player's clicks and hits and
// shows the screen as text. Commands come one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Seconds of one frame. Engine.frame multiplies it by Time.timeScale, so while the game is
	/// paused (timeScale 0) a frame adds no game time.
	/// </summary>
	public const float frameTime = 0.02f;

	public static void Main()
	{
		start();
		string line;
		// The loop stops at the end of input, when ReadLine gives null and run is never called, or
		// once run returns false after a quit.
		while ((line = Console.ReadLine()) != null && run(line)) {
		}
		// Preferences reach the file only here, after the loop ends; an exception that escapes
		// Main skips this.
		PlayerPrefs.Save();
	}

	public static void start()
	{
		// Scenes must be registered first, because loadScene looks up "menu" in Engine.scenes.
		// loadScene only runs Awake, so the frame that follows runs Start on the new scripts.
		Scenes.register();
		Engine.loadScene("menu");
		Engine.frame(frameTime);
	}

	/// <summary>
	/// Runs one command; false once the game quits. A click or a hit is followed by a frame.
	/// </summary>
	public static bool run(string line)
	{
		// With a limit of 2, "frames 10 0.5" splits into "frames" and "10 0.5", so the argument
		// keeps its own spaces.
		string[] words = line.Trim().Split(new char[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "":
				return true;
			case "click":
				click(argument);
				break;
			case "frames":
				string[] numbers = argument.Split(' ');
				// The invariant culture reads "0.5" the same under any locale. Text that is not a
				// number throws, and run does not catch it.
				float seconds = numbers.Length > 1 ? float.Parse(numbers[1], CultureInfo.InvariantCulture) : frameTime;
				// "frames 0" or a negative count runs no frame, and a quit during the frames stops
				// the rest.
				for (int i = int.Parse(numbers[0]); i > 0 && !Engine.quitRequested; i--) {
					Engine.frame(seconds);
				}
				break;
			case "hit":
				// Any argument but "head", the empty one included, becomes "body".
				hit(argument == "head" ? "head" : "body");
				break;
			case "show":
				show();
				break;
			case "load":
				// Checked here because loadScene indexes Engine.scenes directly and would throw on
				// an unknown name.
				if (!Engine.scenes.ContainsKey(argument)) {
					Console.WriteLine("no scene \"" + argument + "\" (menu, level1, training)");
					break;
				}
				Engine.loadScene(argument);
				Engine.frame(frameTime);
				break;
			case "quit":
				Engine.quitRequested = true;
				break;
			default:
				Console.WriteLine("unknown command: " + words[0] + " (click NAME, frames N [SECONDS], hit [head|body], show, load SCENE, quit)");
				break;
		}
		// Scripts can also set quitRequested through Application.Quit during any frame the command
		// ran.
		return !Engine.quitRequested;
	}

	private static void click(string name)
	{
		// Buttons come in hierarchy order, and the first with the name wins. Any object under an
		// inactive parent is never listed.
		foreach (Button button in Engine.activeComponents<Button>()) {
			if (button.name == name) {
				button.target.SendMessage(button.message);
				Engine.frame(frameTime);
				return;
			}
		}
		Console.WriteLine("no button \"" + name + "\" is shown");
	}

	private static List<GameObject> enemies()
	{
		return Engine.activeObjects().FindAll(gameObject => gameObject.tag == "Enemy");
	}

	private static List<GameObject> livingEnemies()
	{
		// Animator state 3 is the pose that show prints as "die"; a state that was never set reads
		// 0.
		return enemies().FindAll(enemy => enemy.GetComponent<Animator>().GetInteger("state") != 3);
	}

	/// <summary>
	/// The player's shot: in a level it takes a round of the selected rifle (training needs none)
	/// and hits the next living enemy in the head or the body.
	/// </summary>
	private static void hit(string part)
	{
		if (vp_TimeUtility.Paused) {
			Console.WriteLine("the game is paused");
			return;
		}
		// A round is used only when the player object is in the scene and the level's goal is not
		// training.
		if (GameObject.Find("AdvancedPlayerMobile") != null && GameManager.instance.getCurrentLevel().goalType != "training") {
			Sniper rifle = Snipers.instance.getByIndex(GameManager.instance.selectedSniperID);
			// With an empty rifle no enemy is hit and no frame runs.
			if (rifle.getAmmoCount() < 1) {
				GameManager.instance.ammoFinished();
				return;
			}
			rifle.setAmmoCount(rifle.getAmmoCount() - 1);
		}
		List<GameObject> living = livingEnemies();
		if (living.Count == 0) {
			Console.WriteLine("the shot hits no enemy");
		} else {
			Console.WriteLine("hit " + living[0].name + " in the " + part);
			// The target is the first living enemy in hierarchy order.
			living[0].SendMessage("hitMessage", part);
		}
		Engine.frame(frameTime);
	}

	private static void show()
	{
		foreach (GameObject gameObject in Engine.activeObjects()) {
			UILabel label = gameObject.GetComponent<UILabel>();
			TextMesh textMesh = gameObject.GetComponent<TextMesh>();
			if (label != null) {
				// White is not printed, so a red label ends " in colour (1.00, 0.00, 0.00)".
				string colour = string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", label.color.r, label.color.g, label.color.b);
				Console.WriteLine("label " + gameObject.name + ": " + label.text + (colour == "(1.00, 1.00, 1.00)" ? "" : " in colour " + colour));
			}
			if (textMesh != null) {
				Console.WriteLine("text " + gameObject.name + ": " + textMesh.text);
			}
		}
		foreach (string text in GUI.texts) {
			// GUI.texts is cleared at the start of each frame, so this shows only what OnGUI drew
			// in the last one.
			Console.WriteLine("gui: " + text.Trim().Replace("\n", " | "));
		}
		List<string> buttons = new List<string>();
		foreach (Button button in Engine.activeComponents<Button>()) {
			buttons.Add(button.name);
		}
		Console.WriteLine("buttons: " + string.Join(", ", buttons));
		// Indexed by the Animator's "state": 3 gives "die", and -1 or 7 prints "freeze".
		string[] poses = { "walk", "fire", "look", "die", "state 4", "aim", "run" };
		foreach (GameObject enemy in enemies()) {
			int state = enemy.GetComponent<Animator>().GetInteger("state");
			Vector3 position = enemy.transform.position;
			Console.WriteLine("enemy " + enemy.name + ": " + (state >= 0 && state < poses.Length ? poses[state] : "freeze") + " at ("
				+ (int)Math.Round(position.x) + ", " + (int)Math.Round(position.y) + ", " + (int)Math.Round(position.z) + ")");
		}
		GameObject player = GameObject.Find("AdvancedPlayerMobile");
		if (player != null) {
			vp_FPPlayerDamageHandler health = player.GetComponent<vp_FPPlayerDamageHandler>();
			// The "0.##" format prints 75.5 as "75.5" and 100 as "100".
			Console.WriteLine("health: " + health.m_CurrentHealth.ToString("0.##", CultureInfo.InvariantCulture) + " of " + health.MaxHealth.ToString("0.##", CultureInfo.InvariantCulture));
		}
		PlayerModel wallet = PlayerModel.instance;
		Console.WriteLine("wallet: money " + wallet.getMoney() + ", gold " + wallet.getGold() + ", kits " + wallet.getAids() + ", armor " + wallet.getArmory());
	}
}
