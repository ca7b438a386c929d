/*
 * Registers three scene builders, title, prison and end, whose positions in Host.scenes are the
 * indices that loading uses; Program loads index 0 first. The prison builder creates the level's
 * objects, wires the player's components to one another, and gives the environment and the sentry
 * their layers, from which the physics masks are built.
 */
using UnityEngine;

/// <summary>
/// The scenes in build order, made of the project's real classes with the values that their scene
/// files would give them in the inspector.
/// </summary>
public static class Scenes {
	/// <summary>
	/// These are layer numbers, and a mask is 1 &lt;&lt; layer, so the gun's mask is 256 | 512 =
	/// 768.
	/// </summary>
	const int Environment = 8, Sentry = 9;

	public static void Register() {
		Host.scenes.Add(Title);
		Host.scenes.Add(Prison);
		Host.scenes.Add(End);
	}

	static void Title() {
		Make("Title",Vector3.zero).AddComponent<TitleScreen>().titleLogo = new Texture2D { name = "TitleLogo" };
		Make("Manager",Vector3.zero).AddComponent<GameManager>();
	}

	static void Prison() {
		// The floor is 1 high and centred at y -0.5, so its top is at y 0, where the 2-high player
		// box centred at y 1 rests.
		Box(Make("Floor",new Vector3(0,-0.5f,10)),new Vector3(30,1,50),false).gameObject.layer = Environment;
		Box(Make("Back Wall",new Vector3(0,3,-4)),new Vector3(6,6,0.5f),false).gameObject.layer = Environment;
		Box(Make("Cover Wall",new Vector3(6,1,9)),new Vector3(4,2,0.5f),false).gameObject.layer = Environment;
		// Prefab takes it out of the scene's objects, so it gets no frames, and both Death
		// components below are given this same object.
		GameObject deathEffect = Host.Prefab(new GameObject("DeathEffect"));

		GameObject player = Make("Player",new Vector3(0,1,0));
		player.tag = "Player";
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.height = 2;
		controller.radius = 0.5f;
		controller.stepOffset = 0.3f;
		ThirdPersonMovement movement = player.AddComponent<ThirdPersonMovement>();
		movement.environmentLayers = 1 << Environment;
		Animator anim = player.AddComponent<Animator>();
		SimpleAnimation animation = player.AddComponent<SimpleAnimation>();
		animation.anim = anim;
		animation.movement = movement;
		player.AddComponent<AudioSource>();
		player.AddComponent<AnimationEvents>().footstepSound = new AudioClip { name = "Footstep" };
		OneShotGun gun = player.AddComponent<OneShotGun>();
		gun.fireReferencePoint = Make("Muzzle",new Vector3(0,0.5f,0.6f),player).transform;
		gun.anim = anim;
		gun.controller = movement;
		// Only the gun's mask adds the sentry layer; the camera and the eye's capture see the
		// environment layer alone.
		gun.mask = 1 << Environment | 1 << Sentry;
		gun.rayBlast = Effect("RayBlast");
		player.AddComponent<ClipEvents>().anim = anim;
		Make("CameraSubject",Vector3.zero,player).tag = "CameraSubject";
		GameObject shotPoint = Make("ShotPoint",new Vector3(0,0.5f,0),player);
		shotPoint.tag = "ShotPoint";
		Box(shotPoint,new Vector3(0.5f,0.5f,0.5f),true);
		Death(shotPoint,player,deathEffect);

		GameObject camera = Make("Main Camera",new Vector3(0,2.2f,-8));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<ThirdPersonCamera>().lineOfSightLayers = 1 << Environment;

		GameObject sentry = Make("Sentry",new Vector3(0,1,12));
		sentry.layer = Sentry;
		Box(sentry,new Vector3(1,2,1),false);
		PatrolRoute route = sentry.AddComponent<PatrolRoute>();
		route.agent = sentry.AddComponent<NavMeshAgent>();
		route.agent.speed = 3.5f;
		route.patrolPoints = new[] { new Vector3(-6,1,12), new Vector3(0,1,12), new Vector3(6,1,12) };
		route.patrolHangTimes = new[] { 2f, 2f, 2f };
		route.loopPath = false;
		Death(sentry,sentry,deathEffect);
		GameObject eye = Make("Eye",new Vector3(0,0.5f,0),sentry);
		// This is a trigger box 10 by 2 by 10 around the eye, so the host's trigger pass sends
		// OnTriggerEnter and OnTriggerStay to the eye whenever another collider, such as the
		// player's controller, overlaps it.
		Box(eye,new Vector3(10,2,10),true);
		LineOfSightCapture capture = eye.AddComponent<LineOfSightCapture>();
		capture.lineOfSightPoint = eye.transform;
		capture.rayBeam = Effect("RayBeam");
		capture.mask = 1 << Environment;

		Box(Make("Goal",new Vector3(0,1,24)),new Vector3(4,2,2),true).gameObject.AddComponent<Goal>();
	}

	static void End() {
		Make("End",Vector3.zero).AddComponent<EndScreen>();
	}

	/// <summary>
	/// The parent is set first so that localPosition is taken relative to it; the world position
	/// then follows the parent's position and rotation.
	/// </summary>
	static GameObject Make(string name, Vector3 localPosition, GameObject parent = null) {
		GameObject made = new GameObject(name);
		if(parent != null) {
			made.transform.parent = parent.transform;
		}
		made.transform.localPosition = localPosition;
		return made;
	}

	static BoxCollider Box(GameObject owner, Vector3 size, bool isTrigger) {
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}

	static void Death(GameObject owner, GameObject parent, GameObject deathEffect) {
		Death death = owner.AddComponent<Death>();
		death.parent = parent;
		death.deathEffect = deathEffect;
	}

	static GameObject Effect(string name) {
		GameObject effect = Host.Prefab(new GameObject(name));
		effect.AddComponent<RayEffect>();
		return effect;
	}
}
