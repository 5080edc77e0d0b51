/*
 * Runs a sideways-dodging quiz. The arrow keys slide the rigidbody, and LanjutQuestion shows a
 * question and writes its options into randomly chosen child boxes. Hitting an object named "box"
 * compares its text with the first option: a match adds 10 points, a mismatch shows game over and
 * freezes time. Reaching 150 shows the congratulations panel and stops scheduling questions;
 * otherwise the next question follows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarQuizController : MonoBehaviour
{
    public GameObject box, gameover, congratulationsPanel;
    public TMP_Text question_tampil, score_tampil, congratulationsText;
    public float speed;
    /// <summary>
    /// Each keyanswer entry holds the options for the question at the same index, separated by |,
    /// with the correct option written first.
    /// </summary>
    public string[] question, keyanswer;
    private string[] answer;
    /// <summary>
    /// number starts at -1 so that the first LanjutQuestion call advances it to 0.
    /// </summary>
    private int number = -1, score = 0;

    public Button restartButton, quitButton;

    void Start()
    {
        StartCoroutine(LanjutQuestion());
        restartButton.onClick.AddListener(restart);
        quitButton.onClick.AddListener(QuitGame);
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Setting the whole vector also zeroes the y and z velocity on every frame a key is
            // held.
            GetComponent<Rigidbody>().velocity = new Vector3(-speed, 0, 0);
            transform.rotation = Quaternion.Euler(0, -10, 0);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            GetComponent<Rigidbody>().velocity = new Vector3(speed, 0, 0);
            transform.rotation = Quaternion.Euler(0, 10, 0);
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.name == "box")
        {
            // For the entry "4|5|6", 4 is correct wherever its box landed.
            if (obj.transform.GetChild(0).GetComponent<TMP_Text>().text == answer[0])
            {
                // At 10 points each, 15 correct answers reach the 150 threshold.
                score = score + 10;
                score_tampil.text = score.ToString();

                // After the win no other question is scheduled, so no new boxes appear.
                if (score >= 150)
                {
                    Congratulations();
                }
            }
            else
            {
                gameover.SetActive(true);
                // With timeScale at 0 the WaitForSeconds in the coroutine started below never
                // finishes, so no new question appears until restart sets it back to 1.
                Time.timeScale = 0;
            }

            // Every sibling box loses its collider, so one row cannot score twice; LanjutQuestion
            // turns them back on.
            for (int a = 0; a < obj.transform.parent.childCount; a++)
            {
                obj.transform.parent.GetChild(a).GetComponent<BoxCollider>().enabled = false;
            }

            obj.gameObject.SetActive(false);

            if (score < 150) StartCoroutine(LanjutQuestion());
        }
    }

    IEnumerator LanjutQuestion()
    {
        yield return new WaitForSeconds(1.5f);
        number++;
        // After the last question it wraps to the first, so questions repeat in order.
        if (number >= question.Length) number = 0;

        question_tampil.transform.parent.gameObject.SetActive(true);
        question_tampil.text = question[number];
        box.GetComponent<Animator>().enabled = true;
        box.GetComponent<Animator>().Play(0);

        answer = keyanswer[number].Split("|");

        // Every box is cleared and reactivated first, so boxes not picked below show empty text.
        foreach (Transform x in box.transform)
        {
            x.GetChild(0).GetComponent<TMP_Text>().text = "";
            x.gameObject.SetActive(true);
            x.GetComponent<BoxCollider>().enabled = true;
        }

        var usedBoxes = new List<int>();
        // c advances only when an unused box is found, so each option lands in a distinct box; box
        // needs at least as many children as there are options.
        for (int c = 0; c < answer.Length;)
        {
            // The integer overload excludes the upper bound, so r is always a valid child index.
            int r = Random.Range(0, box.transform.childCount);
            if (usedBoxes.Contains(r)) continue;

            usedBoxes.Add(r);
            box.transform.GetChild(r).GetChild(0).GetComponent<TMP_Text>().text = answer[c];
            c++;
        }
    }

    void Congratulations()
    {
        congratulationsText.text = "Congratulations!";
        congratulationsPanel.SetActive(true);
    }

    public void restart()
    {
        // timeScale is global and survives the reload, so it is restored after the game over set
        // it to 0.
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void QuitGame()
    {
        SceneManager.LoadScene("Main1");
    }
}
