/*
 * Keeps six fish objects, their on/off flags and their toggles in step with saved choices. Start
 * loads the flags from SaveSystem, or turns every fish on when nothing was saved, and then sets
 * each Toggle to match. Each public set method flips one fish's active state, copies the result
 * back into its flag and saves at once. Quitting the application saves the flags again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_Fish : MonoBehaviour
{

    // The six fish objects.
    public GameObject GreyFish;
    public GameObject CranberryFish;
    public GameObject GoldFish;
    public GameObject WhiteFish;
    public GameObject PurpleFish;
    public GameObject OrangeFish;

    // track each fish
    public bool isGreyFish;
    public bool isCranberryFish;
    public bool isGoldFish;
    public bool isWhiteFish;
    public bool isPurpleFish;
    public bool isOrangeFish;

    /// <summary>
    /// Start only sets each toggle's isOn from the flags; it does not itself show or hide the fish
    /// objects.
    /// </summary>
    public Toggle GreyFishToggle;
    public Toggle CranberryFishToggle;
    public Toggle GoldFishToggle;
    public Toggle WhiteFishToggle;
    public Toggle PurpleFishToggle;
    public Toggle OrangeFishToggle;


    void Start()
    {
        // Null means no saved data, so all six fish default to shown.
        FishManagerData data = SaveSystem.LoadFishManager();
        if (data != null)
        {
            isGreyFish = data.isGreyFish;
            isCranberryFish = data.isCranberryFish;
            isGoldFish = data.isGoldFish;
            isWhiteFish = data.isWhiteFish;
            isPurpleFish = data.isPurpleFish;
            isOrangeFish = data.isOrangeFish;
        }
        else
        {
            isGreyFish = true;
            isCranberryFish = true;
            isGoldFish = true;
            isWhiteFish = true;
            isPurpleFish = true;
            isOrangeFish = true;
        }

        // initialize toggles
        GreyFishToggle.isOn = isGreyFish;
        CranberryFishToggle.isOn = isCranberryFish;
        GoldFishToggle.isOn = isGoldFish;
        WhiteFishToggle.isOn = isWhiteFish;
        PurpleFishToggle.isOn = isPurpleFish;
        OrangeFishToggle.isOn = isOrangeFish;
    }

    /// <summary>
    /// Applies each flag to its fish object: false hides the fish and true shows it.
    /// </summary>
    private void initFishes()
    {
        if (isGreyFish == false)
        {
            GreyFish.SetActive(false);
        }
        else
        {
            GreyFish.SetActive(true);
        }
        if (isCranberryFish == false)
        {
            CranberryFish.SetActive(false);
        }
        else
        {
            CranberryFish.SetActive(true);
        }
        if (isGoldFish == false)
        {
            GoldFish.SetActive(false);
        }
        else
        {
            GoldFish.SetActive(true);
        }
        if (isWhiteFish == false)
        {
            WhiteFish.SetActive(false);
        }
        else
        {
            WhiteFish.SetActive(true);
        }
        if (isPurpleFish == false)
        {
            PurpleFish.SetActive(false);
        }
        else
        {
            PurpleFish.SetActive(true);
        }
        if (isOrangeFish == false)
        {
            OrangeFish.SetActive(false);
        }
        else
        {
            OrangeFish.SetActive(true);
        }
    }

    /// <summary>
    /// Flips the fish's actual active state instead of reading the flag, then copies activeSelf
    /// back so the flag and the object agree before saving; e.g. an active grey fish becomes
    /// inactive and isGreyFish becomes false.
    /// </summary>
    public void setGreyFish()
    {
        if (GreyFish.activeSelf)
        {
            GreyFish.SetActive(false);
        }
        else
        {
            GreyFish.SetActive(true);
        }
        isGreyFish = GreyFish.activeSelf;
        SaveSystem.SaveFishManager(this);
    }

    /// <summary>
    /// Uses the same flip, copy and save steps as setGreyFish, here for the cranberry fish.
    /// </summary>
    public void setCranberryFish()
    {
        if (CranberryFish.activeSelf)
        {
            CranberryFish.SetActive(false);
        }
        else
        {
            CranberryFish.SetActive(true);
        }
        isCranberryFish = CranberryFish.activeSelf;
        SaveSystem.SaveFishManager(this);
    }

    /// <summary>
    /// Uses the same flip, copy and save steps, here for the gold fish.
    /// </summary>
    public void setGoldFish()
    {
        if (GoldFish.activeSelf)
        {
            GoldFish.SetActive(false);
        }
        else
        {
            GoldFish.SetActive(true);
        }
        isGoldFish = GoldFish.activeSelf;
        SaveSystem.SaveFishManager(this);
    }

    /// <summary>
    /// Uses the same flip, copy and save steps, here for the white fish.
    /// </summary>
    public void setWhiteFish()
    {
        if (WhiteFish.activeSelf)
        {
            WhiteFish.SetActive(false);
        }
        else
        {
            WhiteFish.SetActive(true);
        }
        isWhiteFish = WhiteFish.activeSelf;
        SaveSystem.SaveFishManager(this);
    }

    /// <summary>
    /// Uses the same flip, copy and save steps, here for the purple fish.
    /// </summary>
    public void setPurpleFish()
    {
        if (PurpleFish.activeSelf)
        {
            PurpleFish.SetActive(false);
        }
        else
        {
            PurpleFish.SetActive(true);
        }
        isPurpleFish = PurpleFish.activeSelf;
        SaveSystem.SaveFishManager(this);
    }

    /// <summary>
    /// Uses the same flip, copy and save steps, here for the orange fish.
    /// </summary>
    public void setOrangeFish()
    {
        if (OrangeFish.activeSelf)
        {
            OrangeFish.SetActive(false);
        }
        else
        {
            OrangeFish.SetActive(true);
        }
        isOrangeFish = OrangeFish.activeSelf;
        SaveSystem.SaveFishManager(this);
    }

    /// <summary>
    /// Saves all six flags once more when the application quits.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveSystem.SaveFishManager(this);
    }
}
