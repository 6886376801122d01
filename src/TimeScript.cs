/*
 * Counts a level timer down in whole seconds and ends the level when time runs out. TimeCounter
 * waits one second, lowers TimerVal unless Stop is set, redraws the text as mm:ss or as a plain
 * number, and starts itself again. delayedLevelFail checks every half second and calls the level
 * fail dialogue once TimerVal is at or below zero. OnEnable starts both loops on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour
{
    private float val = 1;

    private float minutes;
    private float seconds;
    private float temp;
    public Text TimerText;
    public float TimerVal;
    public bool mm_ss;
    public bool Stop;
    public bool initalized;
    public GameObject TimerObj;

    private int counter = 0;

    void Start()
    {
        val = 1 / TimerVal;
        TimerText.text = TimerVal.ToString();

    }
    void OnEnable()
    {
        // counter is zero on the first enable, so TimerObj is reactivated only on later enables.
        if (counter >= 1)
        {
            TimerObj.SetActive(true);
        }
        StartCoroutine(TimeCounter());
        StartCoroutine(delayedLevelFail());
        counter++;
    }
    IEnumerator TimerStart()
    {

        yield return new WaitForSeconds(3);
        StartCoroutine(TimeCounter());


    }
    IEnumerator TimeCounter()
    {

        yield return new WaitForSeconds(1);
        if (!Stop)
        {
            TimerVal -= 1;
        }

        if (mm_ss)
        {
            minutes = Mathf.Floor(TimerVal / 60);
            // For example, TimerVal 125 gives minutes 2 and seconds 5, which is shown as 02:05.
            seconds = TimerVal % 60;
            if (!Stop)
            {
                TimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
        }
        else
        {
            if (!Stop)
            {
                TimerText.text = TimerVal.ToString();
            }

        }
        // Below 30 seconds the text turns red, even while Stop is set.
        if (TimerVal < 30)
        {
            TimerText.color = Color.red;
        }
        // Restarts itself to tick once a second. Stop freezes only the value and the text, not
        // this loop.
        StartCoroutine(TimeCounter());

    }

    IEnumerator delayedLevelFail()
    {
        yield return new WaitForSeconds(0.5f);

        if (TimerVal <= 0)
        {
            // Checked every half second, so this call repeats for as long as the time stays at or
            // below zero.
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
        }
        StartCoroutine(delayedLevelFail());
    }
}
