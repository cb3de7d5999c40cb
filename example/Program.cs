// The engine's part on the stand-in in stubs/: builds the scenes (Scene.cs), presses keys and
// buttons, steps frames and prints what the scripts in src/ did. Fallschirm logs every frame.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Plays the menu scene and then level 1 frame by frame through Engine.Step. It feeds in the page's
// login answer, key presses and button calls, and prints the state each one leaves. Engine state
// is static, so each step sees what the earlier steps left behind, and the level-1 objects are
// built only after the load has switched levels.
var (menu, portal) = Scene.Menu();
Engine.Step(0.1f);
portal.OnKongregateAPILoaded("42|Streamer|t0ken");  // the page's answer once the portal's API is up
Console.WriteLine($"portal user {portal.userId} {portal.username}");
menu.Fullscreen();
menu.VisitYoutubeChannel();
menu.StartGame(1);
Console.WriteLine($"full screen {Screen.fullScreen}, loading panel {menu.LadenStatus.activeSelf}");
// LoadLevelAsync starts at progress 0 and each Engine.Step adds 0.25. The level switches only on
// the frame after progress reaches 1, so the loop prints four bar values and then stops.
for (Engine.Step(0.1f); Application.loadedLevel != 1; Engine.Step(0.1f))
	Console.WriteLine($"loading bar {menu.progressbarFilled.rectTransform.localScale.x}");
// Single throws unless exactly one portal is left. The level switch removes every object whose
// GameObject was not marked by DontDestroyOnLoad.
Console.WriteLine($"level 1 loaded, portal user still {Object.FindObjectsOfType<KongregateAPI>().Single().username}");

var (chute, fame, tip) = Scene.Level1();
var walker = chute.player.GetComponent<FPSRigidBodyWalker>();
var body = chute.player.GetComponent<Rigidbody>();
void Say(string what) => Console.WriteLine($"t={Time.timeSinceLevelLoad} {what}");
Engine.Step(0.5f);
Say($"tip sound played {tip.GetComponent<AudioSource>().played.Count}x, its script enabled {tip.enabled}");

// These two fields are set by hand as a long fall would leave them.
walker.grounded = false;
walker.fallingDistance = 20;
Engine.Step(0.5f);
Say($"falling: parachute prompt {chute.text.enabled}");
// Step replaces the key set on each call, so Space counts as pressed in this frame only.
Engine.Step(0.5f, KeyCode.Space);
Say($"Space: fall damage x{walker.fallDamageMultiplier}, drag {body.drag}");
walker.grounded = true;
Engine.Step(0.5f);
Say($"landed: drag {body.drag}, fall damage x{walker.fallDamageMultiplier}");
Engine.Step(1);
Say($"fall damage x{walker.fallDamageMultiplier}, falling distance {walker.fallingDistance}");

fame.int_kills = fame.kills_proMinute = 5;  // five enemies died
// Seven 10-second frames cover 70 seconds of level time, which is past both the 30-second payout
// and the one-minute update.
for (int i = 0; i < 7; i++) { Engine.Step(10); Say($"{fame.viewer.text}, {fame.money.text}, {fame.famous.text}, {fame.kills.text}"); }

Engine.Step(0.1f, KeyCode.L);
Say($"L: shop {fame.BuyMenu.activeSelf}, time x{Time.timeScale}, cursor {Cursor.visible} {Cursor.lockState}");
fame.SetWeaponTyp("Item"); fame.SetNumber(1); fame.BuyItem(4);
fame.SetWeaponTyp("Ammo"); fame.SetNumber(0); fame.BuyItem(1);
Say($"bought for 4$ and 1$: {fame.fl_money:0.00}$ left, at the spawner {string.Join(", ", Scene.AtSpawner())}");

// The second call undoes the first. The shop is still open from L, so time goes back to the shop's
// 0.15 rather than 1.
for (int i = 0; i < 2; i++)
{
	fame.Pause();
	Say($"Pause: time x{Time.timeScale}, pause text {fame.pause.enabled}, muted {Object.FindObjectsOfType<AudioSource>().All(a => a.mute)}");
}
fame.Exit();
Say($"Exit: quit asked {Application.quitAsked}, the program ends");
