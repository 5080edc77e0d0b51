/*
 * Builds each playable scene in code, object by object, and registers the builders under their
 * scene names so that a scene load can run them. Each builder creates GameObjects through Make,
 * which places every object at height zero and links it to an optional parent. Each builder then
 * adds the components the scripts need and fills in their public fields. Panels made with Hidden
 * start inactive, so their children cannot be found or pressed until a script shows them. Menu
 * buttons get their click listeners from MakeButton and are pressed by name from the host.
 */
using System;
using Invector.vCharacterController;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Makes the scenes as their scene files would, with each field that the editor sets.
public static class Scenes
{
    public static void AddToBuild()
    {
        // The keys are the names that SceneManager.LoadScene and Program.Load accept. The engine
        // runs the matching builder only after it has cleared the old scene's objects.
        SceneManager.scenesInBuild["Main1"] = Main1;
        SceneManager.scenesInBuild["School"] = School;
        SceneManager.scenesInBuild["CarQuiz"] = CarQuiz;
    }

    static void Main1()
    {
        GameObject canvas = Make("Canvas");
        MainGameMenu menu = canvas.AddComponent<MainGameMenu>();
        menu.mainMenu = Make("MainMenu", canvas);
        // ControlsMenu starts hidden, so its Back button cannot be found by name until the menu is
        // shown.
        menu.controlsMenu = Hidden("ControlsMenu", canvas);
        MakeButton("Play", menu.mainMenu, menu.Play1);
        MakeButton("Controls", menu.mainMenu, menu.ShowControlsMenu);
        MakeButton("Exit", menu.mainMenu, menu.ExitButton);
        MakeButton("Back", menu.controlsMenu, menu.BackToMainMenu);

        GameObject panel = Make("SettingsMenu", canvas);
        SettingsMenu settings = panel.AddComponent<SettingsMenu>();
        // The three quality buttons pass the indices 0, 1 and 2, and the tests read these back
        // through QualitySettings.GetQualityLevel.
        MakeButton("Low", panel, () => settings.SetQuality(0));
        MakeButton("Medium", panel, () => settings.SetQuality(1));
        MakeButton("High", panel, () => settings.SetQuality(2));
        MakeButton("FullScreen", panel, () => settings.SetFullScreen(true));
        MakeButton("Windowed", panel, () => settings.SetFullScreen(false));
    }

    static void School()
    {
        GameObject car = Make("Car", null, 2);
        // The car's controller starts disabled, so the car sits still until something enables it.
        car.AddComponent<PrometeoCarController>().enabled = false;
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<vThirdPersonController>();
        Make("Body", player).AddComponent<SkinnedMeshRenderer>();
        CarEnterExit carEnterExit = player.AddComponent<CarEnterExit>();
        carEnterExit.player = player;
        // Positions are world positions, so the EnterTrigger sits at (1, 0, 0) whatever the Car's
        // place. The same holds for ExitPoint at (1, 0, 2).
        carEnterExit.carEnterTrigger = Make("EnterTrigger", car, 1);
        carEnterExit.carEnterTrigger.AddComponent<BoxCollider>();
        carEnterExit.exitPoint = Make("ExitPoint", car, 1, 2);
        // CarCamera starts hidden while PlayerCamera is shown.
        carEnterExit.carCamera = Hidden("CarCamera");
        carEnterExit.playerCamera = Make("PlayerCamera");

        AgentController guide = Make("Guide", null, -5).AddComponent<AgentController>();
        guide.agent = guide.gameObject.AddComponent<NavMeshAgent>();
        guide.lineRenderer = guide.gameObject.AddComponent<LineRenderer>();
        // Six spots tagged Destination1 to Destination6, each 5 apart along z. For example, Spot3
        // is at (-10, 0, 15).
        for (int i = 1; i <= 6; i++) Make("Spot" + i, null, -10, 5 * i).tag = "Destination" + i;

        GameObject npc = Make("NPC", null, 30);
        npc.AddComponent<NavMeshAgent>();
        npc.AddComponent<Animator>();
        GameObject path = Make("Path");
        Make("Point1", path, 30);
        Make("Point2", path, 30, 12);
        Make("Point3", path, 18, 12);
        // The NPC's path is a parent object whose three children, in creation order, are the
        // patrol points.
        npc.AddComponent<NPCController>().path = path;

        GameObject coin = Make("Coin", null, 0, 8);
        coin.AddComponent<Collider>();
        coin.AddComponent<AudioSource>();
        Make("CoinMesh", coin).AddComponent<Renderer>();
        // The clip's length is set to 0.5 s here.
        coin.AddComponent<vPickupItem>()._audioClip = new AudioClip { name = "coin", length = 0.5f };

        BackButton1 back = Make("BackButton").AddComponent<BackButton1>();
        MakeButton("Back", back.gameObject, back.BackGame);
    }

    static void CarQuiz()
    {
        GameObject car = Make("Car");
        car.tag = "Player";
        car.AddComponent<BoxCollider>();
        car.AddComponent<Rigidbody>();
        CarQuizController quiz = car.AddComponent<CarQuizController>();
        quiz.speed = 5;
        quiz.question = new[] { "What steers?", "What stops?", "What burns?" };
        // Each entry holds the options for the question at the same index, joined by '|'.
        quiz.keyanswer = new[] { "Wheel|Horn|Mirror", "Brake|Clutch|Radio", "Fuel|Water|Oil" };
        quiz.box = Make("Boxes", null, 0, 20);
        quiz.box.AddComponent<Animator>();
        for (int i = 0; i < 3; i++)
        {
            // The three answer boxes stand at x = -4, 0 and 4, all at z = 20. Each box is named
            // "box", so a box can only be reached through the text of its Answer child.
            GameObject box = Make("box", quiz.box, 4 * i - 4, 20);
            box.AddComponent<BoxCollider>();
            Make("Answer", box).AddComponent<TMP_Text>();
        }

        // The Question text is a child of the hidden QuestionPanel, so it stays unfindable until
        // the panel is shown.
        quiz.question_tampil = Make("Question", Hidden("QuestionPanel")).AddComponent<TMP_Text>();
        quiz.score_tampil = Make("Score").AddComponent<TMP_Text>();
        quiz.gameover = Hidden("GameOver");
        quiz.congratulationsPanel = Hidden("Congratulations");
        quiz.congratulationsText = Make("CongratulationsText", quiz.congratulationsPanel).AddComponent<TMP_Text>();
        quiz.restartButton = Make("Restart").AddComponent<Button>();
        quiz.quitButton = Make("Quit").AddComponent<Button>();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the scene root.
        made.transform.SetParent(parent?.transform);
        made.transform.position = new Vector3(x, 0, z);
        return made;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject made = Make(name, parent);
        // Hiding an object also makes all of its children inactive in the hierarchy.
        made.SetActive(false);
        return made;
    }

    // A button lies in its panel, so a hidden panel's buttons can't be pressed.
    static void MakeButton(string name, GameObject panel, Action click)
    {
        // Program.Press finds the button by this name and invokes every listener added here.
        Make(name, panel).AddComponent<Button>().onClick.AddListener(click);
    }
}
