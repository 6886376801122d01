/*
 * Shows the stored XP value, read again from PlayerPrefs each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalCoinshandler : MonoBehaviour
{
    public Text totalCoinsText;
    int totalCoins = 0;
    void OnEnable()
    {

        totalCoins = PlayerPrefs.GetInt(MyGameConstants.XP, 0);
        totalCoinsText.text = totalCoins.ToString();

    }
}
