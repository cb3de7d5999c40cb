// The scenes' part, which the editor plays in Unity: builds the objects and wires their public
// fields. Art and sounds are blank placeholders. The tests build their scenes here too.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// ItemSpawner is placed here. AtSpawner finds bought items by an exact match on this position,
	/// and Engine.live keeps creation order, so names come out in the order they were bought.
	/// </summary>
	public static readonly Vector3 spawner = new Vector3(5, 0, 2);

	public static string[] AtSpawner() => Object.FindObjectsOfType<GameObject>()
		.Where(g => g.transform.position.Equals(spawner) && g.name != "ItemSpawner").Select(g => g.name).ToArray();

	/// <summary>
	/// Each call makes a new GameObject, so every UI text and image sits on an object of its own.
	/// </summary>
	public static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	public static (MainMenu menu, KongregateAPI portal) Menu()
	{
		var menu = Add<MainMenu>("MainMenu");
		menu.progressbarFilled = Add<Image>("ProgressbarFilled");
		menu.LadenStatus = new GameObject("LadenStatus");
		// Starts hidden; the tests expect StartGame to show it.
		menu.LadenStatus.SetActive(false);
		return (menu, Add<KongregateAPI>("KongregateAPI"));
	}

	public static (Fallschirm chute, FamousSystem fame, Sound tip) Level1()
	{
		var player = new GameObject("Player");
		player.AddComponent<Rigidbody>();
		// The player starts standing, so nothing counts as a fall until grounded is cleared.
		player.AddComponent<FPSRigidBodyWalker>().grounded = true;
		var chute = Add<Fallschirm>("Fallschirm");
		chute.player = player.transform;
		chute.text = Add<Text>("ParachutePrompt");

		var fame = Add<FamousSystem>("FamousSystem");
		fame.viewer = Add<Text>("Viewer"); fame.money = Add<Text>("Money"); fame.famous = Add<Text>("Famous");
		fame.kills = Add<Text>("Kills"); fame.alert_text = Add<Text>("Alert"); fame.pause = Add<Text>("Pause");
		fame.pause.enabled = false;
		fame.notification = Add<Image>("Notification");
		fame.BuyMenu = new GameObject("BuyMenu");
		// The spawner carries an AudioSource so that sounds played there can be counted through
		// its played list.
		fame.ItemSpawner = Add<AudioSource>("ItemSpawner").gameObject;
		fame.ItemSpawner.transform.position = spawner;
		fame.Weapon = new[] { new GameObject("Pistol"), new GameObject("Rifle") };
		fame.Ammo = new[] { new GameObject("PistolAmmo"), new GameObject("RifleAmmo") };
		fame.bonusyeah = new AudioClip();

		// Sound is added next to the AudioSource, so the Sound's GetComponent finds that source.
		var tip = Add<AudioSource>("TipSound").gameObject.AddComponent<Sound>();
		tip.tipp = new AudioClip();
		return (chute, fame, tip);
	}
}
