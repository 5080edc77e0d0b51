using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Does the host's part: loads a scene, then plays a frame for each line of standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "Main1");
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) Play(line);
    }

    public static void Load(string scene)
    {
        Scenes.AddToBuild();
        SceneManager.LoadScene(scene);
        Engine.Frame(null);
    }

    // A key's name is held in the frame; any other word is pressed.
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToLookup(w => Enum.IsDefined(typeof(KeyCode), w));
        Engine.Frame(() => words[false].ToList().ForEach(Press), words[true].Select(Enum.Parse<KeyCode>).ToArray());
    }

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
            // As physics does, each side hears of it with the other's collider.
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
