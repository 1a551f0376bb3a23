/*
 * Runs a shop carousel for either bikes or bikers, chosen by currentCharacter. Ownership lives in
 * PlayerPrefs under SavePrefsName plus the index, where 1 means owned. The count of rewarded
 * videos still needed lives under "OwnedBuyVideo" plus the same key. Next and Previous wrap the
 * index. Every change, purchase or selection goes through LoadPlayer, which respawns the preview
 * and resets the price, particles, buttons and video count.
 */
using UnityEngine.UI;
using UnityEngine;

public class Selection_Script : MonoBehaviour
{
    public GameObject selectButton;
    public GameObject selectedButton;
    public GameObject buyButton;
    public GameObject NextButton;
    public GameObject priceButton;
    public GameObject VideoImage;

    public Text totalCashText;

    public Text priceText;
    public Text VideoText;

    public GameObject[] characters;
    public int[] characterPrice;
	public GameObject[] particles;
    public Transform playerPosition;
    public string SavePrefsName;
    public CharacterType currentCharacter;

    GameObject temp;
    internal int currentSelected;

    private void OnEnable()
    {
        totalCashText.text = _DataManager.instance.TotalCoins.ToString();
    }

    public virtual void Start()
    {
        // Marks index 0 as owned on every start, so the first item is free.
        PlayerPrefs.SetInt(SavePrefsName + 0, 1);

        // Starts from the stored choice for this carousel's type. With any other type,
        // currentSelected keeps its default.
        if (currentCharacter == CharacterType.Bike)
        {
            currentSelected = _DataManager.instance.CurrentSelectedBike;
        }
        else if (currentCharacter == CharacterType.Biker)
        {
            currentSelected = _DataManager.instance.CurrentSelectedBiker;
        }

        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(true);
        }

        LoadPlayer();
    }

    public void Next()
    {
        _SoundManager.instance.PlayButtonClickSound();
        // Modulo wraps forward: with 4 items, index 3 goes to 0.
        currentSelected = (currentSelected + 1) % characters.Length;

        LoadPlayer();
    }

    void LoadPlayer()
    {
        // Destroys the previous preview so only one clone exists at a time.
        if (temp != null)
        {
            Destroy(temp);
        }

        temp = Instantiate(characters[currentSelected]);
        temp.transform.position = playerPosition.position;
        temp.SetActive(true);
        temp.name = currentSelected.ToString();

        priceText.text = characterPrice[currentSelected].ToString();
        ShowParticles();
        IsPlayerOwned();
        // When no count is stored, item i needs 2*i videos, e.g. 6 for index 3.
        VideoText.text = "Watch To Unlock: " + PlayerPrefs.GetInt("OwnedBuyVideo" + SavePrefsName + currentSelected, (currentSelected * 2));
    }

    public void Previous()
    {
        _SoundManager.instance.PlayButtonClickSound();
        // Steps back and wraps: from 0 it goes to the last index.
        currentSelected--;
        if (currentSelected < 0)
        {
            currentSelected = characters.Length - 1;
        }
        LoadPlayer();
    }

    #region GoogleAction
    public virtual void OnBuyButtonClick()
    {
        // With too few coins nothing is bought, but the text and preview are still refreshed.
        if (_DataManager.instance.TotalCoins >= characterPrice[currentSelected])
        {
            _DataManager.instance.TotalCoins -= characterPrice[currentSelected];
            PlayerPrefs.SetInt(SavePrefsName + currentSelected, 1);
        }
        totalCashText.text = _DataManager.instance.TotalCoins.ToString();
        LoadPlayer();
    }

    public virtual void OnSelectButtonClick()
    {
        // Stores the shown index as this type's choice without checking ownership. The select
        // button is only shown for owned items.
        if (currentCharacter == CharacterType.Bike)
        {
            _DataManager.instance.CurrentSelectedBike = currentSelected;
        }
        else if (currentCharacter == CharacterType.Biker)
        {
            _DataManager.instance.CurrentSelectedBiker = currentSelected;
        }
        LoadPlayer();
    }

    /// <summary>
    /// Owned items show Next plus either Select or Selected and hide the buying controls. Any other
    /// stored value is written back as 0 and shows the buy, price and video controls.
    /// </summary>
    void IsPlayerOwned()
    {
        if (PlayerPrefs.GetInt(SavePrefsName + currentSelected, 0) == 1)
        {
            NextButton.SetActive(true);
            if (currentCharacter == CharacterType.Bike)
            {
                Check(_DataManager.instance.CurrentSelectedBike);
            }
            else if (currentCharacter == CharacterType.Biker)
            {
                Check(_DataManager.instance.CurrentSelectedBiker);
            }

            VideoImage.SetActive(false);
            priceButton.SetActive(false);
            buyButton.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt(SavePrefsName + currentSelected, 0);
            VideoImage.SetActive(true);
            NextButton.SetActive(false);
            selectButton.SetActive(false);
            selectedButton.SetActive(false);
            buyButton.SetActive(true);
            priceButton.SetActive(true);
        }
    }

    /// <summary>
    /// Shows Selected when value equals the shown index, otherwise Select.
    /// </summary>
    private void Check(int value)
    {
        if (value == currentSelected)
        {
            selectedButton.SetActive(true);
            selectButton.SetActive(false);
        }
        else
        {
            selectButton.SetActive(true);
            selectedButton.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Activates only the particle whose index matches the shown item. If particles is shorter than
    /// characters, no particle shows for the higher indices.
    /// </summary>
    void ShowParticles()
    {
		if (particles.Length != 0)
		{
			for (int i = 0; i < particles.Length; i++)
			{
				if (i == currentSelected)
				{
					particles[i].SetActive(true);
				}
				else
				{
					particles[i].SetActive(false);
				}
			}
		}
		else
		{
			print("Particles Length is zero.");
		}
    }

    public void BuyUsingRewardedVideo()
    {
        // The default of 1 treats an item with no stored key as owned. IsPlayerOwned writes 0 for
        // unowned shown items, so those reach the else branch.
        if (PlayerPrefs.GetInt(SavePrefsName + currentSelected, 1) == 1)
        {
            print("Already Owned Buy Player");
        }
        else
        {
            // The count defaults to twice the index, as LoadPlayer shows it.
            if (PlayerPrefs.GetInt("OwnedBuyVideo" + SavePrefsName + currentSelected, (currentSelected * 2)) > 1)
            {
                // While more than one video remains, each call lowers the count by one; with 1 or
                // fewer left, the item becomes owned. Index 2 starts at 4: three calls reach 1,
                // and the fourth unlocks it.
                print("Watch More Video");
                PlayerPrefs.SetInt("OwnedBuyVideo" + SavePrefsName + currentSelected, (PlayerPrefs.GetInt("OwnedBuyVideo" + SavePrefsName + currentSelected, (currentSelected * 2)) - 1));
            }
            else
            {
				print("Owned");
				PlayerPrefs.SetInt(SavePrefsName + currentSelected, 1);
                LoadPlayer();
            }

            VideoText.text = "Watch To Unlock: " + PlayerPrefs.GetInt("OwnedBuyVideo" + SavePrefsName + currentSelected, (currentSelected * 2));
        }
    }
}
