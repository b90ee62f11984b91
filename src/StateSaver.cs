/*
 * Persists the active flag of every object in the active scene into PlayerPrefs and restores it in
 * Awake. Each object is stored under a key made of a "SaveState:" prefix and its hierarchy path
 * joined with colons. ForceSave only raises a flag, and Start raises it every three seconds.
 * LateUpdate does the actual save once camera movement is enabled and no hourglass is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StateSaver : MonoBehaviour
{
    private const float SaveInterval = 3f;

    private static bool saveNeeded = false;

    public static event Action PerformStateSave;

    /// <summary>
    /// True only while Awake is restoring saved states.
    /// </summary>
    public static bool IsOnStartup { get; set; }

    void Awake()
    {
        if (StateAvailable)
        {
            IsOnStartup = true;
            foreach (var o in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                LoadRecursive("SaveState:", o.transform);
            }

            IsOnStartup = false;
        }
    }

    System.Collections.IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(SaveInterval);
            ForceSave();
        }
    }

    public static void ForceSave()
    {
        saveNeeded = true;
    }

    void LateUpdate()
    {
        if (saveNeeded && CameraManager.Instance.IsMovementEnabled && !CameraManager.Instance.IsShowHourglass)
        {
            DoSave();
            saveNeeded = false;
        }
    }

    private static void DoSave()
    {
        // Subscribers run before the walk, so any object they toggle is captured in this same
        // save.
        PerformStateSave?.Invoke();
        
        PlayerPrefs.SetInt("SaveState", 1);
        foreach (var o in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            SaveRecursive("SaveState:", o.transform);
        }
    }

    /// <summary>
    /// Holds the last value written for each key so that only changed flags are written; Reset
    /// clears it so the next save rewrites everything.
    /// </summary>
    private static Dictionary<string, bool> _cache = new Dictionary<string, bool>();

    private static void SaveRecursive(string name, Transform t)
    {
        var objName = name + t.gameObject.name;
        var activeSelf = t.gameObject.activeSelf;
        // Example: root "Room" with child "Door" gives the keys "SaveState:Room" and
        // "SaveState:Room:Door".
        if (!_cache.TryGetValue(objName, out var cachedActiveSelf) || cachedActiveSelf != activeSelf)
        {
            PlayerPrefs.SetInt(objName, activeSelf ? 1 : 0);
            _cache[objName] = activeSelf;
        }

        foreach (Transform child in t)
        {
            SaveRecursive(objName + ":", child);
        }
    }

    private void LoadRecursive(string name, Transform t)
    {
        // A missing key falls back to the object's current state, so objects without a saved entry
        // stay as they are.
        t.gameObject.SetActive(
                PlayerPrefs.GetInt(name + t.gameObject.name, t.gameObject.activeSelf ? 1 : 0) == 1
        );
        foreach (Transform child in t)
        {
            LoadRecursive(name + t.gameObject.name + ":", child);
        }
    }

    public static void Reset()
    {
        // These two UserData values are read before DeleteAll wipes every key and are written back
        // afterwards, so they survive a reset.
        var boughtNoAds = UserData.BoughtNoAds;
        var donated = UserData.Donated;
        PlayerPrefs.DeleteAll();
        _cache.Clear();
        UserData.BoughtNoAds = boughtNoAds;
        UserData.Donated = donated;
    }

    /// <summary>
    /// Unlike the save keys, this path has no prefix, for example "Room:Door".
    /// </summary>
    public static string GetObjectName(Transform t)
    {
        string result = t.gameObject.name;
        while (t.parent)
        {
            t = t.parent;
            result = t.gameObject.name + ":" + result;
        }

        return result;
    }

    public static bool StateAvailable => PlayerPrefs.GetInt("SaveState", 0) == 1;
}
