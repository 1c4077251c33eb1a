/*
 * Drives the main menu, level unlocking, the loading screen, the logo animators and the click
 * sound. Each test builds these objects, runs frames or calls their handlers, and checks
 * PlayerPrefs, panel activity, requested scenes, opened URLs and the ad requests recorded on the
 * shared ad instance. Menu supplies a started MainMenu whose main panel is active and whose other
 * panels are closed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The frame at the end lets MainMenu's start-up run, which writes the first PlayerPrefs and
    /// records the banner requests.
    /// </summary>
    static MainMenu Menu()
    {
        var menu = Add<MainMenu>();
        menu.MainMenuPanel = new GameObject();
        menu.RateUsPanel = Inactive();
        menu.QuitPanel = Inactive();
        menu.LoadingPanel = Inactive();
        Engine.Frame(0.1f);
        return menu;
    }

    [Fact]
    public void TheFirstStartUnlocksLevel1AndAsksForTheBanner()
    {
        // With PlayerPrefs empty, start-up writes 1 to both keys and records the three ad requests
        // in exactly this order.
        Menu();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedIndex"));
        Assert.Equal(new[] { "setAdNetworkQueueType Priority", "ShowBanner 0", "LogScreen Banner Add" }, ConsoliAds.Instance.requests);
    }

    [Fact]
    public void AStoredLevelIsKeptAtStart()
    {
        // When values are already stored, start-up leaves them as they are.
        PlayerPrefs.SetInt("LevelComplete", 3);
        PlayerPrefs.SetInt("selectedIndex", 2);
        Menu();
        Assert.Equal(3, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(2, PlayerPrefs.GetInt("selectedIndex"));
    }

    [Fact]
    public void TheReturnInterstitialIsAskedForOnceInARun()
    {
        // adCheck is set as a return from a level would set it. Each visit adds a LevelComplete,
        // clears the scene and reopens the menu. Across both visits the return interstitial
        // appears only once, and MainMenuAdd stays false after each.
        MainMenu.adCheck = true;
        for (int visit = 0; visit < 2; visit++)
        {
            Add<LevelComplete>();
            Engine.Frame(0.1f);
            Engine.ClearScene();
            Menu();
            Assert.False(MainMenu.MainMenuAdd);
        }
        Assert.Single(ConsoliAds.Instance.requests, "ShowInterstitial 0");
    }

    [Fact]
    public void TheBackKeyAsksForTheExitAdAndShowsTheQuitPanel()
    {
        var menu = Menu();
        // Holding Escape for one frame records the exit interstitial and the Exit screen log, and
        // opens the quit panel.
        Input.Hold(KeyCode.Escape, true);
        Engine.Frame(0.1f);
        Assert.Contains("ShowInterstitial 1", ConsoliAds.Instance.requests);
        Assert.Contains("LogScreen Exit", ConsoliAds.Instance.requests);
        Assert.True(menu.QuitPanel.activeSelf);
    }

    [Fact]
    public void LevelButtonsPanelsAndLinks()
    {
        var menu = Menu();
        // OnbtnClicked(2) gives button 2 the highlight colour and button 9 white. The colours use
        // a 0 to 255 scale passed straight to Color.
        menu.btns = new Button[10];
        for (int i = 0; i < 10; i++) (menu.btns[i] = Add<Button>()).gameObject.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        menu.OnbtnClicked(2);
        Assert.Equal(new Color(236, 216, 0, 255), menu.btns[2].GetComponent<Image>().color);
        Assert.Equal(new Color(255, 255, 255, 255), menu.btns[9].GetComponent<Image>().color);

        menu.SelectedLevel(4);
        Assert.Equal(4, PlayerPrefs.GetInt("selectedIndex"));
        menu.QuitPanel.SetActive(true);
        // ActivatePanels opens the panel passed to it and closes the other three, including the
        // quit panel opened just before.
        menu.ActivatePanels(menu.RateUsPanel);
        Assert.True(menu.RateUsPanel.activeSelf);
        Assert.False(menu.MainMenuPanel.activeSelf || menu.QuitPanel.activeSelf || menu.LoadingPanel.activeSelf);
        menu.LoadGamePlay();
        Assert.Equal(new[] { 1 }, SceneManager.requested);
        menu.QuitGAme();
        Assert.True(Application.quitRequested);
        menu.MoreApps();
        menu.RateUsLink();
        Assert.Equal(new[] { "https://play.google.com/store/apps/dev?id=1234567890123456789&hl=en",
            "https://play.google.com/store/apps/details?id=com.CALLATRO.city.hero.criminal.rescue&hl=en" }, Application.openedURLs);
    }

    /// <summary>
    /// Each row gives the stored LevelComplete and how many of the nine buttons stay usable. With 3
    /// stored, buttons 0 and 1 are usable and 2 to 8 are locked; with 10 stored, all nine are
    /// usable.
    /// </summary>
    [Theory]
    [InlineData(3, 2)]
    [InlineData(10, 9)]
    public void LevelUnlockLocksTheButtonsPastTheUnlockedLevel(int unlocked, int open)
    {
        PlayerPrefs.SetInt("LevelComplete", unlocked);
        var unlock = Add<LevelUnlock>();
        for (int i = 0; i < 9; i++)
        {
            var button = Add<Button>();
            button.transform.parent = unlock.transform;
            // Each button gets one child, which is expected to be active exactly when the button
            // is not interactable.
            new GameObject().transform.parent = button.transform;
        }
        Engine.Frame(0.1f);
        for (int i = 0; i < 9; i++)
        {
            var button = unlock.transform.GetChild(i);
            Assert.Equal(i < open, button.GetComponent<Button>().interactable);
            Assert.Equal(i >= open, button.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheLoadingScreenLoadsAtOnceAndFillsItsBar()
    {
        // While the panel is inactive no scene is requested. On the first frame after it is
        // enabled, scene 1 is requested and the bar starts to fill.
        var panel = Inactive();
        var loading = panel.AddComponent<LoadingScreen>();
        loading.loadingImage = Add<Image>();
        // Set by name because the test reaches the field whatever its visibility. A speed of 20
        // over the 0.5 s frame gives an amount of 10, shown as fillAmount 0.1.
        SetField(loading, "speed", 20f);
        Engine.Frame(0.1f);
        Assert.Empty(SceneManager.requested);
        panel.SetActive(true);
        Engine.Frame(0.5f);
        Assert.Equal(new[] { 1 }, SceneManager.requested);
        Assert.Equal(0.1f, loading.loadingImage.fillAmount, 4);
        // Five more seconds at 20 would pass 100, yet the amount stops between 100 and 102. A
        // further second leaves it, and the fill of amount/100, unchanged.
        Engine.Run(5);
        float full = (float)Field(loading, "currentAmount");
        Assert.InRange(full, 100, 102);
        Engine.Run(1);
        Assert.Equal(full, Field(loading, "currentAmount"));
        Assert.Equal(full / 100, loading.loadingImage.fillAmount);
    }

    [Fact]
    public void TheLogoAnimatesAndFollowsItsState()
    {
        // AnimateLogo and AnimateLogoFale turn the Logo bool on and off. LogoMove then sets it
        // from the playing state: on in LogoNew Animations and off in Idle.
        var logo = Add<LogoAnim>();
        logo.anim = logo.gameObject.AddComponent<Animator>();
        logo.AnimateLogo();
        Assert.True(logo.anim.GetBool("Logo"));
        logo.AnimateLogoFale();
        Assert.False(logo.anim.GetBool("Logo"));

        var move = logo.gameObject.AddComponent<LogoMove>();
        move.anim = logo.anim;
        logo.anim.Play("LogoNew Animations");
        Engine.Frame(0.1f);
        Assert.True(logo.anim.GetBool("Logo"));
        logo.anim.Play("Idle");
        Engine.Frame(0.1f);
        Assert.False(logo.anim.GetBool("Logo"));
    }

    [Fact]
    public void APointerDownPlaysTheClickOnce()
    {
        // A single pointer down plays PlaybuttonSound as exactly one one-shot on ButtonSound.
        var button = Add<PlayButtonSound>();
        button.ButtonSound = button.gameObject.AddComponent<AudioSource>();
        button.PlaybuttonSound = new AudioClip();
        button.OnPointerDown(new PointerEventData());
        Assert.Equal(new[] { button.PlaybuttonSound }, button.ButtonSound.oneShots);
    }
}
