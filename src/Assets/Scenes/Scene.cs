using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The game's one scene, built in code the way the editor held it: each script on an object named after it, at the
// child index its code reaches, with the components it asks for. Art is missing: engine fields left null get blank
// placeholders after the build; game-script fields are joined here.
public partial class Scene
{
	static readonly Type SR = typeof(SpriteRenderer), Box = typeof(BoxCollider2D), Circle = typeof(CircleCollider2D),
		Anim = typeof(Animator), PS = typeof(ParticleSystem), Audio = typeof(AudioSource), Text = typeof(EasyFontTextMesh);

	static List<GameObject> roots;
	static Camera bgCamera;
	static Animator fadeBlack;
	static GameObject splash, bgMainMenu, mainMenu, gameLogicObject;
	static GameLogic gameLogic;

	public static void Build()
	{
		roots = new List<GameObject>();
		Cameras();
		var prefs = Obj("ModifyPlayerPrefs", null).AddComponent<ModifyPlayerPrefs>();
		prefs.keys = new List<string>(SaveKeys());
		fadeBlack = Obj("FadeBlack", null, Anim, SR).GetComponent<Animator>();
		gameLogicObject = Obj("GameLogic", null);
		gameLogic = gameLogicObject.AddComponent<GameLogic>();
		Sfx(gameLogicObject);
		Obj("IAPManager", null).AddComponent<IAPManager>();
		Obj("CoinParticle", null, PS).AddComponent<CoinParticle>().kind = 1;
		Obj("GemParticle", null, PS).AddComponent<CoinParticle>().kind = 0;
		Background();
		MainMenu();
		Banners();
		Status();
		GearBanner(); SpotBanner(); IdleFishing();
		DailyRewards(); Tasks(); Weather();
		Settings(); Pickups();
		Catch();
		Splash();
		FishData();
		Aquarium();
		Treasure();
		gameLogic.bgCamera = bgCamera;
		gameLogic.mainMenu = mainMenu;
		prefs.gameLogic = gameLogic;
		bgMainMenu.SetActive(false);
		mainMenu.SetActive(false);
		gameLogicObject.SetActive(false);
		Store(); // last: it joins the store to the banners built before
		Join();
	}

	static void Cameras()
	{
		var cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		// the sources AudioFromAnim plays on: 0 and 1 the climate's sounds and 5 the reel, which loop
		for (int i = 0; i < 6; i++) cam.AddComponent<AudioSource>().loop = i < 2 || i == 5;
		var music = Obj("Music", cam, Audio, typeof(AudioReverbFilter), typeof(AudioLowPassFilter));
		music.GetComponent<AudioSource>().clip = Clip("Music", 60);
		music.GetComponent<AudioReverbFilter>().enabled = false;
		music.GetComponent<AudioLowPassFilter>().enabled = false;
		bgCamera = Obj("BackgroundCamera", Obj("CameraRig", null), typeof(Camera)).GetComponent<Camera>();
	}

	// the splash of caught fish: FishBuild dresses one child per caught fish, then switches the game on
	static void Splash()
	{
		splash = Obj("Splash", null);
		var fishBuild = Obj("FishBuild", Obj("Fishes", splash), Audio);
		fishBuild.GetComponent<AudioSource>().clip = Clip("SplashMusic", 4);
		var fb = fishBuild.AddComponent<FishBuild>();
		for (int i = 0; i < 10; i++)
		{
			var fish = Obj("Fish" + i, fishBuild);
			var parts = Obj("Body", Obj("Swim", fish, Anim), Anim);
			for (int j = 0; j < PartSlots; j++) Obj("Part" + j, parts, SR);
			fish.SetActive(false);
		}
		fb.fade = fadeBlack;
		fb.gameLogic = gameLogic;
		fb.backGround = bgMainMenu;
		fb.mainMenu = mainMenu;
	}

	// an object under parent (a root when null) with the given components
	static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		else roots.Add(go);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Off(GameObject go) { go.SetActive(false); return go; }

	static EasyFontTextMesh Label(string name, GameObject parent, string text)
	{
		var t = Obj(name, parent, Text).GetComponent<EasyFontTextMesh>();
		t.Text = text;
		return t;
	}

	// a button: the script, its 2D collider and the AudioFromAnim it plays its sounds through
	static T Button<T>(string name, GameObject parent, Type collider, params Type[] components) where T : MonoBehaviour
	{
		var go = Obj(name, parent, components);
		if (collider != null) go.AddComponent(collider);
		Sfx(go);
		return go.AddComponent<T>();
	}

	static AudioFromAnim Sfx(GameObject go)
	{
		var a = go.AddComponent<AudioFromAnim>();
		a.sound = new AudioClip[10];
		for (int i = 0; i < a.sound.Length; i++) a.sound[i] = Clip(go.name + " sound " + i, 0.5f);
		return a;
	}

	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	static Sprite[] Sprites(string prefix, IList<string> names)
	{
		var s = new Sprite[names.Count];
		for (int i = 0; i < s.Length; i++) s[i] = new Sprite { name = prefix + names[i] };
		return s;
	}

	static T[] Kids<T>(GameObject parent, string prefix, int n, params Type[] components) where T : Component
	{
		var a = new T[n];
		for (int i = 0; i < n; i++) a[i] = Obj(prefix + i, parent, components).GetComponent<T>();
		return a;
	}

	// the scene's shared objects that engine-type fields name: the main menu, its background, the store counter, the
	// black fade, the store's plus sign
	static object Shared(string field, Type t)
	{
		if (t == typeof(GameObject) && field == "mainmenu") return mainMenu;
		if (t == typeof(GameObject) && field == "bgmainmenu") return bgMainMenu;
		if (t == typeof(Transform) && field == "bgmainmenu") return bgMainMenu.transform;
		if (t == typeof(GameObject) && field == "storebutton") return storeButton;
		if (t == typeof(Camera) && (field == "bgcamera" || field == "backgroundcamera")) return bgCamera;
		if (t == typeof(Animator) && field == "storecount") return storeButton.GetComponent<Animator>();
		if (t == typeof(Animator) && (field.StartsWith("fade") || field == "blackfade")) return fadeBlack;
		if (t == typeof(SpriteRenderer) && field.Contains("plus")) return storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		return null;
	}

	// game-script fields left empty get the scene's instance of that type: the only one, or the one named after the
	// field; arrays get every instance in hierarchy order
	static void Join()
	{
		var all = new List<MonoBehaviour>();
		foreach (var r in roots) all.AddRange(r.GetComponentsInChildren<MonoBehaviour>(true));
		var game = typeof(Scene).Assembly;
		foreach (var c in all)
		{
			if (c.GetType().Assembly != game) continue;
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
				if (f.GetValue(c) == null && Shared(f.Name.ToLowerInvariant(), t) is object shared) f.SetValue(c, shared);
				if (e.Assembly != game || !typeof(MonoBehaviour).IsAssignableFrom(e) || f.GetValue(c) != null) continue;
				var found = all.FindAll(x => e.IsInstanceOfType(x));
				if (t.IsArray)
				{
					var a = Array.CreateInstance(e, found.Count);
					for (int i = 0; i < a.Length; i++) a.SetValue(found[i], i);
					f.SetValue(c, a);
				}
				else if (found.Count == 1) f.SetValue(c, found[0]);
				else
				{
					var named = found.FindAll(x => x.name.ToLowerInvariant().TrimEnd('s') == f.Name.ToLowerInvariant().TrimEnd('s'));
					if (named.Count == 1) f.SetValue(c, named[0]);
				}
			}
		}
	}
}
