// The example host: does Unity's part for the game's scripts. It builds each scene that the
// scripts load by its name, runs frames, feeds in a player's inputs and prints what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Host drives the stub engine from outside. Start empties it and adds what lives across scenes.
/// Run steps whole frames. Do turns a player's input string into a call on the scene's scripts.
/// Describe reads back what is active. Build is the engine's SceneBuilder, which fills each scene
/// when it loads.
/// </summary>
public static class Host
{
	// Settings, LevelComplete, LevelFail and Level4 to Level15 hold no script of the game: empty.
	public static readonly string[] Scenes = new[] { "MenuNew", "CharSel", "LevelSelection", "Loading", "AssistantLevel2", "AssistantLevel3",
		"AssistantLevel4", "BossLevel", "Store", "Settings", "LevelComplete", "LevelFail" }.Concat(Enumerable.Range(1, 15).Select(n => "Level" + n)).ToArray();
	/// <summary>
	/// A frame is 1/30 s of unscaled time, so Run(3) steps Math.Round(3 / Frame) = 90 frames and
	/// Run(0.1f) steps 3.
	/// </summary>
	public const float Frame = 1f / 30;
	/// <summary>
	/// The roots made by Start, Sounds and SDK. Describe uses this list to leave them and their
	/// children out, so the listing shows only the loaded scene's own objects.
	/// </summary>
	static List<GameObject> kept = new List<GameObject>();
	/// <summary>
	/// Tells whether a drag is under way. The first "drag" after Start or "up" is a press, and
	/// later ones are drags.
	/// </summary>
	static bool touching;

	public static void Main(string[] args)
	{
		// With the invariant culture, float.Parse of "hit:40" or "drag:100,200" and the numbers
		// that Describe prints always use '.' as the decimal point, whatever the machine's
		// culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The first argument is taken as the scene only if it is in Scenes. "CharSel Next" starts
		// in CharSel and gives Next, while "Next" alone starts on MenuNew and gives Next as an
		// input.
		bool named = args.Length > 0 && Scenes.Contains(args[0]);
		Start(named ? args[0] : "MenuNew");
		// The first of these 90 frames makes the pending load happen and runs the new scene's
		// Start methods. The rest let delayed work and animations settle before the scene is
		// printed.
		Run(3);
		Console.Write(Describe());
		foreach (string input in args.Skip(named ? 1 : 0))
		{
			Console.WriteLine("> " + input);
			Do(input);
			Run(3);
			Console.Write(Describe());
		}
		Console.WriteLine("PlayerPrefs:");
		// PlayerPrefs lives in this file in the working folder, so what is printed may include
		// values left by earlier runs.
		if (File.Exists("PlayerPrefs.txt")) Console.Write(File.ReadAllText("PlayerPrefs.txt"));
	}

	// A fresh run: what lives across scenes, then the first scene at the next frame.
	public static void Start(string scene)
	{
		// Reset destroys every object, the kept ones too, and drops a pending load, so a second
		// Start, as the tests make, begins from nothing.
		Engine.Reset();
		// The engine calls Build at the turn of a frame, after it has destroyed every object whose
		// root isn't kept.
		Engine.SceneBuilder = Build;
		touching = false;
		// SoundController's Awake runs inside AddComponent, before these AudioSource fields are
		// set. The fields are filled here, before any frame runs, so every later call finds them
		// set.
		SoundController sounds = Add<SoundController>("Sounds");
		// The sources are children of Sounds. The engine checks the kept flag on each object's
		// root, so they survive scene loads along with the Sounds object that
		// SoundController.Awake keeps.
		sounds.ClickSound = Add<AudioSource>("Click", sounds.gameObject);
		sounds.CharAppearSound = Add<AudioSource>("CharAppear", sounds.gameObject);
		sounds.CharDisppearSound = Add<AudioSource>("CharDisappear", sounds.gameObject);
		sounds.LevelSelSound = Add<AudioSource>("LevelSel", sounds.gameObject);
		sounds.BgMusic = Add<AudioSource>("Music", sounds.gameObject);
		GameObject sdk = Make("SDK");
		sdk.AddComponent<gameConfigs>();
		sdk.AddComponent<PlusButtonsAPIExample>();
		sdk.AddComponent<WebViewExit>();
		// The SDK object is kept here, because its stub components don't ask for it themselves.
		Object.DontDestroyOnLoad(sdk);
		kept = new List<GameObject> { sounds.gameObject, sdk };
		// LoadLevel only marks the scene as pending, so nothing of it exists until the next
		// Engine.Step.
		Application.LoadLevel(scene);
	}

