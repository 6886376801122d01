/*
 * Shows the referenced weapon's ammo count in the attached Text, refreshing it once per second
 * from a coroutine that restarts itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GernadeCountHandler : MonoBehaviour {

    public WeaponBehavior Ref;
    private Text textComponent;
    private int previous;
	// Use this for initialization
	void Start () {

        textComponent = GetComponent<Text>();
        StartCoroutine(UpdateAmmo());    
        previous = Ref.ammo;
    }

    IEnumerator UpdateAmmo()
    {
        yield return new WaitForSeconds(1);
        if (previous != Ref.ammo)
        {
            previous = Ref.ammo;

        }
        textComponent.text = Ref.ammo.ToString();
        // Starting a fresh copy after each update repeats the one-second refresh cycle
        // indefinitely.
        StartCoroutine(UpdateAmmo());

    } 
}
