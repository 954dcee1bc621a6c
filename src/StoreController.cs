/*
 * Drives the shop screens. Start caches the shop's panels in static fields, then the static Show
 * methods switch between a front menu, an upgrades group, a powerups panel and a coins group, and
 * Right and Left step through pages inside the current group. currentGroup and currentPage
 * together record what is on screen, and every Show method reads or writes them, so Start must
 * have run before any of them is called. The instance also listens to the in-app billing
 * callbacks, writes bought products into PlayerPrefs and refreshes the coin labels through
 * UpdateCoins.
 */
using UnityEngine;

public class StoreController : MonoBehaviour
{
    /// <summary>
    /// Owned markers: Start hides them, and ShowUpgrades, GetQuacky and GetDoublePower show them
    /// again.
    /// </summary>
    public static GameObject purchasedLike;
    public static GameObject purchasedLife;
    public static GameObject purchasedDoublePower;

    /// <summary>
    /// Panel references that Start fills with GameObject.Find and that every static method shares;
    /// they are null until Start runs.
    /// </summary>
    public static GameObject frontPage;
    public static GameObject coinsPage;
    public static GameObject coinsSmall;
    public static GameObject coinsLarge;

    public static GameObject purchaseable;
    public static GameObject inGamePurchases;
    public static GameObject upgrades;
    public static GameObject powerups;
    public static GameObject objects;
    public static GameObject lives;
    public static GameObject shield;
    public static GameObject arrowLeft;
    public static GameObject arrowRight;

    /// <summary>
    /// currentGroup holds one of the GROUP_ values, and currentPage only has meaning relative to
    /// that group.
    /// </summary>
    public static int currentPage;
    public static int currentGroup;

    public static int GROUP_MENU = 0;
    public static int GROUP_UPGRADES = 1;
    public static int GROUP_POWERUP = 2;
    public static int GROUP_COINS = 3;

    /// <summary>
    /// Page numbers overlap across groups, so a page value means nothing alone: 1 is
    /// PAGE_COINS_SMALL in the coins group, PAGE_LIVES in upgrades and PAGE_PURCHASEABLE in the
    /// menu.
    /// </summary>
    public static int PAGE_NONE = 0;
    public static int PAGE_COINS_SMALL = 1;
    public static int PAGE_COINS_LARGE = 2;
    public static int PAGE_OBJECTS = 0;
    public static int PAGE_LIVES = 1;
    public static int PAGE_SHIELD = 2;
    public static int PAGE_PURCHASEABLE = 1;
    public static int PAGE_INGAMEPURCHASES = 2;
    private static string INFINITE = "x∞";

    /// <summary>
    /// Moves one page right within the current group. The last page of each group and the powerups
    /// group have no branch, so the call does nothing there.
    /// </summary>
    public static void Right()
    {
        if (currentGroup == GROUP_UPGRADES)
        {
            if (currentPage == PAGE_LIVES)
                ShowUpgrades(PAGE_SHIELD);
            else if (currentPage == PAGE_OBJECTS)
                ShowUpgrades(PAGE_LIVES);
        }
        else if (currentGroup == GROUP_MENU)
        {
            if (currentPage == PAGE_PURCHASEABLE)
                ShowFrontPage(PAGE_INGAMEPURCHASES);
        }
        else if (currentGroup == GROUP_COINS)
        {

            if (currentPage == PAGE_COINS_SMALL)
                ShowCoinPage(PAGE_COINS_LARGE);
        }
    }

    /// <summary>
    /// Mirror of Right: shield to lives to objects in upgrades, and back to the first page in the
    /// menu and coins groups. The first page of each group is a dead end.
    /// </summary>
    public static void Left()
    {
        if (currentGroup == GROUP_UPGRADES)
        {
            if (currentPage == PAGE_SHIELD)
                ShowUpgrades(PAGE_LIVES);
            else if (currentPage == PAGE_LIVES)
                ShowUpgrades(PAGE_OBJECTS);
        }
        else if (currentGroup == GROUP_MENU)
        {
            if (currentPage == PAGE_INGAMEPURCHASES)
                ShowFrontPage(PAGE_PURCHASEABLE);
        }
        else if (currentGroup == GROUP_COINS)
        {
            if (currentPage == PAGE_COINS_LARGE)
                ShowCoinPage(PAGE_COINS_SMALL);
        }
    }

    /// <summary>
    /// Handlers are added while enabled, and OnDisable removes the same three, so a disabled
    /// controller is not called back.
    /// </summary>
    void OnEnable()
    {
        RRInappBillingCallback.purchaseSuccessful += purchaseSuccessful;
        RRInappBillingCallback.purchaseFailed += purchaseFailed;
        RRInappBillingCallback.purchaseCancelled += purchaseCancelled;
    }