	public static void Run(float seconds)
	{
		// Seconds are rounded to whole frames: Run(Host.Frame) is one frame, Run(0.4f) is 12 and
		// Run(2.4f) is 72.
		for (int frame = 0; frame < Math.Round(seconds / Frame); frame++) Engine.Step(Frame);
	}

	// One input as a player gives it; what the scene can't take changes nothing.
	public static void Do(string input)
	{
		// "drag:x,y" and "hit:n" carry their value after the colon. Any other input has no colon,
		// so parts[0] is the whole input.
		string[] parts = input.Split(':');
		// The key counts as down only during the next frame: Engine.Step clears pressed keys at
		// the end of each frame.
		if (input == "Escape") UnityEngine.Input.Press(KeyCode.Escape);
		else if (input == "WatchVideo" || input == "BuyAllChars" || input == "BuyAllLevels") Send(input);
		else if (parts[0] == "drag" && NewTouch.Instance)
		{
			string[] point = parts[1].Split(',');
			// The point is in screen pixels. Against the joystick built at (200, 0),
			// "drag:100,200" becomes the local point (-100, 200).
			PointerEventData touch = new PointerEventData { position = new Vector2(float.Parse(point[0]), float.Parse(point[1])) };
			// A drag after "up", or first after Start, is sent as a press, as a finger touching
			// down would be.
			if (touching) NewTouch.Instance.OnDrag(touch);
			else NewTouch.Instance.OnPointerDown(touch);
			touching = true;
		}
		else if (input == "up" && NewTouch.Instance)
		{
			// The release carries no position.
			NewTouch.Instance.OnPointerUp(new PointerEventData());
			touching = false;
		}
		else if (parts[0] == "hit" && Object.FindObjectsOfType<NewGameMAnager>().Length > 0)
		{
			// The fight isn't in the game's code: the enemy now fighting loses that much health.
			EnemyController enemy = Object.FindObjectsOfType<NewGameMAnager>()[0].AllEnemies.Select(e => e.GetComponent<EnemyController>())
				.FirstOrDefault(e => e.gameObject.activeInHierarchy && e.HealthOfTheEnemy > 0);
			// Only the first enemy in AllEnemies order that is active and still has health takes
			// the hit, and no enemy means no change. Health may go below zero: 60 left minus 100
			// is -40.
			if (enemy) enemy.HealthOfTheEnemy -= float.Parse(parts[1]);
		}
		else if (input == "die" && PlayerController.Instance)
		{
			// The player falls in the fight: the save-me panel comes up and time stops.
			PlayerController.Instance.HealthOfThePlayer = 0;
			// The host opens the panel and stops time itself. PlayerController.SaveMe undoes both.
			PlayerController.Instance.SaveMeObj.SetActive(true);
			Time.timeScale = 0;
		}
		else if (GameObject.Find(input)) Send("ButtonActions", input);
		else Console.WriteLine("Nothing shown here takes '" + input + "'.");
	}

