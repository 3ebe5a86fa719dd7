/*
 * Checks the Menu scene as it opens from an empty save: the defaults it writes and the timing of
 * its entry animation, store and sale pages, exit animation and title fill. It also checks the
 * coin counter. The base class has already loaded Menu before each test, so tests begin by reading
 * that state or sending messages to MenuManager. AddCoins is called statically in three scenes to
 * show which scene's money text follows the saved total.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scenes
{
    [Fact]
    public void OpeningSeedsDefaultsOnceShowsTheMenuAndAnimatesIt()
    {
        var menu = MenuManager_New.staticscript;
        // The first Menu load seeds the empty save: level count 1, no money, and only the first
        // vehicle and first level marked.
        Assert.Equal(1, Levels);
        Assert.Equal(0, PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned));
        Assert.Equal("1000000000", PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought));
        Assert.Equal("1" + new string('0', 24), PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray));
        Assert.Equal(e_MenuState.Menu, StaticVariables.enum_MenuState);
        Assert.False(menu.StorePage.activeSelf);
        // The Star image starts transparent and is expected to be fading in, between alpha 0.5 and
        // 1, at 2.5 seconds.
        Assert.Equal(0, Get<Image>("Star").color.a);

        Run("wait 2.5");
        Assert.True(menu.MenuPage.activeSelf);
        Assert.Equal(-497, Find("MenuButton1").transform.localPosition.x, 3);
        Assert.Equal(518, Find("MenuButton3").transform.position.x, 3);
        Assert.InRange(Get<Image>("Star").color.a, 0.5f, 1f);

        // A second Menu load must keep the 7 coins, so the seeding does not overwrite saved money.
        PlayerPrefs.SetInt(StaticVariables.sv_iprefMoneyEarned, 7);
        Run("load Menu");
        Assert.Equal(7, PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned));
    }

    [Fact]
    public void StoreAndSalePagesOpenAndClose()
    {
        var menu = MenuManager_New.staticscript;
        // StoreIn takes a delay: with 0.5 the store page is still hidden at 0.4 seconds and shown
        // at 0.6.
        Run("send MenuManager StoreIn 0.5", "wait 0.4");
        Assert.False(menu.StorePage.activeSelf);
        Run("wait 0.2");
        Assert.True(menu.StorePage.activeSelf);
        Run("send MenuManager StoreOut", "send MenuManager SalePageIn");
        Assert.False(menu.StorePage.activeSelf);
        Assert.True(menu.salePage.activeSelf);
    }

    [Fact]
    public void MenuLeavesThenComesBackThroughTheEntryAnimation()
    {
        var menuUI = MenuManager_New.staticscript.script_menuUI.gameObject;
        // After BarOut, at 0.7 seconds the play button is back at x 0 while the more button is off
        // to the left. By 2 seconds the menu UI is off and all four buttons sit at x -900.
        Run("send MenuManager BarOut", "wait 0.7");
        Assert.True(menuUI.activeSelf);
        Assert.Equal(0, Anchored("PlayButton").x);
        Assert.True(Anchored("MoreButton").x < 0);

        Run("wait 1.3");
        Assert.False(menuUI.activeSelf);
        foreach (string button in new[] { "PlayButton", "StoreButton", "SettingsButton", "MoreButton" })
            Assert.Equal(-900, Anchored(button).x);

        // SettingsOut passes through state None while the popups scale in one after another. The
        // state returns to Menu by 3.1 seconds.
        Run("send MenuManager SettingsOut", "wait 1.6");
        Assert.Equal(e_MenuState.None, StaticVariables.enum_MenuState);
        Assert.True(Find("PopUp1").transform.localScale.x > 0);
        Assert.Equal(0, Find("PopUp3").transform.localScale.x);
        Run("wait 1.5");
        Assert.Equal(e_MenuState.Menu, StaticVariables.enum_MenuState);
        Assert.Equal(1, Find("PopUp3").transform.localScale.x);
    }

    [Fact]
    public void TitleFillsReverseThenRP()
    {
        // The reverse title fills fully within 0.6 seconds, before the RP title has started; the
        // RP fill completes by 1.1 seconds.
        Run("send TitleAnimationHandler ReverseCall", "wait 0.6");
        Assert.Equal(1, Get<Image>("TitleReverse").fillAmount);
        Assert.InRange(Get<Image>("TitleRP").fillAmount, 0, 0.1f);
        Run("wait 0.5");
        Assert.Equal(1, Get<Image>("TitleRP").fillAmount);
    }

    [Fact]
    public void CoinsAreSavedAndTheOpenScreensMoneyTextFollows()
    {
        Run("send MenuManager AddCoins 5");
        Assert.Equal(5, PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned));

        Run("load LevelSelection");
        // While the car selection handler is active, AddCoins updates CarsMoney and leaves Money
        // at its old 5; once the handler is off, Money follows.
        MenuManager_New.AddCoins(5);
        Assert.Equal("10", Get<Text>("CarsMoney").text);
        Assert.Equal("5", Get<Text>("Money").text);
        Find("CarSelectionUIHandler").SetActive(false);
        MenuManager_New.AddCoins(5);
        Assert.Equal("15", Get<Text>("Money").text);

        PlayerPrefs.SetInt("StaticVariables.sv_ilevelSelected", 1);
        Run("load Game_Theme_1");
        // In the game scene, the Cash text shows the saved total of 20.
        MenuManager_New.AddCoins(5);
        Assert.Equal("20", Get<Text>("Cash").text);
    }
}
