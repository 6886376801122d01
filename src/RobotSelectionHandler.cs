using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character screen of the normal mode. Character 0 is the starting soldier; robots 1 to 5
/// unlock once the XP reaches their mark, and the one selected is stored for the levels.
/// </summary>
public class RobotSelectionHandler : MonoBehaviour
{
    public static RobotSelectionHandler rsh;

    public GameObject[] characters;
    public GameObject lockedButton, selectButton, unlockAllButton;
    public Text totalCoinsText;
    public Menus_Script_Handler menuScript;
    public int currentRobot;

    // The XP each character needs; next_button_pressed uses the same marks.
    public int[] xpMarks = new int[] { 0, 2200, 3100, 5000, 6200, 7400 };
    protected string[] robotKeys = new string[] { null, MyGameConstants.robot1, MyGameConstants.robot2, MyGameConstants.robot3, MyGameConstants.robot4, MyGameConstants.robot5 };
    protected string characterKey = MyGameConstants.characterPrefs;

    protected virtual void Awake()
    {
        rsh = this;
    }

    /// <summary>
    /// Opens on the first locked character whose mark the XP has reached, else on the stored choice.
    /// </summary>
    public void OntoSpecificCharacter()
    {
        int xp = PlayerPrefs.GetInt(MyGameConstants.XP, 0);
        currentRobot = PlayerPrefs.GetInt(characterKey, 0);
        for (int i = 1; i < robotKeys.Length; i++)
        {
            if (xp >= xpMarks[i] && PlayerPrefs.GetInt(robotKeys[i], 0) == 0)
            {
                currentRobot = i;
                break;
            }
        }
        SwitchButtons(currentRobot);
        SetTotalCoins();
    }

    public void SwitchButtons(int robot)
    {
        currentRobot = robot;
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(i == robot);
        }
        bool unlocked = robot == 0 || PlayerPrefs.GetInt(robotKeys[robot], 0) == 1;
        lockedButton.SetActive(!unlocked);
        selectButton.SetActive(unlocked);
    }

    public void HideUnlockAllButton()
    {
        unlockAllButton.SetActive(false);
    }

    public void SetTotalCoins()
    {
        totalCoinsText.text = PlayerPrefs.GetInt(MyGameConstants.XP, 0).ToString();
    }

    /// <summary>
    /// The locked button: the character unlocks once the XP has reached its mark.
    /// </summary>
    public void UnlockCharacter()
    {
        if (PlayerPrefs.GetInt(MyGameConstants.XP, 0) >= xpMarks[currentRobot])
        {
            PlayerPrefs.SetInt(robotKeys[currentRobot], 1);
            SwitchButtons(currentRobot);
        }
    }

    /// <summary>
    /// Stores the character for the levels and goes on to the level list.
    /// </summary>
    public void SelectCharacter()
    {
        PlayerPrefs.SetInt(characterKey, currentRobot);
        menuScript.playButton();
    }
}