	// Calls the method on every active script of the scene that has it.
	static void Send(string method, params object[] args)
	{
		// Only scripts on active objects are reached. GetMethod matches public methods by exact
		// argument types, so Send("ButtonActions", "Next") finds ButtonActions(string), and a
		// script without such a method is passed over.
		foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
			script.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray())?.Invoke(script, args);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		// Every object gets a RectTransform, so Image.rectTransform's cast never fails for the
		// objects made here.
		GameObject made = new GameObject(name, typeof(RectTransform));
		if (parent != null) made.transform.parent = parent.transform;
		// SetActive(false) comes before Add puts its component on, so a script on a hidden object
		// still runs its Awake at once in the stub.
		made.SetActive(active);
		return made;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	// The scene as the game's scene file would hold it, public fields filled.
	static void Build(string scene)
	{
		// A scene name that matches none of these branches builds nothing, so Settings,
		// LevelComplete and LevelFail load empty.
		if (scene == "MenuNew")
		{
			NewMenu menu = Add<NewMenu>("Menu");
			menu.PlayBtn = Make("Play");
			menu.AchBtn = Make("Ach");
			menu.LdbBtn = Make("Ldb");
			menu.SettingsBtn = Make("Settings");
			menu.Storebtn = Make("Store");
			menu.MGBtn = Make("MoreGames");
		}
		if (scene == "CharSel")
		{
			NEwCharSel select = Add<NEwCharSel>("CharSel");
			select.RotaingObj = Make("Carousel");
			// One object per character, each holding a SkinnedMeshRenderer, all parented under the
			// carousel.
			GameObject[] players = Enumerable.Range(1, 5).Select(n => Add<SkinnedMeshRenderer>("Player" + n, select.RotaingObj).gameObject).ToArray();
			select.Player1Obj = players[0];
			select.Player2Obj = players[1];
			select.Player3Obj = players[2];
			select.Player4Obj = players[3];
			select.Player5Obj = players[4];
			// The material names are what Describe and the tests read to tell which character is
			// drawn unshaded.
			select.OriginalMAt = players.Select(p => new Material { name = "Unshaded" }).ToArray();
			select.ShadedMAt = players.Select(p => new Material { name = "Shaded" }).ToArray();
			select.TotalCoins = Add<Text>("Coins");
			select.PlayerAvaiText = Add<Text>("Price");
			select.NextBtn = Make("Next");
			select.PrevBtn = Make("Prev");
			select.SelectBtn = Make("Select");
			select.Backbtn = Make("Back");
			select.PurchaseBtn = Make("Purchase");
		}
		if (scene == "LevelSelection")
		{
			NewLevelSelection levels = Add<NewLevelSelection>("LevelSelection");
			levels.UnLockPart1 = Make("UnLockPart1");
			levels.UnLockPart2 = Make("UnLockPart2");
			levels.LockPart1 = Make("LockPart1");
			levels.LockPart2 = Make("LockPart2");
			// Levels 1–8 go under UnLockPart1 and 9–15 under UnLockPart2, all hidden at first,
			// while every lock starts shown. Each button is named by its number, so the input "1"
			// finds it and sends ButtonActions("1").
			levels.AllLevels = Enumerable.Range(1, 15).Select(n => Make(n.ToString(), n <= 8 ? levels.UnLockPart1 : levels.UnLockPart2, false)).ToArray();
			levels.LockedLevels = Enumerable.Range(1, 15).Select(n => Make("Lock" + n, n <= 8 ? levels.LockPart1 : levels.LockPart2)).ToArray();
			levels.NextBtn = Make("Next");
			levels.PreBtn = Make("Prev");
			// Back has no field of its own. It exists so that GameObject.Find("Back") succeeds and
			// Do passes the input on as ButtonActions("Back").
			Make("Back");
		}
		if (scene == "Loading") Add<Loading>("Loading");
		if (scene == "Store") Add<Video>("Video");
		if (scene == "Level1" || scene == "Level2" || scene == "Level3")
		{
			// scene[5] is the digit after "Level": "Level2" gives '2' - '0' = 2 enemies. Only
			// Level1 to Level3 reach this branch.
			int enemies = scene[5] - '0';
			NewGameMAnager manager = Add<NewGameMAnager>("GameManager");
			manager.IsLevel1 = enemies == 1;
			manager.IsLevel2 = enemies == 2;
			manager.IsLevel3 = enemies == 3;
			// Only Enemy1 starts active, and the health bars below follow the same rule.
			manager.AllEnemies = Enumerable.Range(1, enemies).Select(n => Make("Enemy" + n, null, n == 1)).ToArray();
			// Each enemy starts at 100 health, so "hit:40" leaves 60.
			foreach (GameObject enemy in manager.AllEnemies) enemy.AddComponent<EnemyController>().HealthOfTheEnemy = 100;
			manager.AllEnemyHealths = Enumerable.Range(1, enemies).Select(n => Add<Image>("Enemy" + n + "Bar", null, n == 1).gameObject).ToArray();
			manager.NoofPeopleDeadText = Add<Text>("Dead");
			manager.PauseOBj = Make("PausePanel", null, false);
			Make("Pause");
			// The panel starts hidden. Its VideoBtn and Close children are found by
			// GameObject.Find only while it is shown, since Find needs them active in the
			// hierarchy.
			GameObject saveMe = Make("SaveMePanel", null, false);
			saveMe.AddComponent<SaveMe>();
			Make("VideoBtn", saveMe);
			Make("Close", saveMe);
			BuildPlayer().SaveMeObj = saveMe;
		}
		if (scene == "AssistantLevel2" || scene == "AssistantLevel3" || scene == "AssistantLevel4" || scene == "BossLevel")
		{
			NoOfTimesAssistantLevelPlayed spot = Add<NoOfTimesAssistantLevelPlayed>("EncounterSpot");
			// The player is built at the origin, 10 units short of this spot along z.
			spot.transform.position = new Vector3(0, 0, 10);
			spot.Asistant = Add<EnemyController>("Assistant").gameObject;
			spot.ButtonsObj = new[] { Make("Attack"), Make("Jump") };
			spot.Mapobj = Make("Map");
			spot.FirstCam = Add<Camera>("IntroCamera").gameObject;
			// Continue starts hidden.
			spot.ContinueBtn = Make("Continue", null, false);
			BuildPlayer();
		}
	}

