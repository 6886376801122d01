/*
 * Types a story string into a UI Text one letter at a time each time the object is enabled, then
 * shows the Ok object. A coroutine does the typing, and skipIt sets a flag that the loop checks
 * before each letter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LetterTyping : MonoBehaviour
{
    public Text MyText;
    public string GameStoryString;
    public GameObject Ok;


    public bool skip;
    void OnEnable()
    {

        startPrinting(GameStoryString);

       

        
    }

    public void startPrinting(string str)
    {
        StartCoroutine(StartTextAnimation(str));
     
    }

    IEnumerator StartTextAnimation(string str)
    {
        // Clears the text of an earlier run, then waits one second before the first letter appears.
        MyText.text = "";
        yield return new WaitForSeconds(1);



        // Two exact English texts are swapped for fixed Chinese ones before typing; any other
        // string is typed unchanged.
        if (str == "Parachute onto the unknown lsland where the fight for survival begins. Explore the battleground using map, loot, survive, and shoot to defeat your rivals.")
        {
            str = "跳伞到未知的岛上，在那里生存的斗争开始了。利用地图、掠夺、生存和射击来探索战场，以打败你的对手";
        }
        else if (str == "Its survival fight of evil forces with the mission to complete the skeleton of ancient devil for his resurrection!")
        {
            str = "它的生存与邪恶力量的战斗与使命完成的骷髅古代魔鬼的复活！";
        }

        for (int i = 0; i < str.Length; i++)
        {
            // The flag is cleared so the next run types normally; a skip set during the one-second
            // wait fills the whole text before any letter.
            if (skip == true)
            {
                skip = false;
                MyText.text = str;
                break;
            }
            MyText.text += str[i];
            yield return new WaitForSeconds(0.08f);
        }
        Ok.SetActive(true);
    }

    public void skipIt()
    {

        skip = true;
    
    }
}
