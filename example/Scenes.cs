/*
 * Registers builders for the menu scene and the two game scenes, and each builder fills a scene
 * with objects, components and field values. Engine.loadScene runs a builder while it is loading,
 * and Engine.wake does nothing during that time, so Awake reaches the new scripts only after the
 * whole scene exists and every field set here is already in place. Buttons link the scenes' parts:
 * each Button names a target object and a message, and SendMessage matches the message against
 * method names exactly. buildGame reads GameManager's current level, so that level must be chosen
 * before "level1" or "training" loads.
 */
using UnityEngine;

/// <summary>
/// Builds the menu scene and the game scene the way their scene files hold them: named objects
/// with their scripts and the inspector's values.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The dictionary indexer replaces any earlier entry, so calling this again is harmless.
	/// "level1" and "training" share one builder, and buildGame tells them apart only through the
	/// level GameManager reports.
	/// </summary>
	public static void register()
	{
		Engine.scenes["menu"] = buildMenu;
		Engine.scenes["level1"] = buildGame;
		Engine.scenes["training"] = buildGame;
	}

	/// <summary>
	/// new GameObject(name) adds the object to Engine.roots, and the parent setter moves it from
	/// there into the parent's children. activeSelf is set directly rather than through SetActive,
	/// so no wake runs here.
	/// </summary>
	private static GameObject create(string name, GameObject parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		if (parent != null) {
			gameObject.transform.parent = parent.transform;
		}
		gameObject.activeSelf = active;
		return gameObject;
	}

	/// <summary>
	/// A UILabel on its own object; the text defaults to empty for labels that their script fills
	/// later.
	/// </summary>
	private static UILabel label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel label = create(name, parent, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Returns the object rather than the Button, so scripts can hold it and show or hide it. The
	/// target may be null and set afterwards, as pack does.
	/// </summary>
	private static GameObject button(string name, GameObject parent, GameObject target, string message, bool active = true)
	{
		GameObject gameObject = create(name, parent, active);
		Button button = gameObject.AddComponent<Button>();
		button.target = target;
		button.message = message;
		return gameObject;
	}

	/// <summary>
	/// Next and Previous target the page itself, so the page's own script receives them, while
	/// "back" goes to the controller. Receivers match names by exact case, so "Next" and "back"
	/// must match their methods as written.
	/// </summary>
	private static void pageButtons(GameObject page, GameObject controller)
	{
		button("Next", page, page, "Next");
		button("Previous", page, page, "Previous");
		button("Back", page, controller, "back");
	}

	private static GameObject icons(GameObject page, out GameObject run, out GameObject survive, out GameObject attack)
	{
		run = label("RunIcon", page, "[run]").gameObject;
		survive = label("SurviveIcon", page, "[survive]").gameObject;
		attack = label("AttackIcon", page, "[attack]").gameObject;
		return label("WavesIcon", page, "[waves]").gameObject;
	}

	/// <summary>
	/// Built in every scene; the objects are plain roots, so the next scene load destroys them
	/// unless they are kept.
	/// </summary>
	private static void dressing()
	{
		create("GUI_FPS").AddComponent<GUI_FPS>();
		create("Debuger").AddComponent<Debuger>().guiMode = true;
	}

	/// <summary>
	/// With inScene false, the enemy is a prefab outside Engine.roots, so it is never updated or
	/// found and serves only as a template for the spawners' fields. The tag is what
	/// FindGameObjectWithTag("Enemy") matches.
	/// </summary>
	private static GameObject enemy(string name, GameObject parent, bool inScene)
	{
		GameObject enemy = inScene ? create(name, parent) : Engine.prefab(name);
		enemy.tag = "Enemy";
		enemy.AddComponent<Animator>();
		MoveScript move = enemy.AddComponent<MoveScript>();
		// MoveScript multiplies these by Time.deltaTime, so they are units per second: 1 for
		// walking and 3 for running.
		move.walkSpeed = 1;
		move.runSpeed = 3;
		EnemyGunRenderHelper gunHelper = enemy.AddComponent<EnemyGunRenderHelper>();
		// For a prefab, create first puts Gun into roots, and the parent setter then takes it out
		// again, so the gun stays outside the scene with its enemy.
		gunHelper.gun = create("Gun", enemy);
		gunHelper.walkPosition = new Vector3(0.3f, 1, 0.1f);
		gunHelper.walkRotation = new Vector3(60, 0, 0);
		gunHelper.aimPosition = new Vector3(0.2f, 1.4f, 0.3f);
		gunHelper.firePosition = new Vector3(0.2f, 1.4f, 0.4f);
		// With vp_Shooter's default firingRate of 1, this gives at most one shot a second, and
		// against the player's default health of 1 it takes roughly twenty hits to kill.
		enemy.AddComponent<vp_Shooter>().damage = 0.05f;
		// The box spans height 0 to 2 and is 0.5 deep on each side. vp_Shooter's muzzle sits 1.2
		// ahead, so its ray starts outside the shooter's own box.
		Collider collider = enemy.AddComponent<Collider>();
		collider.center = new Vector3(0, 1, 0);
		collider.size = new Vector3(1, 2, 1);
		return enemy;
	}

	/// <summary>
	/// Only the header, MainMenu, MenuEnemy and MenuSnipers start active. The submenus are built
	/// with active set to false, and their scripts wake only when they are first shown.
	/// </summary>
	private static void buildMenu()
	{
		GameObject controllerObject = create("MenuController");
		ButtonController controller = controllerObject.AddComponent<ButtonController>();
		create("NativeScript").AddComponent<NativeScript>();

		MenuHeaderScript header = create("Header").AddComponent<MenuHeaderScript>();
		header.armory = label("Armor", header.gameObject);
		header.aids = label("Kits", header.gameObject);
		header.gold = label("Gold", header.gameObject);
		header.money = label("Money", header.gameObject);

		controller.mainMenu = create("MainMenu");
		label("Title", controller.mainMenu, "SNIPER").gameObject.AddComponent<ColorChangeScript>();
		button("Campaign", controller.mainMenu, controllerObject, "campaignButtonClick");
		button("Contracts", controller.mainMenu, controllerObject, "businessButtonClick");
		button("Training", controller.mainMenu, controllerObject, "trainingButtonClick");
		button("Market", controller.mainMenu, controllerObject, "marketsButtonClick");
		button("Equip", controller.mainMenu, controllerObject, "equipButtonClick");
		button("Exit", controller.mainMenu, controllerObject, "exitButtonClick");

		controller.menuEnemy = create("MenuEnemy");
		// The two soldiers stand at x = 3 and x = 6, 10 ahead; MenuEnemy sits at the origin, so
		// these world positions equal their local ones.
		for (int i = 1; i <= 2; i++) {
			GameObject soldier = enemy("Menu Soldier " + i, controller.menuEnemy, true);
			soldier.transform.position = new Vector3(3 * i, 0, 10);
			MenuEnemyScript script = soldier.AddComponent<MenuEnemyScript>();
			script.buddyFeelRadius = 10;
			script.walkTime = 3;
			script.lookArroundTime = 3;
			script.fireTime = 2;
			script.aimTime = 2;
			script.deadViewTime = 3;
		}

		controller.menuSnipers = create("MenuSnipers");
		controller.menuSnipers.AddComponent<MenuSnipersScript>();
		// These labels are hidden, but MenuSnipersScript's Awake registers every child, hidden or
		// not, in this order, and it runs because its parent is active.
		foreach (string rifle in new string[] { "SVD", "QBU-88", "SVD Pro", "MK12", "SV-98", "Dragunov" }) {
			label(rifle, controller.menuSnipers, "[" + rifle + " model]", false);
		}

		controller.campaignMenu = create("CampaignMenu", null, false);
		CampaignMenuScript campaign = controller.campaignMenu.AddComponent<CampaignMenuScript>();
		campaign.title = label("MissionTitle", controller.campaignMenu);
		campaign.description = label("Description", controller.campaignMenu);
		campaign.goalType = label("GoalType", controller.campaignMenu);
		campaign.lockObject = label("Lock", controller.campaignMenu, "[lock]").gameObject;
		campaign.lockedButton = label("Locked", controller.campaignMenu, "Locked").gameObject;
		// Sends the same message as the main menu's Equip button.
		campaign.playButton = button("Play", controller.campaignMenu, controllerObject, "equipButtonClick");
		campaign.wavesLevelIcon = icons(controller.campaignMenu, out campaign.runLevelIcon, out campaign.surviveLevelIcon, out campaign.attackLevelIcon);
		pageButtons(controller.campaignMenu, controllerObject);

		controller.businessMenu = create("ContractsMenu", null, false);
		BusinessMenuScript business = controller.businessMenu.AddComponent<BusinessMenuScript>();
		business.price = label("Price", controller.businessMenu);
		business.possibleEarnings = label("Earnings", controller.businessMenu);
		business.description = label("Description", controller.businessMenu);
		business.time = label("Duration", controller.businessMenu);
		// The contracts page handles "buy" in lower case, while the market and equip pages use
		// "Buy".
		business.buyButton = button("Buy", controller.businessMenu, controller.businessMenu, "buy");
		business.lockImage = label("Lock", controller.businessMenu, "[lock]").gameObject;
		business.lockButton = label("Locked", controller.businessMenu, "Locked").gameObject;
		// As a child of Locked, the timer is shown and hidden along with it, because
		// activeInHierarchy follows the parents.
		business.lockTimer = label("LockTimer", business.lockButton).gameObject.AddComponent<BusinessMenuTimerScript>();
		business.lockTimer.businessMenu = business;
		business.playButton = button("Play", controller.businessMenu, controllerObject, "equipButtonClick");
		business.noMoneyButton = label("NoMoney", controller.businessMenu, "Not enough money").gameObject;
		business.wavesLevelIcon = icons(controller.businessMenu, out business.runLevelIcon, out business.surviveLevelIcon, out business.attackLevelIcon);
		pageButtons(controller.businessMenu, controllerObject);

		controller.trainingMenu = create("TrainingMenu", null, false);
		TrainingMenuScript training = controller.trainingMenu.AddComponent<TrainingMenuScript>();
		training.title = label("Rifle", controller.trainingMenu);
		training.zoomType = label("Zoom", controller.trainingMenu);
		training.clipSize = label("Clip", controller.trainingMenu);
		training.accuracy = label("Accuracy", controller.trainingMenu);
		button("Start", controller.trainingMenu, controllerObject, "startButtonClick");
		pageButtons(controller.trainingMenu, controllerObject);

		controller.marketMenu = create("MarketMenu", null, false);
		MarketMenuScript market = controller.marketMenu.AddComponent<MarketMenuScript>();
		market.snipersPage = create("RiflesPage", controller.marketMenu);
		market.title = label("Rifle", market.snipersPage);
		market.zoomType = label("Zoom", market.snipersPage);
		market.clipSize = label("Clip", market.snipersPage);
		market.accuracy = label("Accuracy", market.snipersPage);
		// Unlike pageButtons, the rifle page's Next and Previous target the market menu object
		// rather than the page.
		market.buyButton = button("Buy", market.snipersPage, controller.marketMenu, "Buy");
		market.boughtText = label("Bought", market.snipersPage, "Bought").gameObject;
		button("Next", market.snipersPage, controller.marketMenu, "Next");
		button("Previous", market.snipersPage, controller.marketMenu, "Previous");
		market.armoryPage = create("ArmorPage", controller.marketMenu, false);
		// The arguments are money, gold, armor and kits, so "3 armor" costs 2 gold and gives 3
		// armor.
		pack("1 armor", market.armoryPage, 1500, 0, 1, 0);
		pack("3 armor", market.armoryPage, 0, 2, 3, 0);
		market.aidsPage = create("KitsPage", controller.marketMenu, false);
		pack("1 kit", market.aidsPage, 500, 0, 0, 1);
		pack("5 kits", market.aidsPage, 1000, 1, 0, 5);
		button("Rifles", controller.marketMenu, controller.marketMenu, "openSnipersPage");
		button("Armor", controller.marketMenu, controller.marketMenu, "openArmoryPage");
		button("First aid", controller.marketMenu, controller.marketMenu, "openAidsPage");
		button("Back", controller.marketMenu, controllerObject, "back");

		controller.equipMenu = create("EquipMenu", null, false);
		EquipMenuScript equip = controller.equipMenu.AddComponent<EquipMenuScript>();
		equip.title = label("Rifle", controller.equipMenu);
		equip.zoomType = label("Zoom", controller.equipMenu);
		equip.clipSize = label("Clip", controller.equipMenu);
		equip.accuracy = label("Accuracy", controller.equipMenu);
		equip.messageText = label("Message", controller.equipMenu);
		equip.ammoAmmount = label("Ammo", controller.equipMenu);
		equip.ammoPrice = label("AmmoPrice", controller.equipMenu);
		equip.ammoPackageAmmount = 10;
		equip.startButton = button("Start", controller.equipMenu, controllerObject, "startButtonClick");
		equip.addArmorButton = button("Add armor", controller.equipMenu, controller.equipMenu, "addArmor");
		equip.armorAdded = label("ArmorAdded", controller.equipMenu, "Armor added", false).gameObject;
		button("Buy ammo", controller.equipMenu, controller.equipMenu, "Buy");
		pageButtons(controller.equipMenu, controllerObject);

		// Hidden at start, like the submenus.
		controller.loadingMenu = create("LoadingMenu", null, false);
		label("Loading", controller.loadingMenu, "Loading...");
		dressing();
	}

	/// <summary>
	/// A pack of the market, with its price and what it gives, bought by its button.
	/// </summary>
	private static void pack(string name, GameObject page, int money, int gold, int armory, int aids)
	{
		// The pack's own object is its target, and that object exists only after button returns,
		// so the target is passed as null and set on the next line. "Pay" then reaches
		// PaymentController on the same object.
		GameObject packObject = button(name, page, null, "Pay");
		packObject.GetComponent<Button>().target = packObject;
		PaymentController payment = packObject.AddComponent<PaymentController>();
		payment.money = money;
		payment.gold = gold;
		payment.armory = armory;
		payment.aids = aids;
		// For "5 kits" this shows "5 kits: 1000$ 1 gold".
		label(name + " price", page, name + ": " + money + "$ " + gold + " gold");
	}

	/// <summary>
	/// The level's scene: the player at the start, the HUD's buttons, spawners with enemies fit for
	/// the level's goal type and, for run levels, the positions the runners make for.
	/// </summary>
	private static void buildGame()
	{
		Level level = GameManager.instance.getCurrentLevel();
		GameObject player = create("AdvancedPlayerMobile");
		player.tag = "Player";
		player.layer = 30;
		// Uses the same box as the enemies. When vp_Shooter's Linecast hits it, the hit finds
		// vp_FPPlayerDamageHandler on this object and applies the damage.
		Collider playerCollider = player.AddComponent<Collider>();
		playerCollider.center = new Vector3(0, 1, 0);
		playerCollider.size = new Vector3(1, 2, 1);
		player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<vp_FPPlayerDamageHandler>();
		PlayerScript playerScript = player.AddComponent<PlayerScript>();
		playerScript.sitDownDeltaY = 0.8f;
		playerScript.FPSCamera = create("FPSCamera", player);
		playerScript.healthLabelTitle = create("HealthLabel", player).AddComponent<TextMesh>();
		playerScript.healthLabelTitle.text = "Health";
		playerScript.menuBar = create("MenuBar", player, false).AddComponent<TextMesh>();
		playerScript.menuBar.text = "0";

		button("SitButton", null, player, "sitDown");
		button("StandButton", null, player, "sitDown");
		playerScript.aidsButton = button("Kits", null, player, "useAids").AddComponent<TextMesh>();
		// vp_FPPlayerDamageHandler finds this object by the name "RootUI" to open the death menu,
		// so renaming it breaks that call.
		create("RootUI").AddComponent<vp_UFPSMobileDemo>();
		GameObject soundObject = create("SoundEffects");
		soundObject.AddComponent<AudioSource>();
		SoundEffects sounds = soundObject.AddComponent<SoundEffects>();
		sounds.headShotShout = new AudioClip("headshot shout");
		sounds.deathSound = new AudioClip("death");
		sounds.deathMenu = new AudioClip("death menu");
		sounds.winMenu = new AudioClip("win menu");
		create("GameTimer").AddComponent<GameTimerScript>();
		dressing();

		bool run = level.goalType == "run";
		GameObject brown = enemy("Enemy Brown", null, false);
		GameObject blue = enemy("Enemy Blue", null, false);
		foreach (GameObject prefab in new GameObject[] { brown, blue }) {
			// The cast gives the conditional operator one type. Both branches then share the
			// settings below, and the goal type picks only the behaviour class.
			AbstractEnemyScript script = run ? (AbstractEnemyScript)prefab.AddComponent<EnemyRunnerScript>() : prefab.AddComponent<EnemyScript>();
			script.buddyFeelRadius = 10;
			script.aimSpeed = 10;
			script.seePlayerRange = 60;
			script.walkTime = 4;
			script.runTime = 15;
			script.lookArroundTime = 3;
			script.fireTime = 2;
			script.aimTime = 3;
			script.deadViewTime = 3;
		}

		// ahead and right are the level's start frame. With startRotation (0, 90, 0), ahead is (1,
		// 0, 0) and right is (0, 0, -1).
		Quaternion facing = Quaternion.Euler(level.startRotation);
		Vector3 ahead = facing * Vector3.forward;
		Vector3 right = facing * new Vector3(1, 0, 0);
		if (run) {
			// With the start at the origin and no rotation, north stands at (10, 0, 25) facing -x
			// and its Building trigger is at (-2, 0, 25). South stands at (-10, 0, 40) facing +x
			// and its Road end is at (-2, 0, 40), so both groups cross in front of the start.
			BornScript north = spawner("Spawner North", level.startPosition + ahead * 25 + right * 10, brown, blue);
			north.transform.rotation = Quaternion.LookRotation(right * -1);
			north.startRunning = true;
			position("Building", north.transform.position + right * -12).AddComponent<EnterEventSender>();
			BornScript south = spawner("Spawner South", level.startPosition + ahead * 40 + right * -10, brown, blue);
			south.transform.rotation = Quaternion.LookRotation(right);
			south.startRunning = true;
			position("Road end", south.transform.position + right * 8).AddComponent<EnemyRemovePositionScript>();
		} else if (level.goalType == "waves") {
			// One spawner 30 ahead overrides the defaults set in spawner(), here with a limit of 2
			// enemies.
			BornScript waves = spawner("Spawner", level.startPosition + ahead * 30, brown, blue);
			waves.wavesMode = true;
			waves.multiplyParam = 1;
			waves.enemyLimit = 2;
			waves.bornFrequency = 1;
			waves.bornFrequencyRandParam = 1;
		} else {
			// Two spawners 30 ahead and 8 to either side keep every default from spawner().
			spawner("Spawner Left", level.startPosition + ahead * 30 + right * -8, brown, blue);
			spawner("Spawner Right", level.startPosition + ahead * 30 + right * 8, brown, blue);
		}
	}

	private static BornScript spawner(string name, Vector3 position, GameObject brown, GameObject blue)
	{
		// Defaults shared by every goal type are a frequency of 3, a random part of 1.5 and a
		// limit of 3; buildGame overrides them only for waves.
		BornScript spawner = create(name).AddComponent<BornScript>();
		spawner.transform.position = position;
		spawner.enemyBrownPrefab = brown;
		spawner.enemyBluePrefab = blue;
		spawner.bornFrequency = 3;
		spawner.bornFrequencyRandParam = 1.5f;
		spawner.enemyLimit = 3;
		spawner.enemyParams = new BornScript.EnemyParams();
		return spawner;
	}

	/// <summary>
	/// A trigger box on the runners' way.
	/// </summary>
	private static GameObject position(string name, Vector3 at)
	{
		GameObject position = create(name);
		position.transform.position = at;
		Collider trigger = position.AddComponent<Collider>();
		trigger.isTrigger = true;
		// A 4 by 4 by 4 box around the point, so runners passing within about 2 units of it reach
		// it.
		trigger.size = new Vector3(4, 4, 4);
		return position;
	}
}
