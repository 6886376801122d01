/*
 * When the Player enters this trigger, the pickup adds one to the gameplay handler's level-2
 * collection count, plays the sound and the counter animation, hides its map marker and
 * deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level2Props : MonoBehaviour
{

    public GameObject SoundManager;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Gameplay_Script_Handler.gsh.Level2CollectionProps += 1;
            Gameplay_Script_Handler.gsh.TotalCountCheck();
            SoundManager.GetComponent<AudioSource>().Play();
            Gameplay_Script_Handler.gsh.PickupCounter.GetComponent<Animation>().Play();
            gameObject.GetComponent<MapMarker>().isActive = false;
            gameObject.GetComponent<MapMarker>().hide();
            // The label is out of a fixed 8, so the third pickup shows "3/ 8".
            Gameplay_Script_Handler.gsh.PickupCounter.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Gameplay_Script_Handler.gsh.Level2CollectionProps.ToString() + "/ 8";
            gameObject.SetActive(false);

        }
    }
}
