using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Persists across scenes; a newer instance replaces the old one by destroying the older object.
/// </summary>
public class InAppsPreferencesHandler : MonoBehaviour {

    /// <summary>
    /// For bringing the buttons in to back to play once they are purchased 
    /// once the variables preserved in the player prefs are 1 
    /// </summary>
    public GameObject[] StoreButtons;



    public static InAppsPreferencesHandler InappsInstance;
    private void Awake()
    {
        if (InappsInstance == null)
        {
            InappsInstance = this;
        }
        else if (InappsInstance != this)
        {
            // The older instance is the one destroyed, so the copy in the newly loaded scene wins.
            Destroy(InappsInstance.gameObject);
            InappsInstance = this;
        }

        DontDestroyOnLoad(gameObject);
        // Walks the whole tree three levels above the first store button and logs every child
        // name; needs that many parents to exist.
        OnShowChild(StoreButtons[0].transform.parent.parent.parent);
    }
    void Start()
    {
        StoreButtonChecker();
    }
    // Use this for initialization
    public void StoreButtonChecker () 
    {   
        /// if the player had already purchased the persistent player prefs will be set to 1 
        /// so the button's interactivity will be false
        if (PlayerPrefs.GetInt(MyGameConstants.GodMode, 0) == 1)
            StoreButtons[0].GetComponent<Button>().interactable = false;
        // Buttons 0 to 2 map to god mode, double damage and level unlock, in that order.
        if (PlayerPrefs.GetInt(MyGameConstants.DoubleDamage, 0) == 1)
            StoreButtons[1].GetComponent<Button>().interactable = false;
        // Level unlock counts as bought once the unlocked count equals the number of levels; the
        // default of 1 means a single-level list starts disabled.
        if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1) == Menus_Script_Handler.msh.level.Length)
            StoreButtons[2].GetComponent<Button>().interactable = false;
    }

    void OnShowChild(Transform parent)  //递归函数，输入父物体，输出子物体
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + child.name);
            OnShowChild(child);
        }
    }

    void OnShowParent(Transform parent)
    {
        Debug.Log("父对象的名字是" + parent.name);
        if (parent.parent != null)      //如果有父节点，就会调用自己直到，没有父节点
        {
            OnShowParent(parent.parent);
        }
    }
}
