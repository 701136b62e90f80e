// The host's part that Unity's editor would hold: project settings, blank placeholder prefabs under
// the Resources paths the game loads, and the two scenes with their objects and inspector values.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Doodle;

/// <summary>
/// Holds the editor-side data of the game as code. Setup registers settings, prefabs and two scene
/// builders with Host, and Host runs a builder later, when its scene loads. Each builder collects
/// its root objects through Obj and switches them on with Wake as its last step. The materials made
/// in RegisterPrefabs are shared with BuildGame, so Setup has to run before any scene loads.
/// </summary>
public static class Scenes
{
	// The ball drops at z = -9.4 over a ring of twelve key slots, 30 degrees each.
	public const float Radius = 9.4f;
	/// <summary>
	/// PlatformPrefab reads characters 0 to 11 of every layout, so each layout string needs at
	/// least twelve characters; 360 / 12 gives 30 degrees per slot.
	/// </summary>
	public const int Slots = 12;
	/// <summary>
	/// PlatformPrefab appends a subfolder and a name to these roots; for example, set 1, tier index
	/// 1, layout 0 becomes NeonRoot + "1/2/p120".
	/// </summary>
	public const string PlatformRoot = "Platforms/_17Platform_Piano_new_new/";
	public const string NeonRoot = "Platforms/Platform_AsHJ_Neon_190202/";

	// Key layouts from slot 0 on: N normal key, F fail key, S success key, - gap.
	static readonly string[][] tiers = {
		new[] { "NNNNN---NNNN", "NNN---NNNNNN", "NNNF---NNNNN" },
		new[] { "NNNF---NNNNN", "NN---NNFNNNN", "NFNN---NNNNN" },
		new[] { "NFN---NNFNNN", "NNF---NNNFNN", "FNN---NNNFNN" },
		new[] { "FNN---NFNNFN", "NFN---FNNFNN", "NNF--NFNN-FN" },
	};
	/// <summary>
	/// Registered with tier 4, which falls to the last branch of PlatformPrefab and gives the
	/// decoration a PlatformChangeColor.
	/// </summary>
	static readonly string[] veryHard = { "FN---NFN--NF", "NF---FNNF-NN" };

	/// <summary>
	/// The top-level objects of the scene being built. It is null only until the first Setup, which
	/// is what Setup's early return tests.
	/// </summary>
	static List<GameObject> roots;
	/// <summary>
	/// Made once in RegisterPrefabs. failMat goes on fail keys and keyMat on every other key and
	/// decoration; BuildGame also hands keyMat to PlatformManager as the key's original material.
	/// </summary>
	static Material keyMat, failMat, lightLineMat;

	// Project settings and assets, once per process, before a scene loads.
	public static void Setup ()
	{
		// RegisterPrefabs sets roots, so a second Setup returns here without registering anything
		// twice.
		if (roots != null) return;
		Host.SetScreen(480, 800);
		// The same value as the ball's dropGravity in BuildGame.
		Physics.gravity = new Vector3(0, -150, 0);
		// Must run before any builder does, because BuildGame reads keyMat, which is created here.
		RegisterPrefabs();
		// Scene indices as passed to Application.LoadLevel: 0 is the theme select screen and 1 is
		// the game.
		Host.AddScene(0, BuildSelect);
		Host.AddScene(1, BuildGame);
	}

	// --- building blocks ---