	// The player, 10 units before the encounter spot, and the joystick at the screen's lower left.
	static PlayerController BuildPlayer()
	{
		PlayerController player = Add<PlayerController>("Player");
		player.HealthOfThePlayer = 100;
		player.Speed = 5;
		Image joystick = Add<Image>("Joystick");
		// The rect's position is its pivot on the screen in the stub's conversion, so touches are
		// measured from (200, 0).
		joystick.rectTransform.position = new Vector3(200, 0, 0);
		joystick.rectTransform.sizeDelta = new Vector2(200, 200);
		Add<Image>("Knob", joystick.gameObject);
		// NewTouch goes on last. Its Awake runs inside AddComponent, so it already finds the size
		// and the Knob child in place.
		joystick.gameObject.AddComponent<NewTouch>();
		return player;
	}

	// What a player sees of the scene now loaded.
	public static string Describe()
	{
		// The header reads, for example, "[Level1, time stopped] shown:".
		StringBuilder view = new StringBuilder("[" + Application.loadedLevelName + (Time.timeScale == 0 ? ", time stopped" : "") + "] shown:");
		// The names of all active objects outside the kept roots, in the order they were made.
		foreach (Transform shown in Object.FindObjectsOfType<Transform>().Where(t => !kept.Contains(t.root.gameObject))) view.Append(" " + shown.name);
		foreach (Text text in Object.FindObjectsOfType<Text>()) view.Append("\n  " + text.name + ": " + text.text);
		// Only images named "...Bar", which are the enemies' health bars, so the joystick and its
		// knob are left out.
		foreach (Image bar in Object.FindObjectsOfType<Image>().Where(i => i.name.EndsWith("Bar"))) view.Append($"\n  {bar.name} fill: {bar.fillAmount:F2}");
		foreach (EnemyController enemy in Object.FindObjectsOfType<EnemyController>())
			view.Append($"\n  {enemy.name}: health {enemy.HealthOfTheEnemy}, stamina {enemy.StaminaOfTheEnemy}");
		foreach (NEwCharSel select in Object.FindObjectsOfType<NEwCharSel>())
			view.Append($"\n  carousel at {select.RotaingObj.transform.rotation.eulerAngles.y:F0} degrees; unshaded: " + string.Join(" ",
				Object.FindObjectsOfType<SkinnedMeshRenderer>().Where(r => r.material?.name == "Unshaded").Select(r => r.name)));
		if (NewTouch.Instance)
			view.Append($"\n  joystick {NewTouch.InputVector}, knob at ({NewTouch.joystickImage.rectTransform.anchoredPosition.x:F0}, {NewTouch.joystickImage.rectTransform.anchoredPosition.y:F0})");
		// The player's position is printed with two decimals in each coordinate by the stub's
		// Vector3.ToString.
		if (PlayerController.Instance) view.Append($"\n  player at {PlayerController.Instance.transform.position}, health {PlayerController.Instance.HealthOfThePlayer}");
		return view.Append('\n').ToString();
	}
}
