// Stands in for the first-person player asset: the player, its weapons, enemy AI and the screen
// fade. Plain: they hold the values the scripts set and read.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints;
    public GameObject weaponObj;
    public WeaponBehavior WeaponBehaviorComponent;
    public GameObject levelLoadFadeObj;
}

public class PlayerWeapons : MonoBehaviour
{
    public int maxWeapons = 8;
    public GameObject[] weaponOrder;
    public int firstWeapon;
    public FPSPlayer FPSPlayerComponent;

    // Equips the first weapon and hands its behaviour to the player.
    void Start()
    {
        for (int i = 0; i < weaponOrder.Length; i++)
        {
            weaponOrder[i].SetActive(i == firstWeapon);
        }
        FPSPlayerComponent.WeaponBehaviorComponent = weaponOrder[firstWeapon].GetComponent<WeaponBehavior>();
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public int ammo;
    public bool haveWeapon;
}

public class AI : MonoBehaviour
{
    public bool spawned;
}

public class LevelLoadFade : MonoBehaviour
{
    public void FadeAndLoadLevel(Color fadeColor, float fadeLength, bool fadeIntoView)
    {
        Debug.Log("[fade] " + (fadeIntoView ? "into view" : "out") + " over " + fadeLength + " s");
    }
}
