using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part: loads a scene, then plays one frame for each line of standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "Main1");
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Load(string scene)
    {
        Scenes.AddToBuild();
        SceneManager.LoadScene(scene);
        Engine.Frame(null);
    }

    // One frame: a key's name is held; any other word clicks a button or is touched by the player.
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode[] held = words.Where(IsKey).Select(w => Enum.Parse<KeyCode>(w)).ToArray();
        Engine.Frame(() =>
        {
            foreach (string word in words.Where(w => !IsKey(w)))
            {
                Press(word);
            }
        }, held);
    }

    static bool IsKey(string word) => Enum.IsDefined(typeof(KeyCode), word);

    static void Press(string word)
    {
        // A quiz box is found by the answer shown on it.
        GameObject target = GameObject.Find(word)
            ?? Object.FindObjectsOfType<TMP_Text>().FirstOrDefault(t => t.text == word)?.transform.parent.gameObject;
        Button button = target?.GetComponent<Button>();
        Collider collider = target?.GetComponent<Collider>();
        if (button != null)
        {
            button.onClick.Invoke();
        }
        else if (collider != null && collider.enabled)
        {
            // As physics does, both sides hear of it, each with the other's collider.
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            player.SendMessage("OnTriggerEnter", collider);
        }
        else
        {
            Debug.LogWarning("Nothing to click or touch: " + word);
        }
    }
}
