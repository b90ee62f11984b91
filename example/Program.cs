// The start: does the Unity player's part. It loads the Startup scene, runs frames until the
// services are started and the Menu scene is active, and prints the active scene's name.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Host.AddScene("Startup", () => new GameObject("Startup").AddComponent<Startup>());
Host.AddScene("Menu", () => { });
SceneManager.LoadScene("Startup");
while (SceneManager.GetActiveScene().name != "Menu")
	Host.Frame(1 / 30f);
Console.WriteLine(SceneManager.GetActiveScene().name);
