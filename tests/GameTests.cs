/*
 * Plays the three scenes through the host's Load and Play, one frame per call, and checks what the
 * objects, scripts and static settings show afterwards. Every line that the engine and the scripts
 * write to the console is captured into one shared log, so a test can search it for messages. Each
 * test loads its scene first because the engine's object list is static. Helpers find objects by
 * name among the active ones only.
 */
using System;
using System.Linq;
using Invector.vCharacterController;
using TMPro;
using UnityEngine;
using Xunit;
using static Program;
using static Xunit.Assert;
using static UnityEngine.GameObject;

// One class, since the engine is one shared state.
public class GameTests
{
    /// <summary>
    /// The log is static, so it keeps the output of every test that has already run in this
    /// process.
    /// </summary>
    static readonly System.IO.StringWriter log = new();

    static GameTests() => Console.SetOut(log);

    static void Frames(int count)
    {
        // An empty line presses nothing and holds no key, so any key held in the previous frame
        // counts as released.
        for (int i = 0; i < count; i++) Play("");
    }

    /// <summary>
    /// Find only sees active objects, so both hidden and destroyed objects count as not shown.
    /// </summary>
    static bool Shown(string name) => Find(name) != null;
    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    static Vector3 At(string name) => Find(name).transform.position;

    // The right answer comes first.
    static string[] Answers(CarQuizController quiz) => quiz.keyanswer[Array.IndexOf(quiz.question, quiz.question_tampil.text)].Split('|');

    [Fact]
    public void MainMenu()
    {
        Load("Main1");
        Play("Controls");
        True(Shown("ControlsMenu") && !Shown("MainMenu"));
        Play("Back");
        True(Shown("MainMenu") && !Shown("ControlsMenu"));
        Play("Exit");
        // Exit only sets hasQuit, and Play's scene change still happens at the end of its frame,
        // which then sets loadedLevelName to School.
        Play("Play");
        True(Application.hasQuit && Application.loadedLevelName == "School");
    }

    [Fact]
    public void Settings()
    {
        Load("Main1");
        // Both words are pressed in the same frame, in the order given.
        Play("High Windowed");
        True(QualitySettings.GetQualityLevel() == 2 && !Screen.fullScreen);
    }

    [Fact]
    public void BackButton()
    {
        Load("School");
        Play("Back");
        Equal("Main1", Application.loadedLevelName);
    }

    [Fact]
    public void GuideGoesWhereSentAndDrawsItsRoute()
    {
        Load("School");
        LineRenderer line = Get<LineRenderer>("Guide");
        Play("F Alpha3");
        True(line.positionCount == 2 && line.GetPosition(1).Equals(At("Player")));
        Play("Alpha2");
        Equal(At("Spot2"), line.GetPosition(1));
        // Once Spot4 is inactive, the tag lookup cannot see it.
        Find("Spot4").SetActive(false);
        Play("Alpha4");
        Contains("Warning: No destination object found with tag: Destination4", log.ToString());
        // At 3.5 × 0.1 = 0.35 units a frame, 40 frames cover 14 units, which is more than the
        // roughly 11.2 between the Guide's start at (-5, 0, 0) and Spot2 at (-10, 0, 10).
        Frames(40);
        True(Vector3.Distance(At("Spot2"), At("Guide")) < 0.01f);
    }

    [Fact]
    public void NpcPatrols()
    {
        Load("School");
        NPCController npc = Get<NPCController>("NPC");
        string seen = "";
        for (int i = 0; i < 100; i++)
        {
            Play("");
            // A digit is added only when the index changes, so "1201" means the index went 1, 2, 0
            // and then back to 1.
            seen += seen.EndsWith(npc.index.ToString()) ? "" : npc.index.ToString();
        }
        True(seen.StartsWith("1201") && npc.animator.GetFloat("vertical") == 1);
    }

