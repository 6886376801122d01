/*
 * Handles objective pickups through its trigger. On entry it hides the matching guide arrow and
 * disables its map marker, collider and mesh so it can't fire again. It then ends the level, or on
 * the last Halloween level it activates the skeleton cutscene.
 */
using UnityEngine;

public class MapAndBriefCaseHandler : MonoBehaviour {

    public GameObject ArrowBrief, ArrowMap;
    void OnTriggerEnter(Collider other)
    {
        // In Halloween mode any collider entering the trigger counts, not only the Player.
        if (Gameplay_Script_Handler.gsh.HalloweenMode)
        {
            // all bonescollected!..!
            if (gameObject.name.Equals("BoneCollector"))
            {
                ArrowMap.SetActive(false);
            }
            GetComponent<MapMarker>().isActive = false;
            GetComponent<MapMarker>().hide();

            GetComponent<BoxCollider>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;

            // The last level is the one whose index equals totalLevels.Length - 1. With 6 levels,
            // index 5 shows the skeleton instead of ending the level.
            if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == Gameplay_Script_Handler.gsh.totalLevels.Length - 1)
            {
                Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().CutsceneSkeleton.SetActive(true);   //If the level is the last level, it will Active the CutsceneSkeleton.
            }
            else
            {
                Gameplay_Script_Handler.gsh.AllEnemiesKilled();
            }
        }
        else if (other.gameObject.tag.Equals("Player"))
        {

            if (gameObject.name.Equals("case"))
            {
                ArrowBrief.SetActive(false);
            }
            else if (gameObject.name.Equals("map"))
            {
                ArrowMap.SetActive(false);
            }

            GetComponent<MapMarker>().isActive = false;
            GetComponent<MapMarker>().hide();

            GetComponent<BoxCollider>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;

            Gameplay_Script_Handler.gsh.AllEnemiesKilled();
        }
    }

}
