/*
 * Plays the ending, with each video clip running while its line of Dialogue is typed out beneath
 * it. The scene switches to End Credits after the second clip, or as soon as the player presses
 * any of the skip keys or mouse buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;


public class End_Behaviour : MonoBehaviour
{


    public VideoClip[] Scenes;
    public VideoPlayer Player;

    VideoClip Current;

    double currenttime;
    double Maxtime;

    public string[] Dialogue;
    public Text DialogueText;

    int SceneNumber;

    // The typer running now, so the next clip can stop it.
    Coroutine Typer;
    
    void Start()
    {
        SceneNumber = 0;
        Current = Scenes[SceneNumber];
        Player.clip = Current;
        // Each clip hands over two seconds before its own length ends, so a 12 s clip advances
        // once Player.time passes 10 s.
        Maxtime = Current.length - 2;
        Typer = StartCoroutine(TypeDialogue());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || 
            Input.GetKeyDown(KeyCode.Z) ||
            Input.GetKeyDown(KeyCode.Space) ||
            Input.GetKeyDown(KeyCode.Return) ||
            Input.GetMouseButtonDown(0) ||
            Input.GetMouseButtonDown(1))
        {
            SceneNumber = 2;

            if (SceneNumber == 2)
            {
                SceneManager.LoadScene("End Credits");
            }
            else
            {
                Current = Scenes[SceneNumber];
            }


        }

        currenttime = Player.time;

        if(currenttime > Maxtime)
        {
            SceneNumber += 1;
            // SceneNumber 2 is the stop point, so only Scenes[0] and Scenes[1] and their Dialogue
            // entries are shown.
            if (SceneNumber == 2)
            {
                SceneManager.LoadScene("End Credits");
            }
            else
            {
                Current = Scenes[SceneNumber];
                StopCoroutine(Typer);
                Maxtime = Current.length - 2;
                DialogueText.text = string.Empty;
                Typer = StartCoroutine(TypeDialogue());
            }

            Player.clip = Current;
            Player.time = 0;
        }
    }

    IEnumerator TypeDialogue()
    {


        // One character is added every 0.025 s of real time, so a 40-character line takes about 1
        // s; the text is cleared before each new clip.
        for (int i = 0; i < Dialogue[SceneNumber].Length; i++)
        {
            DialogueText.text += Dialogue[SceneNumber][i];
            yield return new WaitForSecondsRealtime(0.025f);
        }
    }
}