    [Fact]
    public void CarEntersNearAndExits()
    {
        Load("School");
        var car = Get<PrometeoCarController>("Car");
        var walker = Get<vThirdPersonController>("Player");
        var body = Get<SkinnedMeshRenderer>("Body");
        Find("Player").transform.position = new Vector3(0, 0, -10);
        // At (0, 0, -10) the player stands far from the EnterTrigger, so Return changes nothing.
        Play("Return");
        False(Shown("CarCamera"));
        Find("Player").transform.position = Vector3.zero;
        // This frame releases Return, so the next Return is a new key-down.
        Frames(1);
        Play("Return");
        True(Shown("CarCamera") && !Shown("PlayerCamera") && car.enabled && !walker.enabled && !body.enabled);
        Frames(1);
        Play("Return");
        True(!Shown("CarCamera") && Shown("PlayerCamera") && !car.enabled && walker.enabled && body.enabled);
        Equal(At("ExitPoint"), At("Player"));
    }

    [Fact]
    public void PickupGoesAfterItsClipWhenThePlayerTouchesIt()
    {
        Load("School");
        GameObject coin = Find("Coin");
        // Touching the coin with the EnterTrigger's collider instead of the player's leaves it in
        // place.
        Engine.Frame(() => coin.SendMessage("OnTriggerEnter", Get<Collider>("EnterTrigger")));
        True(Get<Renderer>("CoinMesh").enabled);
        Play("Coin");
        Contains("Coin plays coin", log.ToString());
        False(Get<Renderer>("CoinMesh").enabled);
        // The Destroy wait is set at time T during the Coin frame. After four more frames the time
        // is only T + 0.4, and the fifth reaches T + 0.5, so the coin goes then.
        Frames(4);
        True(Shown("Coin"));
        Frames(1);
        False(Shown("Coin"));
    }

    [Fact]
    public void CarQuizSteersAsksAndScores()
    {
        Load("CarQuiz");
        var quiz = Get<CarQuizController>("Car");
        var car = Get<Rigidbody>("Car");
        Frames(14);
        Play("LeftArrow");
        True(!Shown("QuestionPanel") && car.velocity.x == -5 && car.transform.rotation.y == -10);
        Frames(1);
        // A frame without LeftArrow sets the velocity and the turn back to zero.
        True(car.velocity.Equals(Vector3.zero) && car.transform.rotation.y == 0);
        var boxes = quiz.box.GetComponentsInChildren<TMP_Text>().Select(t => t.text);
        True(quiz.question_tampil.text == quiz.question[0] && !Answers(quiz).Except(boxes).Any());
        Play(Answers(quiz)[0]);
        Frames(15);
        True(quiz.score_tampil.text == "10" && quiz.question_tampil.text == quiz.question[1]);
    }

    [Fact]
    public void WrongBoxFreezesTheQuizUntilRestart()
    {
        Load("CarQuiz");
        var quiz = Get<CarQuizController>("Car");
        Frames(16);
        Play(Answers(quiz)[2]);
        Frames(30);
        // With timeScale 0 no time passes, so the first question stays up.
        True(Shown("GameOver") && Time.timeScale == 0 && quiz.question_tampil.text == quiz.question[0]);
        Play("Restart");
        // Engine.Load keeps timeScale, so its return to 1 shows that the restart itself reset it;
        // the reload also makes a new controller.
        True(!Shown("GameOver") && Time.timeScale == 1 && Get<CarQuizController>("Car") != quiz);
        Play("Quit");
        Equal("Main1", Application.loadedLevelName);
    }

    [Fact]
    public void FifteenRightAnswersWin()
    {
        Load("CarQuiz");
        var quiz = Get<CarQuizController>("Car");
        Frames(1);
        for (int i = 0; i < 15; i++)
        {
            Frames(15);
            Play(Answers(quiz)[0]);
        }
        // A wrong box pressed after the fifteenth right answer must not bring up GameOver.
        Play(Answers(quiz)[1]);
        True(Shown("Congratulations") && quiz.congratulationsText.text == "Congratulations!" && !Shown("GameOver"));
    }
}
