/*
 * Keeps a splineMove path follower paused at its start until the up arrow is pressed, then resumes
 * it. While the follower is stopped, OnGUI draws a box with infoText, and ShowInformation can
 * replace that text.
 */
using UnityEngine;
using DG.Tweening;
using SWS;

public class CameraInputDemo : MonoBehaviour
{
    private splineMove myMove;
    public string infoText = "Welcome to this customized input example";

    void Start()
    {
        myMove = gameObject.GetComponent<splineMove>();
        // Pause follows StartMove, so the follower stays still until Update sees the key press.
        myMove.StartMove();
        myMove.Pause(0f);
    }

    void Update()
    {
        //do nothing when moving
        if (myMove.tween == null || myMove.tween.IsPlaying())
            return;

        // This line is only reached when a tween exists and is stopped, so pressing the key during
        // a move does nothing.
        if (Input.GetKeyDown(KeyCode.UpArrow))
            myMove.Resume();
    }

    void OnGUI()
    {
        //Text to show info in GUI
        if (myMove.tween != null && myMove.tween.IsPlaying())
            return;

        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
        Rect myRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(myRect, infoText);
    }

    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
