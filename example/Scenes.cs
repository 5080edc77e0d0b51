using System;
using Invector.vCharacterController;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Makes the game's scenes as their scene files would, with every field that the editor sets.
/// </summary>
public static class Scenes
{
    public static void AddToBuild()
    {
        SceneManager.scenesInBuild["Main1"] = Main1;
        SceneManager.scenesInBuild["School"] = School;
        SceneManager.scenesInBuild["CarQuiz"] = CarQuiz;
    }

    static void Main1()
    {
        MainGameMenu menu = Make("Canvas").AddComponent<MainGameMenu>();
        menu.mainMenu = Make("MainMenu", menu.gameObject);
        menu.controlsMenu = Make("ControlsMenu", menu.gameObject);
        menu.controlsMenu.SetActive(false);
        SettingsMenu settings = Make("SettingsMenu", menu.gameObject).AddComponent<SettingsMenu>();

        MakeButton("Play", menu.mainMenu, menu.Play1);
        MakeButton("Controls", menu.mainMenu, menu.ShowControlsMenu);
        MakeButton("Exit", menu.mainMenu, menu.ExitButton);
        MakeButton("Back", menu.controlsMenu, menu.BackToMainMenu);
        MakeButton("Low", settings.gameObject, () => settings.SetQuality(0));
        MakeButton("Medium", settings.gameObject, () => settings.SetQuality(1));
        MakeButton("High", settings.gameObject, () => settings.SetQuality(2));
        MakeButton("FullScreen", settings.gameObject, () => settings.SetFullScreen(true));
        MakeButton("Windowed", settings.gameObject, () => settings.SetFullScreen(false));
    }

    static void School()
    {
        GameObject car = Make("Car", null, 2, 0, 0);
        car.AddComponent<PrometeoCarController>().enabled = false;
        GameObject carCamera = Make("CarCamera");
        carCamera.SetActive(false);

        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<vThirdPersonController>();
        Make("Body", player).AddComponent<SkinnedMeshRenderer>();
        CarEnterExit carEnterExit = player.AddComponent<CarEnterExit>();
        carEnterExit.carCamera = carCamera;
        carEnterExit.playerCamera = Make("PlayerCamera");
        carEnterExit.player = player;
        carEnterExit.carEnterTrigger = Make("EnterTrigger", car, 1, 0, 0);
        carEnterExit.carEnterTrigger.AddComponent<BoxCollider>();
        carEnterExit.exitPoint = Make("ExitPoint", car, 1, 0, 2);

        AgentController guide = Make("Guide", null, -5, 0, 0).AddComponent<AgentController>();
        guide.agent = guide.gameObject.AddComponent<NavMeshAgent>();
        guide.lineRenderer = guide.gameObject.AddComponent<LineRenderer>();
        for (int i = 1; i <= 6; i++)
        {
            Make("Spot" + i, null, -10, 0, 5 * i).tag = "Destination" + i;
        }

        GameObject npc = Make("NPC", null, 30, 0, 0);
        npc.AddComponent<NavMeshAgent>();
        npc.AddComponent<Animator>();
        GameObject path = Make("Path");
        Make("Point1", path, 30, 0, 0);
        Make("Point2", path, 30, 0, 12);
        Make("Point3", path, 18, 0, 12);
        npc.AddComponent<NPCController>().path = path;

        GameObject coin = Make("Coin", null, 0, 0, 8);
        coin.AddComponent<Collider>();
        coin.AddComponent<AudioSource>();
        Make("CoinMesh", coin).AddComponent<Renderer>();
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
        quiz.question = new[] { "What turns the car?", "What stops the car?", "What burns in the engine?" };
        quiz.keyanswer = new[] { "Wheel|Horn|Mirror", "Brake|Clutch|Radio", "Fuel|Water|Oil" };

        quiz.box = Make("Boxes", null, 0, 0, 20);
        quiz.box.AddComponent<Animator>();
        for (int i = 0; i < 3; i++)
        {
            GameObject box = Make("box", quiz.box, 4 * i - 4, 0, 20);
            box.AddComponent<BoxCollider>();
            Make("Answer", box).AddComponent<TMP_Text>();
        }

        GameObject questionPanel = Make("QuestionPanel");
        questionPanel.SetActive(false);
        quiz.question_tampil = Make("Question", questionPanel).AddComponent<TMP_Text>();
        quiz.score_tampil = Make("Score").AddComponent<TMP_Text>();
        quiz.gameover = Make("GameOver");
        quiz.gameover.SetActive(false);
        quiz.congratulationsPanel = Make("Congratulations");
        quiz.congratulationsPanel.SetActive(false);
        quiz.congratulationsText = Make("CongratulationsText", quiz.congratulationsPanel).AddComponent<TMP_Text>();
        quiz.restartButton = Make("Restart").AddComponent<Button>();
        quiz.quitButton = Make("Quit").AddComponent<Button>();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    // A button lies in its panel, so a hidden panel's buttons can't be pressed.
    static void MakeButton(string name, GameObject panel, Action click)
    {
        Make(name, panel).AddComponent<Button>().onClick.AddListener(click);
    }
}
