// The scenes, built from code in place of Unity's scene and prefab files: just the objects that the scripts find by name
// or are wired to through their fields, with blank placeholder sprites and clips.
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
	/// <summary>
	/// Layer numbers, used both as indices into Engine.layers and as bit positions in masks, where
	/// 1 &lt;&lt; Ground is 256.
	/// </summary>
	const int Ground = 8, Players = 9, Overlay = 10;
	/// <summary>
	/// One blank sprite shared by every renderer and sprite array built here; blanks wraps it for
	/// fields that take an array.
	/// </summary>
	static readonly Sprite blank = new Sprite();
	static readonly Sprite[] blanks = { blank };

	public static void Register()
	{
		Engine.layers[0] = "Default";
		Engine.layers[Ground] = "Ground";
		Engine.layers[Players] = "Player";
		Engine.layers[Overlay] = "Overlay";
		// The stage builders run again on each load; mainOnline is registered under index -1 with
		// Stage1, so the online stage has the same objects as the local one.
		Engine.AddScene(0, "menu", Menu);
		Engine.AddScene(1, "main", Stage1);
		Engine.AddScene(2, "stage2", Stage2);
		Engine.AddScene(3, "win", Win);
		Engine.AddScene(-1, "mainOnline", Stage1);
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// The tag defaults to "Untagged", and the parent is set before the position.
	/// </summary>
	static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Returns the renderer, so a caller can swap in its own sprite, as the acid trap does for its
	/// wider bounds.
	/// </summary>
	static SpriteRenderer Sprite(GameObject go)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = blank;
		return r;
	}

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
	{
		BoxCollider2D b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// Adds a PhotonView only when the object has none, so two networked scripts on one object
	/// share one view, and an RPC sent through it searches all of that object's components for the
	/// method.
	/// </summary>
	static T Net<T>(GameObject go) where T : Component, new()
	{
		if (go.GetComponent<PhotonView>() == null) go.AddComponent<PhotonView>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Prefabs are kept apart from the scene; scripts get them through their fields, and the
	/// networked ones also through PhotonNetwork.prefabs.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged") { return Engine.MakePrefab(new GameObject(name) { tag = tag }); }

	static void Camera()
	{
		// The MainCamera tag is what Camera.main looks up.
		GameObject cam = Obj("Main Camera", 0, 0, null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<ScreenShake>();
	}

	static void Menu()
	{
		Camera();
		// The three menu entries are children of Menu, stacked at y 1, 0 and -1.
		ChooseLevel menu = Obj("Menu", 0, 0).AddComponent<ChooseLevel>();
		menu.Level1 = Obj("Level1", 0, 1, menu.gameObject);
		menu.Level2 = Obj("Level2", 0, 0, menu.gameObject);
		menu.Back = Obj("Back", 0, -1, menu.gameObject);
		foreach (GameObject item in new[] { menu.Level1, menu.Level2, menu.Back }) Sprite(item);
		// Game's volume command finds this object by its name; the stages build none, so there the
		// command reports no slider.
		Obj("GameVolume", 0, -3).AddComponent<GameVolume>();
	}

	static void Win()
	{
		Camera();
		GameObject screen = Obj("WinScreen", 0, 0);
		screen.AddComponent<AudioSource>();
		WinScript win = screen.AddComponent<WinScript>();
		win.WinnerRed = Obj("WinnerRed", 0, 0, screen);
		win.WinnerBlue = Obj("WinnerBlue", 0, 0, screen);
		win.Draw = Obj("Draw", 0, 0, screen);
		foreach (GameObject g in new[] { win.WinnerRed, win.WinnerBlue, win.Draw }) g.SetActive(false);
		win.win = Clip("win");
		win.draw = Clip("draw");
	}

	// What both stages hold: camera, controller's children, container, canvas, floor and walls, players and their prefabs.
	class Common
	{
		/// <summary>
		/// Filled by Build for Stage1 and Stage2; each stage then adds its own controller script to
		/// gameController.
		/// </summary>
		public GameObject gameController, container, effect, effects, audioPlay, gib, gibSpawner;
		public GameObject buffSpeed, buffPunch, buffShot, buffImmunity, player1, player2, shot, shotDeadly;
	}

	/// <summary>
	/// Order matters: the effect, effects, gib spawner and audio prefabs must exist before Player
	/// reads them, and both players before BeginCount gets them.
	/// </summary>
	static Common Build()
	{
		Common c = new Common();
		Camera();
		c.effect = Prefab("Effect");
		Sprite(c.effect);
		c.effect.AddComponent<scrEfDestroy>().destroyTimer = 0.5f;
		c.effects = Prefab("Effects");
		c.effects.AddComponent<Animator>();
		Sprite(c.effects);
		c.effects.AddComponent<Effects>().Lightning = blank;
		c.audioPlay = Prefab("audioPlay");
		c.audioPlay.AddComponent<AudioSource>();
		AudioPlayScript ap = c.audioPlay.AddComponent<AudioPlayScript>();
		ap.lightning = new[] { Clip("lightning") };
		ap.switchh = Clip("switch");
		ap.gib = Clip("gib");
		c.gib = Prefab("Gib");
		Sprite(c.gib);
		c.gib.AddComponent<Rigidbody2D>();
		scrGibPhysics gp = c.gib.AddComponent<scrGibPhysics>();
		gp.VSpeed = 300;
		gp.HSpeed = 300;
		// The spawner prefab holds the gib prefab that it copies.
		c.gibSpawner = GibSpawner(Prefab("GibSpawner"), c.gib);

		c.buffSpeed = Buff("BuffSpeed");
		c.buffPunch = Buff("BuffPunch");
		c.buffShot = Buff("BuffShot");
		c.buffImmunity = Buff("BuffImmunity");
		c.shot = Shot("Shot");
		c.shotDeadly = Shot("ShotDeadly");
		// ShotDeadly is a plain Shot with a Hazard added.
		c.shotDeadly.AddComponent<Hazard>();
		c.player1 = Player(1, c);
		c.player2 = Player(2, c);
		// Registered by name so PhotonNetwork.Instantiate can find them; a name missing from the
		// dictionary throws.
		PhotonNetwork.prefabs["Player1"] = c.player1;
		PhotonNetwork.prefabs["Player2"] = c.player2;
		PhotonNetwork.prefabs["Shot"] = c.shot;
		PhotonNetwork.prefabs["ShotDeadly"] = c.shotDeadly;

		c.gameController = Obj("GameController", 0, 0);
		Obj("PauseControl", 0, 0, c.gameController).AddComponent<PauseControl>();
		// Builds player1Aim and P1BuffIcons, then player2Aim and P2BuffIcons, all under the
		// controller.
		foreach (string n in new[] { "1", "2" })
		{
			GameObject aim = Obj("player" + n + "Aim", 0, 0, c.gameController);
			aim.AddComponent<AudioSource>();
			Sprite(Obj("AimSprite", -1, 0, aim)); // ahead of the player, where the shot goes
			scrAim a = Net<scrAim>(aim);
			a.bulletPrefab = c.shot;
			a.DeathBulletPrefab = c.shotDeadly;
			a.bulletSpeed = 600;
			a.a_shoot = Clip("shoot");
			GameObject icons = Obj("P" + n + "BuffIcons", 0, 0, c.gameController);
			icons.AddComponent<GUITexture>();
			icons.AddComponent<BuffIcons>();
		}

		c.container = Obj("Container", 0, 0);
		// The container gets a gib spawner and a networked Hazard, which share the view that Net
		// adds.
		GibSpawner(c.container, c.gib);
		Net<Hazard>(c.container);

		GameObject canvas = Obj("Canvas", 0, 0);
		GameObject timer = Obj("Timer", 0, 4.5f, canvas);
		timer.AddComponent<Text>();
		scrTimer t = Net<scrTimer>(timer);
		t.tile = Obj("TimerTile", 0, 4.5f, canvas);
		Sprite(t.tile);
		// A separate sprite object, distinct from the shared blank.
		t.redTile = new Sprite();
		GameObject count = Obj("BeginCount", 0, 0, canvas);
		count.AddComponent<Text>();
		BeginCount b = Net<BeginCount>(count);
		b.player1 = c.player1;
		b.player2 = c.player2;
		b.matchTimer = timer;
		// Player 1's score is on the right at x 6, player 2's on the left at x -6.
		GameObject p1 = Obj("P1ScoreCtrl", 6, 4.5f, canvas);
		p1.AddComponent<Text>();
		p1.AddComponent<scrScoreText>().player = scrScoreText.Player.Player1;
		GameObject p2 = Obj("P2ScoreCtrl", -6, 4.5f, canvas);
		p2.AddComponent<Text>();
		p2.AddComponent<scrScoreText>().player = scrScoreText.Player.Player2;

		// The floor spans y -4.1 to -3.1, so its top is at -3.1, where the big saws spawn; the
		// walls' inner faces are at x -10 and 10.
		Solid("Floor", 0, -3.6f, 22, 1, "Ground");
		Solid("WallL", -10.5f, 3, 1, 20, "Wall");
		Solid("WallR", 10.5f, 3, 1, 20, "Wall");
		return c;
	}

	// A solid box on the ground layer, with a thin trigger on its surface that tells a landing player he can move.
	static GameObject Solid(string name, float x, float y, float w, float h, string tag)
	{
		GameObject go = Obj(name, x, y, null, tag);
		go.layer = Ground;
		Box(go, w, h, false);
		// The trigger is 0.2 larger in each dimension, so it sticks out 0.1 past every face: the
		// floor's trigger reaches y -3.0, above its solid top at -3.1.
		Box(go, w + 0.2f, h + 0.2f, true);
		return go;
	}

	static GameObject GibSpawner(GameObject go, GameObject gib)
	{
		GibSpawner g = go.AddComponent<GibSpawner>();
		g.gib = gib;
		// Every body-part array is the same one-sprite array instance.
		g.b_head = g.b_arm = g.b_leg = g.b_torso = g.r_head = g.r_arm = g.r_leg = g.r_torso = blanks;
		g.blood_b = g.blood_s = g.blood_d = g.bone = g.gut = g.meat = blanks;
		g.ray_gibs = g.inv_gibs = g.speed_gibs = g.punch_gibs = g.rocks = blanks;
		g.dust = blank;
		return go;
	}

	static GameObject Buff(string name)
	{
		GameObject b = Prefab(name, "Buff");
		Sprite(b);
		Box(b, 0.6f, 0.6f, true);
		return b;
	}

	static GameObject Shot(string name)
	{
		// Kinematic, so it moves only when a script moves it.
		GameObject s = Prefab(name, "shot");
		Rigidbody2D body = s.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		Box(s, 0.4f, 0.4f, true);
		s.AddComponent<PhotonView>();
		s.AddComponent<scrDestroyShot>();
		Shot shot = s.AddComponent<Shot>();
		// Layer1 to Layer3 are children of the shot prefab itself.
		shot.layer1 = Obj("Layer1", 0, 0, s);
		shot.layer2 = Obj("Layer2", 0, 0, s);
		shot.layer3 = Obj("Layer3", 0, 0, s);
		// The trace is a prefab of its own at half scale, referenced from the shot.
		shot.shotTrace = Prefab("ShotTrace");
		Sprite(shot.shotTrace);
		shot.shotTrace.AddComponent<ShotTrace>();
		shot.shotTrace.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		return s;
	}

	static GameObject Player(int n, Common c)
	{
		GameObject pl = Prefab("Player" + n, "Player");
		pl.layer = Players;
		pl.AddComponent<PhotonView>();
		pl.AddComponent<Rigidbody2D>().gravityScale = 3;
		// The box spans y -0.8 to 0.8 around the player's center, so the ground check at -0.8 sits
		// on its bottom edge.
		Box(pl, 0.8f, 1.6f, false);
		pl.AddComponent<AudioSource>();
		GameObject sprite = Obj("PlayerSprite", 0, 0, pl);
		Sprite(sprite);
		sprite.AddComponent<Animator>();

		// the punch reaches 1.4 in front of him (he faces left while his x scale is positive)
		GameObject punch = Obj("Punch", 0, 0, pl, "Player" + n + "Punch");
		// Offset by half the width, the 1.4-wide box runs from x -1.4 to 0, from the player's
		// center forward.
		Box(punch, 1.4f, 1, true).offset = new Vector2(-0.7f, 0);
		punch.AddComponent<AudioSource>();
		PunchScript ps = punch.AddComponent<PunchScript>();
		ps.Force = 700;
		ps.Duration = 0.2f;
		ps.parent = pl;
		ps.PunchEf = c.effect;
		ps.a_punchhit = Clip("punchhit");
		// Inactive until used; PlayerMovement holds it in its punch field.
		punch.SetActive(false);

		GameObject immunity = Obj("Immunity", 0, 0, pl);
		ImmunityScript im = immunity.AddComponent<ImmunityScript>();
		im.spinSpeed = 5;
		im.behind = Obj("Behind", 0, 0, immunity);
		im.front = Obj("Front", 0, 0, immunity);
		Sprite(im.behind);
		Sprite(im.front);
		GameObject uppercut = Obj("Uppercut", 0, 0, pl);
		Sprite(uppercut);
		uppercut.AddComponent<UppercutEffect>();
		GameObject deathray = Obj("Deathray", 0, 0, pl);
		DeathrayEffectSpawner ds = deathray.AddComponent<DeathrayEffectSpawner>();
		GameObject rayEffect = Prefab("DeathrayEffect");
		Sprite(rayEffect);
		rayEffect.AddComponent<DeathrayEffects>();
		// All three effect slots get the same prefab.
		ds.effect1 = ds.effect2 = ds.effect3 = rayEffect;

		PlayerMovement pm = pl.AddComponent<PlayerMovement>();
		pm.pName = "Player" + n;
		pm.Effects = c.effects;
		pm.normalMovementSpeed = 5;
		pm.JumpForce = 600;
		pm.ShotForce = 200;
		pm.fireRate = 0.4f;
		pm.punchRate = 0.4f;
		pm.punchDelay = 0.1f;
		pm.stunDelay = 1;
		pm.hopjumpvalue = 2;
		pm.groundRadius = 0.3f;
		pm.groundCheck = Obj("GroundCheck", 0, -0.8f, pl).transform;
		// 1 << 8 is 256, so only objects on the Ground layer count: the floor, walls, platforms
		// and elevators, which Solid or the stage put there.
		pm.whatIsGround = 1 << Ground;
		pm.pSprite = sprite;
		pm.punch = punch;
		pm.gibSpawner = c.gibSpawner;
		pm.audioPlay = c.audioPlay;
		pm.a_jump = new[] { Clip("jump") };
		pm.a_punch = Clip("punch");
		pm.a_shoothit = Clip("shoothit");
		pm.immunity = immunity;
		pm.uppercut = uppercut;
		pm.deathray = deathray;
		// Added with every field left at its default.
		pl.AddComponent<PlayerMovement2>();
		return pl;
	}

	static void Stage1()
	{
		Common c = Build();
		GameControllerScript gc = Net<GameControllerScript>(c.gameController);
		gc.BuffSpeed = c.buffSpeed;
		gc.BuffPunch = c.buffPunch;
		gc.BuffShot = c.buffShot;
		gc.BuffImmunity = c.buffImmunity;
		// Two spawns 0.8 above the platforms, whose tops are at 0.2, and one on the floor at -2.6,
		// where the switch starts.
		gc.BuffSpawns = new[] { Obj("BuffSpawn1", -5, 0.8f).transform, Obj("BuffSpawn2", 5, 0.8f).transform, Obj("BuffSpawn3", 0, -2.6f).transform };
		gc.BuffDuration = 5;
		gc.BuffSpawnDelay = 10;
		gc.Effects = c.effects;
		gc.lspawn = Obj("LightningSpawn", -4, 6.5f).transform;
		gc.lightning = Prefab("trap_lightning", "Trap");
		Lightning l = gc.lightning.AddComponent<Lightning>();
		l.piece = Prefab("LightningPiece");
		Sprite(l.piece);
		Box(l.piece, 0.6f, 1, true);
		l.piece.AddComponent<Hazard>();
		l.audioPlay = c.audioPlay;
		// Ten pieces 1 apart, one per FixedUpdate, down along the bolt's rotation: unrotated from
		// this spawn that is y 6.5 down to -2.5; the bolt is destroyed 1.5 seconds after it
		// starts.
		l.length = 10;
		l.pieceLength = 1;
		l.lifetime = 1.5f;
		PhotonNetwork.prefabs["trap_lightning"] = gc.lightning;
		gc.cloud = Prefab("Cloud");
		Sprite(gc.cloud);
		gc.cloud.AddComponent<Cloud>().cloudSprite = blanks;
		// Just inside the walls, whose inner faces are at x -10 and 10.
		gc.Statues = new[] { Obj("StatueL", -9.6f, -2.3f), Obj("StatueR", 9.6f, -2.3f) };
		foreach (GameObject s in gc.Statues) s.AddComponent<Animator>();
		gc.statueAnimTimer = 0.5f; // the statues' shoot animation, after which the dart comes out
		gc.Dart = Prefab("Dart", "Trap");
		Sprite(gc.Dart);
		gc.Dart.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(gc.Dart, 0.6f, 0.2f, true);
		gc.Dart.AddComponent<AudioSource>();
		scrTrap4Bullet dart = gc.Dart.AddComponent<scrTrap4Bullet>();
		dart.invoketimer = 0.5f;
		dart.bulletSpeed = 8;
		gc.Dart.AddComponent<Hazard>();

		SwitchScript s1 = Net<SwitchScript>(Switch("Switch"));
		s1.SwitchEf = c.effect;
		s1.Effects = c.effects;
		s1.audioPlay = c.audioPlay;
		// Both entries are the same gib prefab.
		s1.SwitchGibs = new[] { c.gib, c.gib };
		Transform[] spawns = SwitchSpawns();
		s1.switchspawn1 = spawns[0];
		s1.switchspawn2 = spawns[1];
		s1.switchspawn3 = spawns[2];
		s1.switchspawn4 = spawns[3];
		s1.switchspawn5 = spawns[4];
		s1.trap1 = Saw("trap_sawblade_big");
		s1.trap2 = Saw("trap_sawblade_small");
		// The big saws sit on the floor's top at y -3.1.
		s1.trap1Spawn1 = Obj("Trap1Spawn1", -6.5f, -3.1f).transform;
		s1.trap1Spawn2 = Obj("Trap1Spawn2", -2.5f, -3.1f).transform;
		s1.trap1Spawn3 = Obj("Trap1Spawn3", 2.5f, -3.1f).transform;
		s1.trap1Spawn4 = Obj("Trap1Spawn4", 6.5f, -3.1f).transform;
		s1.trap2Spawn1 = Obj("Trap2Spawn1", -5, 0.2f).transform;
		s1.trap2Spawn2 = Obj("Trap2Spawn2", 5, 0.2f).transform;
		// Below the floor, from where the acid rises; maxHeight stops it at -2.8.
		s1.trap3Spawn = Obj("Trap3Spawn", -9, -4.5f).transform;
		s1.trap3 = Prefab("trap_happo", "Acid");
		// Bounds of 1.7 by 1 match the trigger box; every other sprite here keeps the stub's
		// default 1 by 1 bounds.
		Sprite(s1.trap3).sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(1.7f, 1, 0)) };
		Box(s1.trap3, 1.7f, 1, true);
		s1.trap3.AddComponent<ParticleSystem>();
		s1.trap3.AddComponent<Hazard>();
		Acid acid = s1.trap3.AddComponent<Acid>();
		acid.speed = 1;
		acid.maxHeight = -2.8f;
		acid.acid = Prefab("AcidPiece");
		Sprite(acid.acid);
		Box(acid.acid, 1, 1, true);
		acid.acid.AddComponent<Hazard>();
	}

	// The switch between the players on the floor, platforms, and the places the switch moves to.
	static GameObject Switch(string name)
	{
		// Platforms 4 wide at x -5 and 5, their tops at y 0.2.
		Solid("PlatformL", -5, 0, 4, 0.4f, "Ground");
		Solid("PlatformR", 5, 0, 4, 0.4f, "Ground");
		// At -2.6, the same place as SwitchSpawn3 and the third buff spawn.
		GameObject sw = Obj(name, 0, -2.6f);
		Sprite(sw);
		Box(sw, 0.6f, 0.6f, true);
		return sw;
	}

	static Transform[] SwitchSpawns()
	{
		// Two spawns over the platforms, three on the floor.
		return new[] { Obj("SwitchSpawn1", -5, 0.8f).transform, Obj("SwitchSpawn2", 5, 0.8f).transform, Obj("SwitchSpawn3", 0, -2.6f).transform,
			Obj("SwitchSpawn4", -7, -2.6f).transform, Obj("SwitchSpawn5", 7, -2.6f).transform };
	}

	/// <summary>
	/// A bare trigger with a Hazard and no sprite.
	/// </summary>
	static GameObject Zone(string name, float x, float y, float w, float h)
	{
		GameObject zone = Obj(name, x, y);
		Box(zone, w, h, true);
		zone.AddComponent<Hazard>();
		return zone;
	}

	static void Stage2()
	{
		Common c = Build();
		GameControllerScriptStage2 gc = Net<GameControllerScriptStage2>(c.gameController);
		gc.BuffSpeed = c.buffSpeed;
		gc.BuffPunch = c.buffPunch;
		gc.BuffShot = c.buffShot;
		gc.BuffImmunity = c.buffImmunity;
		gc.BuffSpawns = new[] { Obj("BuffSpawn1", -5, 0.8f).transform, Obj("BuffSpawn2", 5, 0.8f).transform, Obj("BuffSpawn3", 0, -2.6f).transform };
		gc.BuffDuration = 5;
		gc.BuffSpawnDelay = 10;

		SwitchScript2 s2 = Net<SwitchScript2>(Switch("Switch2"));
		s2.SwitchEf = c.effect;
		s2.Effects = c.effects;
		s2.SwitchGibs = new[] { c.gib, c.gib };
		Transform[] spawns = SwitchSpawns();
		s2.switchspawn1 = spawns[0];
		s2.switchspawn2 = spawns[1];
		s2.switchspawn3 = spawns[2];
		s2.switchspawn4 = spawns[3];
		s2.switchspawn5 = spawns[4];

		// elevators rise from the floor; while the trap is on, the zone on top of them kills
		foreach (float x in new[] { 6f, -6f })
		{
			// Centered at -3.3 and 0.4 high, the lift's top is at -3.1, level with the floor's
			// top.
			GameObject lift = Obj(x > 0 ? "ElevatorR" : "ElevatorL", x, -3.3f, null, "Ground");
			lift.layer = Ground;
			Sprite(lift);
			Box(lift, 2.4f, 0.4f, false);
			Elevator e = lift.AddComponent<Elevator>();
			e.Target = Obj(lift.name + "Target", x, 1.5f);
			// Spans y -3.1 to -2.3, just above the lift's top, and is parented to the lift.
			e.Deathzone = Zone("Deadly", x, -2.7f, 2.4f, 0.8f);
			e.Deathzone.transform.parent = lift.transform;
		}

		// deathzones: the drones' missiles set off 2, 3, 4, 9 and 10 where they land, the lamps light 1, 5, 6, 7 and 8
		float[] at = { -8, -6, -2, 2, -4, 0, 4, 8, 6, -5 };
		// Eleven slots, so zones[i] is Deathzone i; slot 0 stays null.
		GameObject[] zones = new GameObject[11];
		GameObject dust = Prefab("Dust");
		Sprite(dust);
		dust.AddComponent<Dust>();
		GameObject largeDust = Prefab("LargeDust");
		Sprite(largeDust);
		largeDust.AddComponent<LargeDust>();
		for (int i = 1; i <= 10; i++)
		{
			// Zone i stands at at[i-1]: zone 1 at x -8, zone 10 at x -5; all but zone 10 span y
			// -3.1 to -1.5 from the floor up, and zone 10 is raised to y 1.
			zones[i] = Zone("Deathzone" + i, at[i - 1], i == 10 ? 1 : -2.3f, 2, 1.6f);
			// Zones 1 and 5 to 8 stop here with no deactivator or explosion spot; only 2, 3, 4, 9
			// and 10 go on.
			if (i < 2 || (i > 4 && i < 9)) continue;
			zones[i].AddComponent<DeathzoneDeactivator>().deactivateTime = 1;
			// The explosion spot sits at its zone's center.
			GameObject spot = Obj("DroneExplosion" + i, at[i - 1], zones[i].transform.position.y);
			Box(spot, 0.5f, 0.5f, true);
			DroneExplosion ex = spot.AddComponent<DroneExplosion>();
			ex.Deathzone = zones[i];
			ex.Dust = dust;
			ex.LargeDust = largeDust;
		}
		DroneTrap drones = c.gameController.AddComponent<DroneTrap>();
		drones.Deathzone2 = zones[2];
		drones.Deathzone3 = zones[3];
		drones.Deathzone4 = zones[4];
		drones.Deathzone9 = zones[9];
		drones.Deathzone10 = zones[10];
		drones.missileSpawn1 = Obj("MissileSpawn1", -8, 5);
		drones.missileSpawn2 = Obj("MissileSpawn2", 8, 5);
		// One prefab in both fields, so building missile1 sets up missile2 too.
		drones.missile1 = drones.missile2 = Prefab("Missile", "Missile");
		Sprite(drones.missile1);
		drones.missile1.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(drones.missile1, 0.3f, 0.3f, true);
		drones.missile1.AddComponent<DroneMissile>().speed = 8;

		Obj("Redneck1", -9.5f, 4);
		Obj("Redneck2", 9.5f, 4);
		Redneck rednecks = c.gameController.AddComponent<Redneck>();
		rednecks.linerendererMaterial = new Material();
		rednecks.raycastMask = 1 << Ground;
		rednecks.playerMask = 1 << Players;

		LampTrap lamps = c.gameController.AddComponent<LampTrap>();
		lamps.Deathzone1 = zones[1];
		lamps.Deathzone5 = zones[5];
		lamps.Deathzone6 = zones[6];
		lamps.Deathzone7 = zones[7];
		lamps.Deathzone8 = zones[8];
	}

	static GameObject Saw(string name)
	{
		GameObject saw = Prefab(name, "Saw");
		saw.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Sprite(saw);
		Box(saw, 2, 2, true);
		saw.AddComponent<SahaAnsaScript>();
		saw.AddComponent<Hazard>();
		// Each saw gets the same one-second timer.
		saw.AddComponent<scrTrap1and2Delay>().invoketimer = 1;
		return saw;
	}
}
