/*
 * Builds one scene from stub GameObjects (a player with a child arm, an enemy, a wall, an orbiting
 * camera, a bullet and a missile), then drives it with Engine.Run and Engine.Trigger and prints
 * the state after each step. Hurtable and Health are local helpers: Hurtable gives an object a
 * collider and a DealDamage with a given health, and Health reads that health back.
 */
using System;
using UnityEngine;

// The host's part for one scene: builds it, then runs each script's job once.
var player = Hurtable(Tags.player, 10);
var arm = new GameObject("arm");
arm.transform.parent = player.transform;
var enemy = Hurtable("Enemy", 3);
new GameObject("wall") { tag = "Wall" }.AddComponent<Collider>();
var camera = new GameObject("camera").AddComponent<MouseRotating>();
camera.target = player.transform;
var bullet = new GameObject("bullet");
bullet.AddComponent<Rigidbody>();
bullet.AddComponent<BulletScript>().SetFireDirection(-1);
var missile = new GameObject("missile");
missile.AddComponent<Rigidbody>();
var script = missile.AddComponent<SimpleBulletOrMissile>();
script.tagsToCheck = new[] { "Enemy", Tags.player, "Wall" };
script.destroyTime = 3f;
// Run steps in 0.02 s frames until time passes its end less 0.01 s, so this is a single frame.
// Each MonoBehaviour on an active object gets Start, then FixedUpdate, Update and LateUpdate.
Engine.Run(0.02f);

Console.WriteLine($"velocity: bullet {bullet.GetComponent<Rigidbody>().velocity}, missile {missile.GetComponent<Rigidbody>().velocity}");
Engine.Trigger(bullet, arm.AddComponent<Collider>());
Console.WriteLine($"bullet hits the player's arm: player health {Health(player)}, bullet active {bullet.activeSelf}");
bullet.SetActive(true);
Engine.Run(0.9f);
Console.WriteLine($"bullet enabled again, 0.9 s on: active {bullet.activeSelf}");
Engine.Trigger(missile, enemy.GetComponent<Collider>());
Engine.Run(0.02f);
Console.WriteLine($"missile hits the enemy: enemy health {Health(enemy)}, missile gone {!missile}");
Input.axes["Mouse X"] = 2;
Input.mouseButtons[0] = true;
Engine.Run(0.1f);
Console.WriteLine($"mouse dragged: camera at {camera.transform.position}, distance {camera.distance}");
camera.ChangeDistance(5);
Console.WriteLine($"zoom pressed: distance {camera.distance}");

static GameObject Hurtable(string tag, int health)
{
    var go = new GameObject(tag) { tag = tag };
    go.AddComponent<Collider>();
    go.AddComponent<DealDamage>().health = health;
    return go;
}

static int Health(GameObject go) => go.GetComponent<DealDamage>().health;
