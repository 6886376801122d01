/*
 * Runs a weapon carousel. Ownership of each weapon is a PlayerPrefs key made of weaponsPref plus
 * (index + 2), where 1 means unlocked. Left and right wrap through _currentWeapon, and
 * ChangeCurrentWeapon shows only that model and name, then calls SetPrices to switch between the
 * buy/locked and select views. BuyWeapon spends cash to unlock the shown weapon.
 * SelectButtonPressed saves the equipped index and loads scene 2. The store uses UnlockAllWeapons
 * and areAllWeaponsUnlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class WeaponSelectionScript : MonoBehaviour
{

    public Text TotalCashText;
    public int[] _prices = new int[] { 0, 2500, 4750, 8000, 12000, 15000 };
    public Text PriceText;
    public GameObject[] _weapons, _weaponNames;
    public GameObject _loadingObject, _lockedImage, _buyImage, _selectImage, _dialogue, _notEnoughCoins, _storeDialogue;
    public int maxWeapons = 6;
    private int _currentWeapon, _lastSelectedWeapon;

    public GameObject _unlockAllWeapons;
    public Menus_Script_Handler menuScript;

 
    void Awake()
    {
        Debug.Log("WeaponSelectionScript----Awake");
        // The inspector value of maxWeapons is replaced by the array length, so _weaponNames and
        // _prices must be at least this long.
        maxWeapons = _weapons.Length;
        // Concatenates to weaponsPref + "2", the same key that index 0 uses elsewhere, so the
        // first weapon is always owned.
        PlayerPrefs.SetInt(MyGameConstants.weaponsPref + 2, 1);//make first weapon unlocked
        // Both indices start at the weapon saved by SelectButtonPressed, defaulting to 0.
        _lastSelectedWeapon = _currentWeapon = PlayerPrefs.GetInt(MyGameConstants.equippedWeapon, 0);
        _weapons[_currentWeapon].transform.parent.gameObject.SetActive(true);
        ChangeCurrentWeapon();
        _dialogue.SetActive(true);
        _notEnoughCoins.SetActive(false);
        PriceText.text = _prices[_currentWeapon] + "";
        TotalCashText.text = MyGameConstants.getCash() + "";
    }
    void OnEnable()
    {

        _unlockAllWeapons.SetActive(!areAllWeaponsUnlocked());

    }
    void OnDisable()
    {


    }
    public void RightButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        _currentWeapon++;

        // Wraps around: with 6 weapons, right from 5 goes back to 0, and left from 0 goes to 5.
        if (_currentWeapon >= maxWeapons)
            _currentWeapon = 0;

        ChangeCurrentWeapon();
    }
    public void LeftButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        _currentWeapon--;

        if (_currentWeapon < 0)
            _currentWeapon = maxWeapons - 1;

        ChangeCurrentWeapon();
    }
    private void ChangeCurrentWeapon()
    {
        for (int i = 0; i < maxWeapons; i++)
        {
            if (i != _currentWeapon)
            {
                _weapons[i].SetActive(false);
                _weaponNames[i].SetActive(false);
            }
            else
            {
                _weapons[i].SetActive(true);
                _weaponNames[i].SetActive(true);
            }
        }
        SetPrices();
    }
    public void SelectButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        _weapons[_currentWeapon].transform.parent.gameObject.SetActive(false);
        AdsUtility.showAd(false);
        _loadingObject.SetActive(true);
        PlayerPrefs.SetInt(MyGameConstants.equippedWeapon, _currentWeapon);
        // The equipped index is saved before scene 2 is loaded, since the load replaces this
        // scene.
        SceneManager.LoadScene(2);
    }
    public void BuyWeapon()
    {

        if (MyGameConstants.getCash() >= _prices[_currentWeapon])
        {
            // For index 3 the key is weaponsPref + "5". SetPrices then swaps to the select view.
            PlayerPrefs.SetInt(MyGameConstants.weaponsPref + (_currentWeapon + 2).ToString(), 1);
            MyGameConstants.SetCash(MyGameConstants.getCash() - _prices[_currentWeapon]);
            TotalCashText.text = MyGameConstants.getCash() + "";
            SetPrices();
        }
        else
        {
            // With too little cash, the selection dialogue and weapon display are hidden and the
            // not-enough-coins panel is shown instead.
            _dialogue.SetActive(false);
            _notEnoughCoins.SetActive(true);
            _weapons[_currentWeapon].transform.parent.gameObject.SetActive(false);
        }
    }
    public void SetPrices()
    {
        // A missing or 0 key means locked, so the price, buy and lock images are shown. Otherwise
        // the select image is shown and the price is cleared.
        if (PlayerPrefs.GetInt(MyGameConstants.weaponsPref + (_currentWeapon + 2).ToString(), 0) == 0)
        {
            PriceText.text = _prices[_currentWeapon] + string.Empty;
            _buyImage.SetActive(true);
            _lockedImage.SetActive(true);
            _selectImage.SetActive(false);
        }
        else
        {
            _buyImage.SetActive(false);
            _lockedImage.SetActive(false);
            _selectImage.SetActive(true);
            PriceText.text = string.Empty;
        }
    }

    public void onStoreClick(bool show)
    {
		Debug.Log("WeaponSelectionScript  onStoreClick--------------->"+show);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        _storeDialogue.SetActive(show);

		// The weapon display and dialogue are toggled opposite to the store only while this screen
		// is active in the hierarchy.
		if (gameObject.activeInHierarchy)
		{
			_weapons[_currentWeapon].transform.parent.gameObject.SetActive(!show);
			_dialogue.SetActive(!show);
		}

    }

    public void UnlockAllWeapons()
    {
        // Uses the same key scheme as SetPrices, so the ChangeCurrentWeapon call below refreshes
        // the current weapon's buttons at once.
        for (int i = 0; i < maxWeapons; i++)
        {
            PlayerPrefs.SetInt(MyGameConstants.weaponsPref + (i + 2).ToString(), 1); //1 to unlocked
        }
        _unlockAllWeapons.SetActive(false);
        ChangeCurrentWeapon();
    }
    public bool areAllWeaponsUnlocked()
    {
        // Returns false at the first locked weapon. OnEnable and the store use the result to hide
        // their unlock offers.
        for (int i = 0; i < maxWeapons; i++)
        {
            if (PlayerPrefs.GetInt(MyGameConstants.weaponsPref + (i + 2).ToString(), 0) == 0) //1 to unlocked
            {
                return false;
            }
        }
        return true;
    }
}
