/*
 * Turns on one skeleton part for each reached level and plays the animation of only the newest
 * part. From level ten on, that part's first child animates too.
 */
using UnityEngine;

public class SkeletonImageHandler : MonoBehaviour
{

    public GameObject[] SkeletonParts;
    void Start()
    {
        // SkeletonParts needs at least selectedLevel_Prefs entries, or the indexing throws.
        for (int i = 0; i < Gameplay_Script_Handler.gsh.selectedLevel_Prefs; i++)
        {
            SkeletonParts[i].SetActive(true);
            if (i == Gameplay_Script_Handler.gsh.selectedLevel_Prefs - 1)
            {
                SkeletonParts[i].GetComponent<Animation>().Play();
                if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs > 9)
                {
                    SkeletonParts[i].transform.GetChild(0).GetComponent<Animation>().Play();
                }

            }
        }
    }
}
