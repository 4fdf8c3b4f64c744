/*
 * Builds each scene in code. Install points Host.SceneBuilder at Build, which maps scene numbers 0
 * to 3 to builder methods. Builders create objects through Obj and Add. Add runs Fill, which gives
 * empty public object fields a named child, so later lines can reach fields such as intro.button
 * or total.MaxY directly. MakePopUps makes one child per requested state, and Popup finds one by
 * its state and gives it a title.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's scene builders: what the engine's scene files would hold, as objects with the game's
/// components and their public fields set. Art is left blank.
/// </summary>
public static partial class Scenes
{
	public static void Install()
	{
		Host.SceneBuilder = Build;
	}

	public static void Build(int pScene)
	{
		// Any other scene number builds nothing.
		switch (pScene)
		{
			case 0: BuildIntro(); break;
			case 1: BuildStart(); break;
			case 2: BuildMap(); break;
			case 3: BuildGame(); break;
		}
	}

	public static GameObject Obj(string pName, Transform pParent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(pName);
		if (pParent != null) go.transform.parent = pParent;
		// The position is set after parenting, so it is local to the parent, or world space when
		// there is no parent.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string pName, Transform pParent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Fill(Obj(pName, pParent, x, y, z).AddComponent<T>());
	}

	/// <summary>
	/// Gives every unset GameObject, Transform or engine-component field a child of its own.
	/// </summary>
	public static T Fill<T>(T pComponent) where T : Component
	{
		// Only public instance fields are looked at; the children made here are not filled in
		// turn.
		foreach (FieldInfo f in pComponent.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			// A field that already holds an object is kept, so calling Fill again adds nothing to
			// it.
			if (f.GetValue(pComponent) as UnityEngine.Object != null) continue;
			if (t == typeof(GameObject)) f.SetValue(pComponent, Obj(f.Name, pComponent.transform));
			else if (t == typeof(Transform)) f.SetValue(pComponent, Obj(f.Name, pComponent.transform).transform);
			else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly && !t.IsAbstract)
				f.SetValue(pComponent, Obj(f.Name, pComponent.transform).AddComponent(t));
		}
		return pComponent;
	}

	static tk2dTextMesh Text(string pName, Transform pParent, string pText, float x = 0, float y = 0)
	{
		tk2dTextMesh t = Add<tk2dTextMesh>(pName, pParent, x, y);
		t.text = pText;
		return t;
	}

	static Camera MakeCamera(bool pOrtho, float z)
	{
		Camera c = Add<Camera>("Main Camera", null, 0, 0, z);
		c.orthographic = pOrtho;
		// The size is set for perspective cameras too, where Unity does not use it; a 4.8
		// half-height gives a view 9.6 units tall.
		c.orthographicSize = 4.8f;
		// Only orthographic cameras get a CameraSettings child.
		if (pOrtho) Add<CameraSettings>("CameraSettings", c.transform);
		return c;
	}

	static PopUpManager MakePopUps(Transform pParent, params PopUpState[] pStates)
	{
		PopUpManager m = Add<PopUpManager>("PopUps", pParent, 0, 0, 2);
		m.allPopUps = new PopUp[pStates.Length];
		for (int i = 0; i < pStates.Length; i++)
		{
			// Pop-ups are named after their state and kept in the order the states were passed.
			m.allPopUps[i] = Add<PopUp>(pStates[i].ToString(), m.transform);
			m.allPopUps[i].myState = pStates[i];
		}
		return m;
	}

	static GameObject Popup(PopUpManager m, PopUpState s, string pTitle)
	{
		foreach (PopUp p in m.allPopUps)
			if (p.myState == s) { Text("title", p.transform, pTitle, 0, 0.3f); return p.gameObject; }
		return null;
	}

	static void SharedPopUps(PopUpManager m)
	{
		// Both SETTINGS and CHARACTER must be among the states given to MakePopUps. Only the
		// settings component gets its fields filled.
		Fill(Popup(m, PopUpState.SETTINGS, "Settings").AddComponent<SettingsPopUp>());
		Popup(m, PopUpState.CHARACTER, "Choose your hero").AddComponent<CharacterPopUp>();
	}

	static void BuildIntro()
	{
		MakeCamera(true, -10);
		Add<IntroAnimation>("IntroAnimation");
	}

	static void BuildStart()
	{
		Camera cam = MakeCamera(true, -10);
		tk2dCamera tk = cam.gameObject.AddComponent<tk2dCamera>();
		// The background at z = 5 lies behind the rays at z = 4, and the camera is at z = -10.
		GameObject background = Obj("Background", null, 0, 0, 5);
		background.AddComponent<Renderer>();
		background.AddComponent<ScalePlaneToCamera>().c = tk;
		Obj("Rays", null, 0, 0, 4).AddComponent<RotateLayer>();
		Add<StartGUI>("StartGUI");
		Add<Settings>("HomeButtons");
		Intro intro = Add<Intro>("Intro");
		// intro.button was made by Fill; the label hangs 2.5 units below it.
		Text("playText", intro.button.transform, "Play", 0, -2.5f);
		intro.logo.gameObject.AddComponent<WobbleBig>();
		intro.button.gameObject.AddComponent<tk2dUIItem>();
		intro.button.gameObject.AddComponent<WobbleButton>().wooble2 = true;
		intro.button.gameObject.AddComponent<WobbleSliced>();
		intro.pinkMonster.AddComponent<Animator>();
		intro.blueMonster.AddComponent<Animator>();
		// The two monsters stand at x = -2 and x = 2, three units below the intro's origin.
		intro.pinkMonster.transform.localPosition = new Vector3(-2, -3, 0);
		intro.blueMonster.transform.localPosition = new Vector3(2, -3, 0);
		Shadow shadow = Add<tk2dSprite>("pinkShadow", intro.transform, -2, -3.2f).gameObject.AddComponent<Shadow>();
		shadow.character = Add<tk2dSprite>("body", intro.pinkMonster.transform).transform;
		intro.toys = new GameObject[3];
		intro.bubbles = new Intro.MyBubble[3];
		for (int i = 0; i < 3; i++)
		{
			// Toys and their bubbles share x = -1.5, 0 and 1.5, with toys at y = -2 and bubbles at
			// y = 1; each toy's shadow sits 0.3 below it.
			GameObject toy = Add<tk2dSprite>("toy" + i, intro.transform, -1.5f + 1.5f * i, -2).gameObject;
			toy.AddComponent<ToyShadowHelper>().Shadow = Add<tk2dSprite>("shadow", toy.transform, 0, -0.3f).gameObject;
			intro.toys[i] = toy;
			GameObject bubble = Add<tk2dSprite>("bubble" + i, intro.transform, -1.5f + 1.5f * i, 1).gameObject;
			bubble.AddComponent<Wobble>();
			intro.bubbles[i] = new Intro.MyBubble { bubble = bubble, targetScale = 1 };
		}
		Add<tk2dSprite>("cloud", null, 1, 3).gameObject.AddComponent<WobbleMore>();
		Obj("sun", null, -1, 3).AddComponent<WobbleSprite>();
		Add<tk2dSprite>("title", null, 0, 3.5f).gameObject.AddComponent<TkAnimation>();
		Add<tk2dSprite>("sparkle", null, 0, 1).gameObject.AddComponent<FireWorkBubble>();
		// With no parent given, these pop-ups sit at the scene root instead of under the camera.
		PopUpManager m = MakePopUps(null, PopUpState.QUIT, PopUpState.SETTINGS, PopUpState.CHARACTER);
		Popup(m, PopUpState.QUIT, "Quit the game?").AddComponent<QuitPopUp>();
		SharedPopUps(m);
	}

	static void BuildMap()
	{
		Camera cam = MakeCamera(false, -9.7f);
		MenuCamera menuCamera = cam.gameObject.AddComponent<MenuCamera>();

		TotalPath total = Add<TotalPath>("TotalPath");
		// The map camera is bounded by minY at y = -1.2 and MaxY at y = 60.
		total.MaxY.position = new Vector3(0, 60, 0);
		menuCamera.maxY = total.MaxY;
		menuCamera.minY = Obj("minY", null, 0, -1.2f).transform;
		total.pathes = new MyPath[6];
		for (int i = 0; i < total.pathes.Length; i++)
		{
			MyPath p = Add<MyPath>("Path" + i, total.transform);
			p.gameObject.AddComponent<MeshFilter>();
			// Paths zigzag up the map in 9-unit steps. For i = 1 (side -1), the points go to x
			// 0.8, -0.6, 0.6, -0.8 at y 9, 12, 15, 18, and the six paths end at y = 54.
			float side = i % 2 == 0 ? 1 : -1, y = 9 * i;
			p.p1.position = new Vector3(-0.8f * side, y, 0);
			p.p2.position = new Vector3(0.6f * side, y + 3, 0);
			p.p3.position = new Vector3(-0.6f * side, y + 6, 0);
			p.p4.position = new Vector3(0.8f * side, y + 9, 0);
			// Each path links to the one below it; the first has no previous path.
			if (i > 0) p.previousPath = total.pathes[i - 1];
			total.pathes[i] = p;
		}
		LevelButton button = Add<LevelButton>("LevelButton");
		foreach (GameObject state in new[] { button.stateDone, button.stateActive, button.stateDisabled })
			state.AddComponent<tk2dSprite>();
		// Numbers and stars are moved under a state object so that they show and hide with it.
		button.numberDone.transform.parent = button.stateDone.transform;
		button.numberActive.transform.parent = button.stateActive.transform;
		button.numberDisabled.transform.parent = button.stateDisabled.transform;
		foreach (tk2dSprite star in new[] { button.star1, button.star2, button.star3 })
			star.transform.parent = button.stateDone.transform;
		total.levelPreFabs = button.transform;
		// The button is set up before it is made a prefab, so copies carry these sprites and
		// parentings.
		Host.MakePrefab(button.gameObject);
		total.pointPreFab = Add<tk2dSprite>("Dot").transform;
		Host.MakePrefab(total.pointPreFab.gameObject);

		MenuCharacter character = Add<MenuCharacter>("MenuCharacter");
		// Index 0 is the boy and index 1 the girl.
		character.characters = new[] { Add<tk2dSprite>("Boy", character.transform).gameObject, Add<tk2dSprite>("Girl", character.transform).gameObject };

		// The HUD is a child of the camera, two units along its local z, so it moves with the
		// camera.
		Transform hud = Obj("HUD", cam.transform, 0, 0, 2).transform;
		MenuGUI gui = Add<MenuGUI>("MenuGUI", hud, 0, 0.4f);
		gui.hearts.transform.localPosition = new Vector3(-0.25f, 0, 0);
		gui.stars.transform.localPosition = new Vector3(0.25f, 0, 0);
		Add<Lives>("Lives", hud, -0.25f, 0.35f);
		Add<tk2dSprite>("tree", null, 1.2f, 2).gameObject.AddComponent<Wobble>();

		PopUpManager m = MakePopUps(cam.transform, PopUpState.LEVELSTART, PopUpState.HELP, PopUpState.HEARTSHOP, PopUpState.SHOP, PopUpState.SETTINGS, PopUpState.CHARACTER);
		LevelShop shop = Fill(Popup(m, PopUpState.LEVELSTART, "Level start").AddComponent<LevelShop>());
		shop.menuBooster = new MenuBooster[6];
		for (int i = 0; i < 6; i++)
		{
			// Boosters lie from x = -0.25 to 0.25 in steps of 0.1, in BoosterType order.
			shop.menuBooster[i] = Add<MenuBooster>(((BoosterType)i).ToString(), shop.Available.transform, -0.25f + 0.1f * i, -0.1f);
			shop.menuBooster[i].boosterType = (BoosterType)i;
		}
		Text("help", Popup(m, PopUpState.HELP, "Boosters help you clear the board").transform, "Buy a booster with diamonds");
		Popup(m, PopUpState.HEARTSHOP, "Refill your hearts: 20 diamonds").AddComponent<HeartShop>();
		Shop diamondShop = Fill(Popup(m, PopUpState.SHOP, "Diamond shop").AddComponent<Shop>());
		string[] packs = { "50", "140", "310", "680", "1100" };
		diamondShop.shopEntries = new GameObject[packs.Length];
		// Entries stack downward from y = 0.2 in steps of 0.08: 0.2, 0.12, 0.04, -0.04, -0.12.
		for (int i = 0; i < packs.Length; i++)
			diamondShop.shopEntries[i] = Text("entry" + i, diamondShop.transform, packs[i] + " diamonds", 0, 0.2f - 0.08f * i).gameObject;
		SharedPopUps(m);
	}
}
