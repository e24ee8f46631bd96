// Does the engine's part for a level, as its scene would: makes the objects with their tags, components
// and fields, runs frames, presses Swip and delivers the swipe trigger's contacts.
using System;
using UnityEngine;
using UnityEngine.UI;

// Tags are set in the initializers, before the first frame, so lookups by tag from Start or Update
// already find these objects.
GameObject hero = new GameObject("Hero") { tag = "Player" };
Animator heroAnimator = hero.AddComponent<Animator>();
AnimHandler anim = hero.AddComponent<AnimHandler>();
anim.Player = hero;
anim.mythrow = new GameObject("ThrowButton").AddComponent<Button>();
anim.swip = new GameObject("Swip");
anim.swip.transform.SetParent(hero.transform);
SwipHandler swip = anim.swip.AddComponent<SwipHandler>();

HealthStaminaHandler health = new GameObject("HealthHandler") { tag = "HealthHandler" }.AddComponent<HealthStaminaHandler>();
health.HealthBar = new GameObject("HealthBar").AddComponent<Image>();
health.Stars = new GameObject("Stars").AddComponent<Image>();
// Image fills start at 1 in the stub, so the stars are emptied first to make any gain show in the
// last line.
health.Stars.fillAmount = 0f;
new GameObject("AnimationsHandler").AddComponent<AudioSource>();

GameObject policeCar = new GameObject("PoliceCar") { tag = "PoliceCar" };
policeCar.AddComponent<SplitCarScript>();
foreach (string part in new[] { "Body", "Door", "Wheel" })
    new GameObject(part).transform.SetParent(policeCar.transform);
GameObject pedestrian = new GameObject("Pedestrian") { tag = "Pedestrians" };
Animator pedestrianAnimator = pedestrian.AddComponent<Animator>();

for (int frame = 0; frame < 10; frame++)
    Engine.Frame(1f / 60f);
anim.Swip();
// No physics runs here, so each contact is delivered by hand: the collider is added just now and
// passed to the one-argument OnTriggerEnter of each script on Swip.
swip.gameObject.SendMessage("OnTriggerEnter", policeCar.AddComponent<BoxCollider>());
swip.gameObject.SendMessage("OnTriggerEnter", pedestrian.AddComponent<BoxCollider>());
for (int frame = 0; frame < 10; frame++)
    Engine.Frame(1f / 60f);

Console.WriteLine("Hero plays: " + heroAnimator.played);
// SplitCarScript.SplitCar unparents each part and gives it a Rigidbody, so a split car shows 0
// here and true for each part below.
Console.WriteLine("Police car parts still on the car: " + policeCar.transform.childCount);
foreach (string part in new[] { "Body", "Door", "Wheel" })
    Console.WriteLine("  " + part + " falls free: " + (GameObject.Find(part).GetComponent<Rigidbody>() != null));
Console.WriteLine("Pedestrian plays: " + pedestrianAnimator.played);
Console.WriteLine("Stars fill: " + health.Stars.fillAmount);