	// A scene object: a new root stays inactive until the scene is complete, so every Awake sees its
	// inspector values, as when Unity loads a scene.
	public static GameObject Obj (string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent == null) {
			// A child inherits inactivity from its root, so nothing in the tree wakes until Wake
			// activates the root.
			go.SetActive(false);
			roots.Add(go);
		} else {
			// Passing false keeps the child's local values, so its local position starts at zero
			// under the parent and At can set it directly.
			go.transform.SetParent(parent.transform, false);
		}
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject At (GameObject go, float x, float y, float z)
	{
		// Returns the same object so calls can nest, as in At(Obj("flash", shock), 0, 1, 0).
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Off (GameObject go)
	{
		// Used on children, which stay inactive when Wake activates their root; GameObject.Find
		// will not see them until they are shown.
		go.SetActive(false);
		return go;
	}

	static Material Mat (string name, float r, float g, float b)
	{
		// Mat("PianoKey", 1, 1, 1) gives a white top and a (0.5, 0.5, 0.5) bottom; the bottom
		// colour is always half the top.
		Material m = new Material(Shader.Find("Custom/" + name)) { name = name };
		m.color = new Color(r, g, b);
		m.SetColor("_TopColor", new Color(r, g, b));
		m.SetColor("_BottomColor", new Color(r * 0.5f, g * 0.5f, b * 0.5f));
		return m;
	}

	static Material[] Mats (string name)
	{
		Material[] m = new Material[5];
		// Red rises by 0.2 and green falls by 0.2 per index, with blue at 0.5; index 2 is (0.4,
		// 0.6, 0.5).
		for (int i = 0; i < 5; i++) m[i] = Mat(name + i, 0.2f * i, 1 - 0.2f * i, 0.5f);
		return m;
	}

	static AnimationCurve Curve (params float[] tv)
	{
		// Arguments are time and value pairs, and an odd last argument is dropped. Curve(0, 0,
		// 0.5f, 1, 1, 0) gives three keys that rise to 1 at 0.5 and fall back to 0.
		Keyframe[] k = new Keyframe[tv.Length / 2];
		for (int i = 0; i < k.Length; i++) k[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
		return new AnimationCurve(k);
	}

	static T Add<T> (GameObject go) where T : Component { return go.AddComponent<T>(); }

	static GameObject[] Children (GameObject parent, string name, int count, Type type = null)
	{
		// Children are named name0, name1 and so on, and each gets a component of the given type
		// when one is passed.
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) {
			list[i] = Obj(name + i, parent);
			if (type != null) list[i].AddComponent(type);
		}
		return list;
	}

	static UILabel Label (GameObject parent, string name) { return Add<UILabel>(Obj(name, parent)); }

	// An NGUI button: a collider to be touched and a UIButton calling back on click.
	static GameObject Button (GameObject parent, string name, EventDelegate.Callback click = null)
	{
		// Program finds buttons by name with GameObject.Find and sends OnClick, so each name must
		// be unique among the active objects for the right button to be hit.
		GameObject go = Obj(name, parent);
		Add<BoxCollider>(go);
		Add<UISprite>(go);
		UIButton b = Add<UIButton>(go);
		// The callback is optional; buttons built without one are wired up by the component that
		// receives them.
		if (click != null) EventDelegate.Add(b.onClick, click);
		return go;
	}

	// [SerializeField] private fields, set as the inspector does.
	static void Set (object target, string field, object value)
	{
		// Looks only on the runtime type itself, because private fields of base classes are not
		// returned. A wrong field name makes GetField return null and the call throw.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static GameObject Particle (GameObject parent, string name)
	{
		GameObject go = Obj(name, parent);
		Add<ParticleSystem>(go);
		Add<ParticleSystemRenderer>(go);
		return go;
	}

	// --- prefabs ---

	static void RegisterPrefabs ()
	{
		// Setting this list here is also what makes Setup's guard hold on later calls.
		roots = new List<GameObject>();
		keyMat = Mat("PianoKey", 1, 1, 1);
		failMat = Mat("PianoKeyFail", 0.1f, 0.1f, 0.1f);
		lightLineMat = Mat("LightLine", 1, 1, 1);

		// The start platform has gaps at slots 9 and 10 and uses tier 0 for its decoration.
		PlatformPrefab(PlatformRoot + "zStart/", "start", "NNNNNNNNN--N", 0);
		// Twelve success keys and no gap, so the ball lands wherever the tower stands.
		PlatformPrefab(PlatformRoot + "zSuccess/", "success", "SSSSSSSSSSSS", 0);
		for (int i = 0; i < veryHard.Length; i++) PlatformPrefab(PlatformRoot + "5veryhard/", "veryhard" + i, veryHard[i], 4);
		// Two sets times four tiers times three layouts gives 24 prefabs with identical layouts in
		// both sets; set 2, tier index 3, layout 1 is named "p241" under NeonRoot + "2/4/".
		for (int set = 1; set <= 2; set++)
			for (int t = 0; t < tiers.Length; t++)
				for (int i = 0; i < tiers[t].Length; i++)
					PlatformPrefab(NeonRoot + set + "/" + (t + 1) + "/", "p" + set + (t + 1) + i, tiers[t][i], t);
		// The cylinder prefab gets its own material, separate from the one SceneColorController
		// receives in BuildGame.
		GameObject cylinder = Host.CreatePrefab(PlatformRoot + "zCylinder/cylinder", "cylinder");
		Add<MeshRenderer>(cylinder).sharedMaterial = Mat("Cylinder", 0.3f, 0.3f, 0.6f);
		Add<MeshColorCylinder>(cylinder);

		// pooled effects
		GameObject ripple = Host.CreatePrefab(ConstantVar.ResourcePath_Particle_PlatformEffect, "PlatformEffect");
		Add<ParticleSystem>(ripple);
		Add<WaterRippleEffect>(ripple);
		Add<ParticleSystem>(Host.CreatePrefab(ConstantVar.ResourcePath_Particle_GoalEffect, "GoalEffect"));
		GameObject shock = Host.CreatePrefab(ConstantVar.ResourcePath_Particle_ShockEffect, "ShockEffect");
		Add<ParticleSystem>(shock);
		Add<WFX_LightFlicker>(At(Obj("flash", shock), 0, 1, 0));
		foreach (string path in ConstantVar.ResourcePath_Particle_DropEffectArr) {
			// Takes the name from the text after the last '/'; a path without '/' gives index -1 +
			// 1 = 0 and the whole path.
			GameObject drop = Host.CreatePrefab(path, path.Substring(path.LastIndexOf('/') + 1));
			Add<ParticleSystem>(drop);
			Add<WFX_Demo_RandomDir>(Obj("splash", drop));
		}
		GameObject prop = Host.CreatePrefab("PoolManager/Prop/AccProp", "AccProp");
		// A trigger collider tagged AccProp.
		prop.tag = "AccProp";
		Add<BoxCollider>(prop).isTrigger = true;
		Add<MeshRenderer>(prop);
		UVAnimtion uv = Add<UVAnimtion>(prop);
		uv.SpeedY = 1;
		uv.Direction = 1;
		Material noteMat = Mat("Note", 1, 1, 1);
		// Four stave prefabs with the suffixes "", "1", "2" and "3".
		foreach (string s in new[] { "", "1", "2", "3" }) {
			GameObject stave = Host.CreatePrefab("PoolManager/Note/cylinder_stave" + s, "cylinder_stave" + s);
			StaveEntity entity = Add<StaveEntity>(stave);
			entity.notes = new Transform[14];
			for (int i = 0; i < 14; i++) {
				GameObject note = Obj("note" + i, stave);
				// The 14 notes are spaced 360 / 14 ≈ 25.7 degrees apart. Each sits 8 units out
				// along its rotated -z, at the height StaveEntity gives for its index.
				note.transform.localRotation = Quaternion.Euler(0, i * 360f / 14, 0);
				note.transform.localPosition = new Vector3(0, entity.GetNotePosY(i), 0) + note.transform.localRotation * new Vector3(0, 0, -8);
				Add<MeshRenderer>(note).sharedMaterial = noteMat;
				entity.notes[i] = note.transform;
			}
		}

		// one ball per skin of the data file; looks vary with the id
		foreach (BallSkin skin in DataManager.GetBallSkinDataDict().Values) {
			// Every look is taken from the id. Id 6 gets the rotate animation (even), no trail (6
			// % 7 == 6), dead effect 2, the yellow point (6 % 3 == 0), no rabbit point, FireSmoke
			// and no extra TrailRenderer (6 % 4 == 2).
			int id = skin.id;
			GameObject ball = Host.CreatePrefab("Ball/" + skin.prefab, skin.prefab);
			Add<MeshRenderer>(ball).sharedMaterial = Mat(skin.prefab, 1, 0.5f, 0);
			BallEntity e = Add<BallEntity>(ball);
			e.isPlayScaleAnima = true;
			e.isPlayRotateAnima = id % 2 == 0;
			e.trailType = id % 7 == 6 ? BallTrail.TrailType.None : (BallTrail.TrailType)(id % 7);
			e.deadEffectType = (BallDead.DeadEffectType)(id % 4);
			e.isYellowPoint = id % 3 == 0;
			e.isRabbitPoint = id % 5 == 0;
			e.speedUp01Type = BallParticle.SpeedUp01Type.Fire;
			e.speedUp02Type = id % 2 == 0 ? BallParticle.SpeedUp02Type.FireSmoke : BallParticle.SpeedUp02Type.None;
			e.speedUp03Type = BallParticle.SpeedUp03Type.LargeFireSmoke;
			e.speedUp04Type = BallParticle.SpeedUp04Type.LargeFireSmokeLight;
			BallChangeColor bcc = Add<BallChangeColor>(ball);
			bcc.mMat = ball.GetComponent<MeshRenderer>().sharedMaterial;
			bcc.redMat = Mat("BallRed", 1, 0, 0);
			bcc.oriColor = new Color(1, 1, 1);
			bcc.redColor = new Color(1, 0, 0);
			e.ballChangeColor = bcc;
			// Only ids 1, 5, 9 and so on (id % 4 == 1) get a TrailRenderer child, offset 0.2 on z.
			if (id % 4 == 1) Add<TrailRenderer>(At(Obj("trail", ball), 0, 0, 0.2f));
		}

		// sound clips by SoundsType name
		foreach (SoundsType type in Enum.GetValues(typeof(SoundsType)))
			Host.RegisterResource("Sounds/" + type, new AudioClip { name = type.ToString() });

		// Doodle dialogs
		GameObject bonus = Host.CreatePrefab("DoodleHelper/dialogDailyBonus", "dialogDailyBonus");
		DialogDailyBonus daily = Add<DialogDailyBonus>(bonus);
		daily.itemRoot = Obj("items", bonus).transform;
		daily.buttonClose = Button(bonus, "close");
		// The item prefab is registered without a path and reaches the dialog only through
		// bonusItemPrefab.
		GameObject item = Host.CreatePrefab(null, "bonusItem");
		Add<BoxCollider>(item);
		Add<UISprite>(item);
		Add<UIButton>(item);
		Label(item, "count");
		Label(Obj("day", item), "Label");
		Add<UISprite>(Obj("image", item));
		Add<UISprite>(Obj("light", item));
		daily.bonusItemPrefab = item;

		GameObject rate = Host.CreatePrefab("DoodleHelper/dialogRate", "dialogRate");
		DialogRate dialogRate = Add<DialogRate>(rate);
		// Program closes this dialog through the path "dialogRate(Clone)/close", so the child must
		// keep the name "close".
		dialogRate.buttonClose = Button(rate, "close").GetComponent<UIButton>();
		dialogRate.buttonRate = Button(rate, "rate").GetComponent<UIButton>();
		dialogRate.atlas = Add<UIAtlas>(Obj("atlas", rate));
		Label(rate, "text").text = "Enjoying the game? Rate it!";

		// Program checks for "dialogExit(Clone)" after the second Escape.
		GameObject exit = Host.CreatePrefab("DoodleHelper/dialogExit", "dialogExit");
		Add<Dialog>(exit);
		Label(exit, "text").text = "Quit the game?";
	}

	// A platform prefab: keys around the tower (slot 0 under the ball when not turned), a moving
	// decoration that differs by difficulty tier.
	static void PlatformPrefab (string folder, string name, string layout, int tier)
	{
		GameObject p = Host.CreatePrefab(folder + name, name);
		for (int i = 0; i < Slots; i++) {
			char kind = layout[i];
			if (kind == '-') continue;
			// Player reads the first letter of the tag as the key kind, so "Fail", "Success" and
			// "Normal" must keep distinct first letters that match the layout letters.
			GameObject key = Obj("key" + i, p, kind == 'F' ? "Fail" : kind == 'S' ? "Success" : "Normal");
			key.transform.localRotation = Quaternion.Euler(0, i * 360f / Slots, 0);
			// The offset is rotated with the key: slot 3 is turned 90 degrees, so (0, 0, -9.4)
			// lands at local (-9.4, 0, 0).
			key.transform.localPosition = key.transform.localRotation * new Vector3(0, 0, -Radius);
			// The key's top is 3 above the platform, so a bounce never takes the ball below it.
			BoxCollider box = Add<BoxCollider>(key);
			box.isTrigger = true;
			// At radius 9.4, a width of 4.2 spans 2 × atan(2.1 / 9.4) ≈ 25.2 of the slot's 30
			// degrees, which leaves a sliver between neighbouring keys.
			box.size = new Vector3(4.2f, 3, 4);
			box.center = new Vector3(0, 1.5f, 0);
			Add<MeshRenderer>(key).sharedMaterial = kind == 'F' ? failMat : keyMat;
			MeshRenderer lightLine = Add<MeshRenderer>(Obj("LightLine", key));
			lightLine.sharedMaterial = lightLineMat;
			// The light line starts hidden.
			lightLine.enabled = false;
			// Sound types cycle 1 to 7 around the ring: slot 0 gets 1, slot 7 gets 1 again and
			// slot 11 gets 5.
			Add<PianoKey>(key).keySoundType = (PianoType)(i % 7 + 1);
			if (kind == 'F') {
				Add<HighPianoKeyFail>(key);
			} else if (tier == 2 && i == 0) {
				PlatformAnimation10 hit = Add<PlatformAnimation10>(key);
				hit.mAnima = Add<Animation>(key);
				hit.mAnima.AddClip(new AnimationClip { name = "keyHit" }, "keyHit");
				hit.beHitAnimaName = "keyHit";
			}
		}
		// The decoration hangs 1 below the keys. Tier 0 also covers the start and success
		// platforms.
		GameObject deco = At(Obj("deco", p), 0, -1, 0);
		Add<MeshRenderer>(deco).sharedMaterial = keyMat;
		if (tier == 0) {
			Add<Animator>(deco);
			Add<PlatformPartAnimator>(deco).animationName = "bounce";
		} else if (tier == 1) {
			Add<PlatformScale>(deco).toScaleY = 2;
		} else if (tier == 2) {
			Add<PlatformVerticalMove>(deco).toPosY = -2;
		} else if (tier == 3) {
			PlatformRotate rotate = Add<PlatformRotate>(deco);
			// Swings between -30 and 30 degrees, one slot's width either way.
			rotate.fromAngle = -30;
			rotate.toAngle = 30;
		} else {
			Add<PlatformChangeColor>(deco);
		}
	}

	// --- scene 0: the theme select screen ---

	public static void BuildSelect ()
	{
		// A fresh list per build, so roots from an earlier scene are not woken again.
		roots = new List<GameObject>();
		Add<Platform>(Obj("Platform"));
		Add<Camera>(At(Obj("Camera", null, "MainCamera"), 0, 0, -10));
		GameObject ui = Obj("UI Root");
		Add<UICamera>(ui);
		ChangeScene select = Add<ChangeScene>(ui);
		select.basketballBg = Obj("BasketballBg", ui);
		// The football background starts hidden.
		select.footballBg = Off(Obj("FootballBg", ui));
		// Program taps these three buttons by name.
		Button(ui, "Basketball", select.ClickBasketball);
		Button(ui, "Football", select.ClickFootBall);
		Button(ui, "Play", select.ClickPlay);
		Wake();
	}

	// --- scene 1: the game ---

	public static void BuildGame ()
	{
		// The order in which roots are made here is the order in which Wake activates them, and so
		// the order of their Awake calls.
		roots = new List<GameObject>();

		// managers
		Add<ABTest>(Obj("ABTest"));
		Add<PoolController>(Obj("PoolController"));
		ThemeManager theme = Add<ThemeManager>(Obj("ThemeManager"));
		theme.IsShowPlatformEffect = true;
		theme.IsShowDropEffect = true;
		GameObject sound = Obj("SoundController");
		SoundController sc = Add<SoundController>(sound);
		sc.bgSource = Add<AudioSource>(sound);
		sc.effectSource = Add<AudioSource>(sound);
		Add<AdsController>(Obj("AdsController"));
		Add<RateController>(Obj("RateController"));
		Add<BallsManager>(Obj("BallsManager"));
		Add<GameController>(Obj("GameController"));
		Add<LoginDays>(Obj("LoginDays"));
		Add<CloudManager>(Obj("CloudManager"));
		Add<TestTest>(Obj("TestTest"));
		GameObject panel = Obj("TestPanel");
		Add<TestPlatform>(panel);
		Add<TestUI>(panel);

		// the tower and the level
		GameObject tower = Obj("Tower");
		// PlatformManager builds the level under the Tower object; Player's Platforms reads the
		// Tower's children to find the platforms.
		GameObject pm = Obj("PlatformManager");
		PlatformManager manager = Add<PlatformManager>(pm);
		manager.platformTrans = tower.transform;
		manager.platformSpacing = 10;
		manager.pianoKeyBeHitMat = Mat("PianoKeyHit", 1, 0.8f, 0.2f);
		manager.pianoKeyOriMat = keyMat;
		manager.pianoKeyAnimaCurve = Curve(0, 0, 0.5f, 1, 1, 0);
		manager.pianoLightLineAnimaCurve = Curve(0, 0, 0.3f, 1, 1, 0);
		manager.lightLineColorArr = new[] { new Color(1, 0.8f, 0.2f), new Color(0.2f, 0.8f, 1), new Color(1, 0.3f, 0.6f) };
		manager.platformRotateCurve = Curve(0, 0, 1, 1);
		Add<PlatformProp_Acc>(Obj("Props"));
		GameObject staves = Obj("Staves");
		StaveController stave = Add<StaveController>(staves);
		stave.mat = Mat("Note", 1, 1, 1);
		stave.beMat = Mat("NoteLit", 1, 1, 0);
		stave.isShowStaveNote = true;
		Add<RotateMusicNoteController>(Obj("MusicNotes"));
		// Both floating notes are children of Tower, so they turn with it.
		Add<MusicNoteRotate>(At(Obj("FloatingNote", tower), 12, 10, 6));
		Add<RotateTeeeeeest>(At(Obj("FloatingNote2", tower), -12, 10, 6)).rotateSpeed = 30;

		// the ball
		GameObject ballGo = At(Obj("Ball", null, "Ball"), 0, 20, -9.4f);
		Rigidbody body = Add<Rigidbody>(ballGo);
		body.freezeRotation = true;
		Add<SphereCollider>(ballGo).radius = 0.5f;
		Add<BallPhysics>(ballGo);
		Ball ball = Add<Ball>(ballGo);
		ball.startSize = 1;
		ball.startDrag = 1.5f;
		ball.endDrag = 0.5f;
		ball.passDrag = 3;
		ball.passVelocity = new Vector3(0, 40, 0);
		// Matches Physics.gravity from Setup.
		ball.dropGravity = -150;
		ball.dropDrag = 1;
		ball.dropEffectOffsetY = 3;
		ball.dropEffectPosZ = -9.4f;
		ball.dropEffectEuler = new Vector3(-90, 0, 0);
		ball.faceMat = Mat("BallFace", 1, 1, 1);
		ball.faceUp = new Texture { name = "faceUp" };
		ball.faceDown = new Texture { name = "faceDown" };
		GameObject circle = Obj("RotateCircle", ballGo);
		ball.rotateCircle = circle.transform;
		GameObject entity = Obj("Entity", circle);
		ball.ballEntity = entity;
		Animation squash = Add<Animation>(entity);
		AnimationClip clip = new AnimationClip { name = "BallSquash" };
		squash.AddClip(clip, clip.name);
		squash.clip = clip;
		BallScale scale = Add<BallScale>(entity);
		scale.scaleAnimaClip = clip;
		GameObject spin = Obj("Spin", entity);
		Add<BallRotate>(spin).curve = Curve(0, 0, 1, 1);
		GameObject skins = Obj("Skins", spin);
		GameObject select = Obj("BallSelect", ballGo);
		// ballsParent is the Skins object, nested under RotateCircle/Entity/Spin.
		Add<BallSelect>(select).ballsParent = skins.transform;
		ball.successEffect = Off(Particle(ballGo, "SuccessEffect"));
		ball.deadPS = Particle(ballGo, "DeadPS");
		GameObject ballCam = Obj("BallCamera", ballGo);
		ball.ballCamera = Add<Camera>(ballCam);

		GameObject trails = Obj("Trails", ballGo);
		BallTrail trail = Add<BallTrail>(trails);
		// Six trail children, trail0 to trail5; the lines after this use indexes 1 and 3, so the
		// count must stay above 3.
		trail.trailRenderers = Children(trails, "trail", 6, typeof(TrailRenderer));
		TrailChangeColor tcc = Add<TrailChangeColor>(trails);
		tcc.mMat = Mat("Trail", 1, 1, 1);
		tcc.oriColor = new Color(1, 1, 1);
		tcc.redColor = new Color(1, 0, 0);
		trail.trailChangeColor = tcc;
		// Trail 1 gets a second, red TrailRenderer as a child beside its own.
		TrailChangeColor1 twoTrails = Add<TrailChangeColor1>(trail.trailRenderers[1]);
		twoTrails.mTR = trail.trailRenderers[1].GetComponent<TrailRenderer>();
		twoTrails.redTR = Add<TrailRenderer>(Obj("red", trail.trailRenderers[1]));
		GameObject sparks = Particle(trail.trailRenderers[3], "sparks");
		TrialChangeColor2 sparkColor = Add<TrialChangeColor2>(sparks);
		sparkColor.ps = sparks.GetComponent<ParticleSystem>();
		sparkColor.mMat = Mat("Spark", 1, 1, 0);
		sparkColor.redMat = Mat("SparkRed", 1, 0, 0);

		GameObject fx = Obj("Particles", ballGo);
		BallParticle particles = Add<BallParticle>(fx);
		GameObject[] fire = Children(fx, "fire", 5, typeof(ParticleSystem));
		// Only fire0 stays active; the full array also goes to ColorController below.
		for (int i = 1; i < 5; i++) Off(fire[i]);
		particles.speedUp01Effects = new[] { fire[0] };
		particles.speedUp02Effects = Children(fx, "fireSmoke", 1, typeof(ParticleSystem));
		particles.speedUp03Effects = Children(fx, "largeFireSmoke", 1, typeof(ParticleSystem));
		particles.speedUp04Effects = Children(fx, "largeFireSmokeLight", 1, typeof(ParticleSystem));
		particles.circlePS = Add<ParticleSystem>(Obj("circle", fx));

		GameObject points = Obj("LightPoints", ballGo);
		BallLightPoint light = Add<BallLightPoint>(points);
		light.yellowLightPoint = Obj("yellow", points);
		light.rabbitLightPoint = Obj("rabbit", points);
		light.redPoint = Obj("red", points);
		// The yellow point is the current one at start.
		light.currLightPoint = light.yellowLightPoint;
		BallLightPointChangeColor blpcc = Add<BallLightPointChangeColor>(light.rabbitLightPoint);
		blpcc.mLightPoint = Obj("normal", light.rabbitLightPoint);
		blpcc.redLightPoint = Obj("red", light.rabbitLightPoint);
		light.blpcc = blpcc;

		GameObject dead = Obj("BallDead");
		BallDead ballDead = Add<BallDead>(dead);
		// Four dead effects, as many as the values id % 4 can take when ball skins pick a dead
		// effect type in RegisterPrefabs.
		ballDead.deadEffects = Children(dead, "dead", 4, typeof(ParticleSystem));
		ballDead.newEffect = Children(dead, "newDead", 2, typeof(ParticleSystem));
		Add<FollowBallNpc>(At(Obj("FollowBallNpc"), 0, 14.27f, 45.88f));

		// cameras
		GameObject camGo = At(Obj("Main Camera", null, "MainCamera"), 0, 41.97198f, -50);
		Camera cam = Add<Camera>(camGo);
		cam.cullingMask = 2871;
		ball.mainCamera = cam;
		MainCameraController follow = Add<MainCameraController>(camGo);
		follow.ballTrans = ballGo.transform;
		follow.Yoffset = 21.97198f;
		follow.posZ = -50;

		// scene looks and effects
		GameObject sceneGo = Obj("Scene");
		GameObject bg = At(Obj("Bg", sceneGo), 0, 0, 40);
		Add<MeshRenderer>(bg);
		Add<FitScaleBg>(bg);
		ColorController colors = Add<ColorController>(sceneGo);
		colors.simpleBgRenderer = bg.GetComponent<MeshRenderer>();
		colors.simpleBgMats = Mats("Bg");
		colors.triggerMat = Mat("Trigger", 1, 1, 1);
		colors.triggerMatss = Mats("Trigger");
		colors.ballMat = Mat("Ball", 1, 1, 1);
		colors.ballMatArr = Mats("Ball");
		// Five sprite names to go with the five materials each that Mats makes.
		colors.spriteNameArr = new[] { "bg01", "bg02", "bg03", "bg04", "bg05" };
		colors.animaSpriteArr = new[] { Add<UISprite>(Obj("AnimaBg", sceneGo)) };
		colors.ball = ball;
		colors.bp = particles;
		colors.speedup01Arr = fire;
		SceneColorController scc = Add<SceneColorController>(sceneGo);
		scc.cylinderMat = Mat("Cylinder", 0.3f, 0.3f, 0.6f);
		colors.scc = scc;
		colors.tcc = tcc;
		TipMask tip = Add<TipMask>(sceneGo);
		tip.mask = Off(Obj("TipMask", sceneGo));
		Add<MeshRenderer>(tip.mask);
		Add<CombineStatic>(Obj("Static", sceneGo));
		GameObject queueBg = Obj("QueueBg", sceneGo);
		Add<SpriteRenderer>(queueBg).sharedMaterial = Mat("Sprite", 1, 1, 1);
		Add<QueueBg>(queueBg);
		ParticleSystemController psc = Add<ParticleSystemController>(sceneGo);
		psc.boingMat = Mat("Boing", 1, 1, 1);
		psc.motivateTipTexture = new Texture[11];
		// Eleven textures, named tip0 to tip10.
		for (int i = 0; i < 11; i++) psc.motivateTipTexture[i] = new Texture { name = "tip" + i };

		// UI
		GameObject ui = Obj("UI Root");
		GameObject uiCam = Obj("Camera", ui);
		Camera uiCamera = Add<Camera>(uiCam);
		uiCamera.orthographic = true;
		Add<UICamera>(uiCam);
		UIFrame.UIManager uiManager = Add<UIFrame.UIManager>(ui);

		// Player and Program's Flick look up this name to press and drag.
		GameObject touch = Obj("TouchArea", ui);
		Add<BoxCollider>(touch);
		Add<UIWidget>(touch).width = 720;
		Add<FitWidget_FullScreen>(touch);
		PlatformControl control = Add<PlatformControl>(touch);
		control.platformTrans = tower.transform;
		// Player's swipe steps are worked out for this value and the 480-pixel screen: 360 / 480 =
		// 0.75 degrees per pixel, so its largest step of 60 pixels asks for 45 degrees.
		control.rotateSpeed = 360;
		control.maxRotateSpeed = 100;
		control.minSwipeDistX = 0.01f;

		GameObject gameUiGo = Obj("GameUI", ui);
		GameUI gameUI = Add<GameUI>(gameUiGo);
		gameUI.uiType = UIType.FullScreen;
		gameUI.buttons = new[] { Button(gameUiGo, "PauseBtn") };
		Add<UISinglePress>(gameUI.buttons[0]);
		GameObject top = Obj("Top", gameUiGo);
		Add<UIWidget>(top);
		Add<FitScaleWidget>(top).type = FitScaleWidget.BorderType.Top;
		gameUI.level = Label(top, "Level");
		gameUI.score = Label(top, "Score");
		gameUI.motivateTip = Label(gameUiGo, "MotivateTip");
		gameUI.continueTip = Label(gameUiGo, "ContinueTip");
		gameUI.swipeHint = Obj("SwipeHint", gameUiGo);
		Add<UISprite>(gameUI.swipeHint);
		LightTween glow = Add<LightTween>(gameUI.swipeHint);
		glow.GetComponent<TweenAlpha>().from = 0;
		glow.GetComponent<TweenAlpha>().AddOnFinished(new EventDelegate(glow.OnFinish));

		// It starts inactive, so Program's search for ReviveBtn or RestartBtn finds nothing until
		// the dead screen is shown.
		GameObject deadUiGo = Off(Obj("DeadUI", ui));
		DeadUI deadUI = Add<DeadUI>(deadUiGo);
		deadUI.uiType = UIType.FullScreen;
		deadUI.reviveBtn = Button(deadUiGo, "ReviveBtn");
		deadUI.restartBtn = Button(deadUiGo, "RestartBtn");
		Add<DeadUILevel>(Obj("Level", deadUiGo));

		SuccessUI success = BuildSuccessUI(ui);

		// Program waits for "RateUI" to be found and then taps "RateBtn".
		GameObject rateUiGo = Off(Obj("RateUI", ui));
		RateUI rateUI = Add<RateUI>(rateUiGo);
		rateUI.uiType = UIType.Queue;
		rateUI.bgMask = Obj("Mask", rateUiGo);
		Add<UISprite>(rateUI.bgMask);
		Add<FitWeight_>(rateUI.bgMask);
		rateUI.rateBg = Obj("Window", rateUiGo);
		Add<UIWidget>(rateUI.rateBg);
		rateUI.fitScale_Windows = Add<FitScale_Windows>(rateUI.rateBg);
		rateUI.showAnimaCurve = Curve(0, 0, 0.7f, 1.1f, 1, 1);
		rateUI.hideAnimaCurve = Curve(0, 0, 1, 1);
		Button(rateUI.rateBg, "RateBtn", rateUI.ClickRateBtn);
		Button(rateUI.rateBg, "CloseBtn", rateUI.ClickCloseBtn);

		GameObject transGo = Off(Obj("TransitionUI", ui));
		TransitionUI trans = Add<TransitionUI>(transGo);
		trans.uiType = UIType.Window;
		// The private tweens are set through Set. The two halves slide in from -480 and +480, one
		// screen width either side, over 0.3 seconds each.
		Set(trans, "bg01Tween", Slide(transGo, "bg01", -480));
		Set(trans, "bg02Tween", Slide(transGo, "bg02", 480));
		GameObject loading = Obj("Loading", transGo);
		Set(trans, "loading", loading);
		UISprite[] dots = new UISprite[8];
		for (int i = 0; i < 8; i++) dots[i] = Add<UISprite>(Obj("dot" + i, loading));
		Set(trans, "loadingElements", dots);
		Set(trans, "loadSingleColor", new Color(1, 1, 1));
		Set(trans, "loadOtherColor", new Color(0.4f, 0.4f, 0.4f));

		// UIManager receives the five screens in this order.
		uiManager.uis = new UIFrame.BaseUI[] { gameUI, deadUI, success, rateUI, trans };

		// the tuning panels of the debug build, left off
		GameObject tuning = Off(Obj("TuningPanel", ui));
		ShouGanFuck tune = Add<ShouGanFuck>(tuning);
		tune.para01 = Label(tuning, "gravity");
		tune.para02 = Label(tuning, "startDrag");
		tune.para03 = Label(tuning, "endDrag");
		tune.para04 = Label(tuning, "rotateSpeed");
		tune.pc = control;
		InputInput inputs = Add<InputInput>(tuning);
		inputs.con = control;
		inputs.uiInput = Add<UIInput>(Obj("input", tuning));
		inputs.uiInput1 = Add<UIInput>(Obj("input1", tuning));
		inputs.uiInput2 = Add<UIInput>(Obj("input2", tuning));
		inputs.uiInput.label = Label(inputs.uiInput.gameObject, "Label");
		inputs.uiInput1.label = Label(inputs.uiInput1.gameObject, "Label");
		inputs.uiInput2.label = Label(inputs.uiInput2.gameObject, "Label");

		// Wake must come last so that every field above is set before any Awake runs.
		Wake();
	}

	static TweenPosition Slide (GameObject parent, string name, float fromX)
	{
		GameObject go = Obj(name, parent);
		Add<UISprite>(go);
		TweenPosition tp = Add<TweenPosition>(go);
		tp.from = new Vector3(fromX, 0, 0);
		tp.to = Vector3.zero;
		tp.duration = 0.3f;
		// Disabled so that the slide does not play when the scene wakes.
		tp.enabled = false;
		return tp;
	}

	static T Tween<T> (GameObject go, float duration) where T : UITweener
	{
		T tw = Add<T>(go);
		tw.duration = duration;
		// Left disabled with the given duration, so it plays only when the screen starts it.
		tw.enabled = false;
		return tw;
	}

	static SuccessUI BuildSuccessUI (GameObject ui)
	{
		// An inactive child of the UI root, so the screen and its NextLevelBtn stay hidden until
		// shown.
		GameObject go = Off(Obj("SuccessUI", ui));
		SuccessUI s = Add<SuccessUI>(go);
		s.uiType = UIType.FullScreen;
		s.bgMask = Obj("Mask", go);
		Add<UISprite>(s.bgMask);
		Add<FitWidgetfff>(s.bgMask);
		s.sucessLabelBg = Add<UIWidget>(Obj("LabelBg", go));
		s.passLabel = Label(go, "PassLabel");
		s.passLabelTweenAlpha = Tween<TweenAlpha>(s.passLabel.gameObject, 0.3f);
		s.passLabelTweenPosition = Tween<TweenPosition>(s.passLabel.gameObject, 0.3f);
		s.passLabelTweenScale = Tween<TweenScale>(s.passLabel.gameObject, 0.3f);
		s.npcBall = Obj("NpcBall", go);
		s.chatPanel = Obj("ChatPanel", go);
		s.chatText = Label(s.chatPanel, "Text");
		s.currScore = Label(go, "Score");
		GameObject best = Obj("Best", go);
		s.bestScore = Label(best, "Value");
		s.bestScoreLabel = Label(go, "BestLabel");
		s.passLevelLabel01 = Label(go, "PassLevel01");
		s.passLevelLabel02 = Label(go, "PassLevel02");
		// These two tweens are not stored in any field.
		Tween<TweenAlpha>(s.passLevelLabel02.gameObject, 0.3f);
		Tween<TweenScale>(s.passLevelLabel02.gameObject, 0.3f);
		s.levelPassTween = Tween<TweenPosition>(s.passLevelLabel01.gameObject, 0.3f);
		s.newBestObj = Obj("NewBest", go);
		s.newBestLabel01 = Label(s.newBestObj, "Label01");
		s.newBestLabel02 = Label(s.newBestObj, "Label02");
		s.ta01 = Tween<TweenAlpha>(s.newBestLabel01.gameObject, 0.3f);
		s.ta02 = Tween<TweenAlpha>(s.newBestLabel02.gameObject, 0.3f);
		s.ts01 = Tween<TweenScale>(s.newBestObj, 0.3f);
		s.deadUILevel = Add<DeadUILevel>(Obj("Level", go));
		GameObject pass = Obj("Pass", go);
		Add<UISprite>(pass);
		s.passTP = Tween<TweenPosition>(pass, 0.4f);
		s.passTA = Tween<TweenAlpha>(pass, 0.4f);
		s.passTS = Tween<TweenScale>(pass, 0.4f);
		// Program taps NextLevelBtn by name once its collider is enabled.
		s.nextLevelBtn = Button(go, "NextLevelBtn", s.ClickNextLevel);
		s.nextLevelTS = Tween<TweenScale>(s.nextLevelBtn, 0.5f);
		s.nextLevelTA = Tween<TweenAlpha>(s.nextLevelBtn, 0.5f);
		// The next-level button fades in from fully transparent.
		s.nextLevelTA.from = 0;
		s.level = Label(go, "Level");
		return s;
	}

	// Wakes the finished scene's objects in the order they were made.
	static void Wake ()
	{
		List<GameObject> list = roots;
		// The list is swapped out before activation, so an object made without a parent during an
		// Awake goes to the new list. Adding to the list being looped over would throw; such an
		// object stays inactive until the next Wake.
		roots = new List<GameObject>();
		foreach (GameObject go in list) go.SetActive(true);
	}
}