    void OnDisable()
    {
        RRInappBillingCallback.purchaseSuccessful -= purchaseSuccessful;
        RRInappBillingCallback.purchaseFailed -= purchaseFailed;
        RRInappBillingCallback.purchaseCancelled -= purchaseCancelled;
    }

    /// <summary>
    /// Coin packs add to the stored balance and refresh the labels; for example, a balance of 1500
    /// plus the 2000 pack stores and shows 3500. The try-again product sets its amount to 3 rather
    /// than adding to it, and any other identifier is only logged.
    /// </summary>
    void purchaseSuccessful(string productIdentifier)
    {
        Debug.Log("Purchased Product: " + productIdentifier);
        if (productIdentifier == "com.slingshot.noads")
            PlayerPrefs.SetInt("NoAds", 1);
        else if (productIdentifier == "com.slingshot.tryagain")
            PlayerPrefs.SetInt("TryAgainAmount", 3);
            
        else if (productIdentifier == "com.slingshot.2000")
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 2000);
            UpdateCoins(PlayerPrefs.GetInt("Coins"));
        }
        else if (productIdentifier == "com.slingshot.5000")
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);
            UpdateCoins(PlayerPrefs.GetInt("Coins"));
        }
        else if (productIdentifier == "com.slingshot.10000")
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 10000);
            UpdateCoins(PlayerPrefs.GetInt("Coins"));
        }
        else if (productIdentifier == "com.slingshot.30000")
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 30000);
            UpdateCoins(PlayerPrefs.GetInt("Coins"));
        }
        else if (productIdentifier == "com.slingshot.50000")
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 50000);
            UpdateCoins(PlayerPrefs.GetInt("Coins"));
        }
        else if (productIdentifier == "com.slingshot.100000")
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100000);
            UpdateCoins(PlayerPrefs.GetInt("Coins"));
        }
    }

    void purchaseFailed(string error)
    {
        Debug.Log("Purchase Failed: " + error);
    }

    void purchaseCancelled(string error)
    {
        Debug.Log("Purchased Cancelled: " + error);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so every panel is looked up before the
    /// secondary ones are hidden. Doing the lookups after deactivation would leave those references
    /// null. The state set at the end matches the visible Purchaseable page, and billing support is
    /// started last.
    /// </summary>
    void Start()
    {
        frontPage = GameObject.Find("FrontPage");
        purchaseable = GameObject.Find("Purchaseable");
        inGamePurchases = GameObject.Find("InGame");
        powerups = GameObject.Find("Powerups");
        upgrades = GameObject.Find("Upgrades");
        objects = GameObject.Find("Objects");
        lives = GameObject.Find("LivesStore");
        shield = GameObject.Find("ShieldStore");
        arrowLeft = GameObject.Find("Left");
        arrowRight = GameObject.Find("Right");
        coinsPage = GameObject.Find("CoinsPage");
        coinsSmall = GameObject.Find("SmallCoins");
        coinsLarge = GameObject.Find("LargeCoins");

        purchasedLike = GameObject.Find("PurchasedLike");
        purchasedLife = GameObject.Find("PurchasedLife");
        purchasedDoublePower = GameObject.Find("PurchasedDouble");
        purchasedDoublePower.SetActive(false);
        purchasedLife.SetActive(false);
        purchasedLike.SetActive(false);
        coinsPage.SetActive(false);
        shield.SetActive(false);
        upgrades.SetActive(false);
        powerups.SetActive(false);
        arrowLeft.SetActive(false);
        inGamePurchases.SetActive(false);

        currentGroup = GROUP_MENU;
        currentPage = PAGE_PURCHASEABLE;
        RRInappBillingPluginKit.InitInAppBillingSupport();
    }

    /// <summary>
    /// The result arrives later through the handlers subscribed in OnEnable, not as a return value.
    /// </summary>
    public static void Buy(string id)
    {
        RRInappBillingPluginKit.BuyProduct(id);
    }


    /// <summary>
    /// The front page is swapped for the coins panel only while the front page is still active, so
    /// a second call that only changes pages just toggles the page objects. The animator flag is
    /// set before deactivation. Any exception in the swap is discarded, and the page toggling still
    /// runs.
    /// </summary>
    public static void ShowCoinPage(int page)
    {
        currentGroup = GROUP_COINS;
        currentPage = page;
        Debug.Log("Upgrades");
        

        try
        {
            if (frontPage.activeInHierarchy)
            {
                frontPage.GetComponent<Animator>().SetBool("Out", true);
                frontPage.SetActive(false);
                coinsPage.SetActive(true);
            }
        }
        catch { }

        if (page == PAGE_COINS_SMALL)
        {
            Debug.Log("small");
        }

        else if (page == PAGE_COINS_LARGE)
        {
            Debug.Log("large");
        }

        if (page == PAGE_COINS_SMALL)
        {
            arrowRight.SetActive(true);
            // The ArrowHand hint is hidden here for players with no purchase; ShowFrontPage turns
            // it back on for them.
            if (PlayerPrefs.GetInt("HasPurchased") == 0)
            {
                try
                {
                    GameObject.Find("ArrowHand").GetComponent<SpriteRenderer>().enabled = false;
                }
                catch { }
            }
            arrowLeft.SetActive(false);
            coinsSmall.SetActive(true);
            coinsLarge.SetActive(false);
        }

        else if (page == PAGE_COINS_LARGE)
        {
            arrowRight.SetActive(false);
            arrowLeft.SetActive(true);
            coinsLarge.SetActive(true);
            coinsSmall.SetActive(false);
        }
    }

    /// <summary>
    /// The panel of the group being left is hidden first, so currentGroup is read before it is
    /// overwritten below. Moving that assignment up would leave the upgrades, powerups or coins
    /// panel visible behind the menu.
    /// </summary>
    public static void ShowFrontPage(int page)
    {

        if (currentGroup == GROUP_UPGRADES)
        {
            upgrades.SetActive(false);
        }

        else if (currentGroup == GROUP_POWERUP)
            powerups.SetActive(false);

        else if (currentGroup == GROUP_COINS)
            coinsPage.SetActive(false);


        if (page == PAGE_PURCHASEABLE)
        {
            Debug.Log("Purchaseable");
        }

        else if (page == PAGE_INGAMEPURCHASES)
        {
            Debug.Log("InGame");
        }

        currentGroup = GROUP_MENU;
        currentPage = page;
        try
        {
            if (!frontPage.activeInHierarchy)
            {
                frontPage.SetActive(true);
            }
        }
        catch { }

        if (page == PAGE_PURCHASEABLE)
        {
            arrowRight.SetActive(true);
            // The ArrowHand hint shows only while HasPurchased is 0.
            if (PlayerPrefs.GetInt("HasPurchased") == 0)
            {
                try
                {
                    GameObject.Find("ArrowHand").GetComponent<SpriteRenderer>().enabled = true;
                }
                catch { }
            }
            else
            {
                try
                {
                    GameObject.Find("ArrowHand").GetComponent<SpriteRenderer>().enabled = false;
                }
                catch { }
            }
            arrowLeft.SetActive(false);
            inGamePurchases.SetActive(false);
            purchaseable.SetActive(true);
        }

        else if (page == PAGE_INGAMEPURCHASES)
        {

            arrowRight.SetActive(false);
            arrowLeft.SetActive(true);
            purchaseable.SetActive(false);
            inGamePurchases.SetActive(true);
            // Once a purchase is recorded the PowerupHand hint is deactivated, after which
            // GameObject.Find can no longer reach it.
            if (PlayerPrefs.GetInt("HasPurchased") != 0)
            {
                try
                {
                    GameObject.Find("PowerupHand").SetActive(false);
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Like ShowCoinPage, the front page is swapped for the upgrades panel only while the front
    /// page is active. Each page hides its sibling pages, hides the outward arrow at the group's
    /// ends, and refreshes its markers or amount labels from PlayerPrefs.
    /// </summary>
    public static void ShowUpgrades(int page)
    {
        currentGroup = GROUP_UPGRADES;
        currentPage = page;
        Debug.Log("Upgrades");
        try
        {
            if (frontPage.activeInHierarchy)
            {
                frontPage.GetComponent<Animator>().SetBool("Out", true);
                frontPage.SetActive(false);
                upgrades.SetActive(true);
            }
        }
        catch { }

        if (page == PAGE_OBJECTS)
        {
            arrowRight.SetActive(true);
            if (PlayerPrefs.GetInt("HasPurchased") == 0)
            {
                try
                {
                    GameObject.Find("ArrowHand").GetComponent<SpriteRenderer>().enabled = false;
                }
                catch { }
            }
            
            arrowLeft.SetActive(false);
            try
            {
                if (lives.activeInHierarchy)
                {
                    lives.SetActive(false);
                }
            }
            catch { }
            try
            {
                if (shield.activeInHierarchy)
                {
                    shield.SetActive(false);
                }
            }
            catch { }
            try
            {
                if (!objects.activeInHierarchy)
                {
                    objects.SetActive(true);
                }
            }
            catch { }
            // Markers are only switched on here, never off, based on the 1 flags written by
            // GetDoublePower and GetQuacky.
            if (PlayerPrefs.GetInt("DoublePower") == 1)
            {
                purchasedDoublePower.SetActive(true);
            }
            if (PlayerPrefs.GetInt("UnlockedQuacky") == 1)
            {
                purchasedLike.SetActive(true);
            }
        }

        else if (page == PAGE_LIVES)
        {
            arrowRight.SetActive(true);
            arrowLeft.SetActive(true);
            try
            {
                if (shield.activeInHierarchy)
                {
                    shield.SetActive(false);
                }
            }
            catch { }
            try
            {
                if (objects.activeInHierarchy)
                {
                    objects.SetActive(false);
                }
            }
            catch { }
            try
            {
                if (!lives.activeInHierarchy)
                {
                    lives.SetActive(true);
                }
            }
            catch { }

            try
            {
                int amount = PlayerPrefs.GetInt("StartFourLivesAmount");
                // A stored amount of -5 shows the infinity label and the purchased-life marker;
                // any other value is shown as a count, e.g. 2 gives x2.
                if (amount == -5)
                {
                    GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text = INFINITE;
                    GameObject.Find("FourLivesShadow").GetComponent<TextMesh>().text = INFINITE;
                    purchasedLife.SetActive(true);
                }
                else 
                {
                    GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text = "x" + amount;
                    GameObject.Find("FourLivesShadow").GetComponent<TextMesh>().text = "x" + amount;
                }
            }
            catch { Debug.Log("Failed"); } 
        }

        else if (page == PAGE_SHIELD)
        {
            arrowRight.SetActive(false);
            arrowLeft.SetActive(true);
            if (!shield.activeInHierarchy)
            {
                shield.SetActive(true);
            }
            if (lives.activeInHierarchy)
            {
                lives.SetActive(false);
            }

            try
            {
                int amount = PlayerPrefs.GetInt("ShieldAmount");

                GameObject.Find("ShieldAmount").GetComponent<TextMesh>().text = "x" + amount;
                GameObject.Find("ShieldShadow").GetComponent<TextMesh>().text = "x" + amount;
            }
            catch { Debug.Log("Failed"); }

        }
    }

    /// <summary>
    /// The powerups panel has no pages, so both arrows are hidden and currentPage is PAGE_NONE.
    /// UpgradeShield and UpgradeTime store the durations as floats, and they are truncated to whole
    /// seconds here, e.g. 6.0 becomes 6s.
    /// </summary>
    public static void ShowPowerups()
    {

        currentGroup = GROUP_POWERUP;
        currentPage = PAGE_NONE;
        arrowRight.SetActive(false);
        arrowLeft.SetActive(false);
        if (PlayerPrefs.GetInt("HasPurchased") != 0)
        {
            try
            {
                GameObject.Find("PercentageHand").SetActive(false);
            }
            catch { }
        }
        Debug.Log("Powerups");
        try
        {
            if (frontPage.activeInHierarchy)
            {
                frontPage.GetComponent<Animator>().SetBool("Out", true);
                frontPage.SetActive(false);
                powerups.SetActive(true);
            }
        }
        catch { }
        try
        {
            int shieldDuration = (int)PlayerPrefs.GetFloat("ShieldDuration");
            int timeDuration = (int)PlayerPrefs.GetFloat("TimeDuration");
            int percentage = PlayerPrefs.GetInt("PowerupPercentage");
            GameObject.Find("TimeDurationAmount").GetComponent<TextMesh>().text = timeDuration.ToString() + "s";
            GameObject.Find("TimeDurationShadow").GetComponent<TextMesh>().text = timeDuration.ToString() + "s";
            GameObject.Find("ShieldDurationAmount").GetComponent<TextMesh>().text = shieldDuration.ToString() + "s";
            GameObject.Find("ShieldDurationShadow").GetComponent<TextMesh>().text = shieldDuration.ToString() + "s";
            GameObject.Find("PercentageAmount").GetComponent<TextMesh>().text = percentage.ToString() + "%";
            GameObject.Find("PercentageShadow").GetComponent<TextMesh>().text = percentage.ToString() + "%";
        }
        catch { Debug.Log("Failed"); }
    }

    /// <summary>
    /// Writes the unlock flag, which ShowUpgrades reads on later visits, and shows the marker at
    /// once.
    /// </summary>
    public static void GetQuacky()
    {
        PlayerPrefs.SetInt("UnlockedQuacky", 1);
        purchasedLike.SetActive(true);
    }

    public static void GetDoublePower()
    {
        PlayerPrefs.SetInt("DoublePower", 1);
        purchasedDoublePower.SetActive(true);
    }

    /// <summary>
    /// Both labels are looked up by name on every call. The upgrade scripts call this right after
    /// deducting a price.
    /// </summary>
    public static void UpdateCoins(int amount)
    {
        GameObject.Find("Coins Text").GetComponent<TextMesh>().text = "" + amount;
        GameObject.Find("Coins Shadow").GetComponent<TextMesh>().text = "" + amount;
    }


}
