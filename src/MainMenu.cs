/*
 * On Start, the menu resets Time.timeScale, seeds progress to level 1 on first launch and shows a
 * banner. When another scene has set MainMenuAdd, it shows the menu interstitial at most once per
 * app run, gated by the static adCheck. UI buttons call SelectedLevel to store the chosen level,
 * LoadGamePlay to open scene 1, and ActivatePanels to hide all four panels and then show the given
 * one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    
    public GameObject MainMenuPanel, RateUsPanel,QuitPanel, LoadingPanel;
    public Image loadingImage;
    Image image;
    private int z;
    public Button[] btns;
    /// <summary>
    /// Only adCheck gets the initializer; MainMenuAdd starts false.
    /// </summary>
    public static bool MainMenuAdd,adCheck = true;
    string Packge_name = "com.CALLATRO.city.hero.criminal.rescue";
    void Start()
    {
        z = 0;
        Time.timeScale = 1;

         Packge_name = "com.CALLATRO.city.hero.criminal.rescue";
        
        // GetInt returns 0 when the key is absent, so this detects a first launch.
        if (PlayerPrefs.GetInt("LevelComplete") == 0)
        {
            PlayerPrefs.SetInt("LevelComplete", 1);
            PlayerPrefs.SetInt("selectedIndex", 1);
        }
        ConsoliAds.Instance.setAdNetworkQueueType(AdNetworkQueueType.Priority);
        Debug.Log("before Banner called");
        ConsoliAds.Instance.ShowBanner(0);
        Debug.Log("after Banner called");
        ConsoliAds.Instance.LogScreen("Banner Add");
        if (MainMenuAdd)
        {
            MainMenuAdd = false;
            if(adCheck)
            {
                adCheck = false;
                Debug.Log("display mainmanu ad once");
            ConsoliAds.Instance.ShowInterstitial(0);
                ConsoliAds.Instance.LogScreen("Main Menu ");
            }
           
        }
        
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the back key is pressed, so each press requests the
        // exit interstitial once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ConsoliAds.Instance.ShowInterstitial(1);
            ConsoliAds.Instance.LogScreen("Exit");
            QuitPanel.SetActive(true);
        }
    }
    public void OnbtnClicked(int index)
    {
        // Walks the first ten entries of btns, so btns needs at least ten elements.
        for (int i = 0; i < 10; i++)
        {
            image = btns[i].GetComponent<Image>();
            image.color = new Color(255f, 255f, 255f, 255f);
            if (i == index)
            {
                image = btns[index].GetComponent<Image>();
                image.color = new Color(236f, 216f, 0, 255f);
            }
        }
    }
    
    public void  ActivatePanels(GameObject active)
    {
        LoadingPanel.SetActive(false);
        MainMenuPanel.SetActive(false);
        QuitPanel.SetActive(false);
        RateUsPanel.SetActive(false);
        // Hiding runs first, so passing one of these four panels still leaves it visible.
        active.SetActive(true);
    }

    public void PlayButtonAdd()
    {
    }
    
    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789&hl=en");
    }
    public void RateUsLink()
    {
        string original_url = "https://play.google.com/store/apps/details?id=" + Packge_name + "&hl=en";
        Application.OpenURL(original_url);
    }

    public void SelectedLevel(int num)
    {
        // Read later by LevelComplete, LevelFailManager and destinationReached to pick
        // level-specific rules.
        PlayerPrefs.SetInt("selectedIndex", num);
    }
    public void LoadGamePlay()
    {
        SceneManager.LoadScene(1);
    }
    public void QuitGAme()
    {
        Application.Quit();
    }
}
