/*
 * Checks the LevelSelection scene. Saved progress, the level string and bought products decide
 * which level buttons and offers show. Swipes move between levels and their star badges. Tapping a
 * button starts its level or does nothing, and the store opens and closes over the level list.
 * Each test writes its PlayerPrefs before loading the scene, because the screen reads them on
 * load. Timed checks sit on both sides of an animation's end, so they pin when each slide or scale
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : Scenes
{
    /// <summary>
    /// One '1' per level, 25 in all, marks every level as unlocked in the level string.
    /// </summary>
    const string AllLevels = "1111111111111111111111111";

    [Fact]
    public void OpeningSlidesTheScreenInShowsTheSavedMedalAndPlaysMusic()
    {
        // The stars key is the prefix plus the level number; 2 stars on level 1 is expected to
        // show the silver badge once the screen settles.
        PlayerPrefs.SetInt(StaticVariables._levelStarsData + 1, 2);
        PlayerPrefs.SetInt(StaticVariables.sv_iprefMoneyEarned, 40);
        Run("load LevelSelection");
        Assert.Equal("40", Get<Text>("Money").text);
        Assert.Equal(e_SCENE_STATE.LevelSelection, StaticVariables.mCurrentScene);
        Assert.True(Get<AudioSource>("SoundManager").isPlaying);
        Assert.True(Find("AllLevelsOffer") && Find("AllCarsOffer") && Find("AllCarsAndLevelsOffer"));
        Assert.False(Get<BoxCollider>("Level_25").enabled);

        // At 1.4 seconds the panel is in place, but the Back button is still moving and the state
        // is still Menu; by 2.9 seconds both are done and the state is LevelSelection.
        Run("wait 1.4");
        Assert.Equal(new Vector2(0, 0), Anchored("Panel"));
        Assert.NotEqual(-400, Anchored("Back").x);
        Assert.Equal(e_MenuState.Menu, StaticVariables.enum_MenuState);

        Run("wait 1.5");
        Assert.Equal(new Vector2(-400, 300), Anchored("Back"));
        Assert.Equal(1, Find("Levels").transform.localScale.x);
        Assert.Equal("silver", Get<Image>("Badge").sprite.name);
        Assert.Equal(1, Find("Badge").transform.localScale.x);
        Assert.Equal(e_MenuState.LevelSelection, StaticVariables.enum_MenuState);
    }

    [Fact]
    public void BoughtOffersAreHidden()
    {
        // With every level unlocked, only the levels offer hides; the two car offers hide once
        // every vehicle is bought as well.
        PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 25);
        PlayerPrefs.SetString(StaticVariables.sv_LevelSelectionArray, AllLevels);
        Run("load LevelSelection");
        Assert.Null(Find("AllLevelsOffer"));
        Assert.NotNull(Find("AllCarsOffer"));
        Assert.NotNull(Find("AllCarsAndLevelsOffer"));

        PlayerPrefs.SetString(StaticVariables.sv_prefVehiclesBought, "1111111111");
        Run("load LevelSelection");
        Assert.Null(Find("AllCarsOffer"));
        Assert.Null(Find("AllCarsAndLevelsOffer"));
    }

    [Fact]
    public void LevelButtonsLockFromSavedProgressAndTheLevelString()
    {
        PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 3);
        // The saved count unlocks levels 1 to 3. The '1' at position 11 of the string also unlocks
        // level 11 and raises the saved count to 11, while level 20 stays locked.
        PlayerPrefs.SetString(StaticVariables.sv_LevelSelectionArray, "1000000000100000000000000");
        Run("load LevelSelection");
        Assert.True(Get<BoxCollider>("Level_3").enabled);
        Assert.False(Get<BoxCollider>("Level_4").enabled);
        // A locked button hides its sprite (alpha 0) and dims its number text (red 0.5).
        Assert.Equal(0, Find("Level_4").transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0.5f, Find("Level_4").transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color.r);
        Assert.True(Get<BoxCollider>("Level_11").enabled);
        Assert.Equal(11, Levels);
        Assert.False(Get<BoxCollider>("Level_20").enabled);

        // UnLockThisLevel on a button saves that button's number as the new count and enables it.
        Run("send Level_20 UnLockThisLevel");
        Assert.Equal(20, Levels);
        Assert.True(Get<BoxCollider>("Level_20").enabled);
    }

    [Fact]
    public void SwipesStepThroughLevelsAndShowTheirMedals()
    {
        // Level 2 with 3 stars shows gold at swipe index 1, so indices count from zero.
        PlayerPrefs.SetInt(StaticVariables._levelStarsData + 2, 3);
        Run("load LevelSelection", "wait 3");
        var badge = Find("Badge").transform;

        // A 20-pixel drag is expected to leave the swipe index at 0.
        Host.Mouse(new Vector3(500, 300), true);
        Run("wait 0.02");
        Host.Mouse(new Vector3(480, 300), false);
        Run("wait 0.02");
        Assert.Equal(0, SwipeControl.mee.currentValue);

        Run("swipe left", "wait 1.1");
        Assert.Equal(1, SwipeControl.mee.currentValue);
        Assert.Equal("gold", Get<Image>("Badge").sprite.name);
        Assert.Equal(1, badge.localScale.x);

        Run("swipe left", "wait 1.1");
        Assert.Equal(2, SwipeControl.mee.currentValue);
        // Level 3 has no saved stars, so at index 2 the badge shrinks to scale 0.
        Assert.Equal(0, badge.localScale.x);

        // Three right swipes from index 2 stop at 0 and go no lower.
        Run("swipe right", "swipe right", "swipe right");
        Assert.Equal(0, SwipeControl.mee.currentValue);
    }

    [Fact]
    public void TappingAnUnlockedLevelStartsItAndALockedOneDoesNothing()
    {
        PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 3);
        // Level 5 is past the saved count of 3, so tapping it saves no selection and the manager
        // stays.
        Run("load LevelSelection", "send Level_5 OnMouseDown", "wait 0.1");
        Assert.NotNull(LevelSelectionManager.staticscript);
        Assert.False(PlayerPrefs.HasKey("StaticVariables.sv_ilevelSelected"));

        Run("send Level_3 OnMouseDown");
        Assert.Equal(1, StaticVariables.sv_iThemeNumber);
        Assert.Equal(3, PlayerPrefs.GetInt("StaticVariables.sv_ilevelSelected"));
        // The loading manager shows after 0.02 seconds. By 0.06 seconds the game scene is up, with
        // Level_3 active and Level_2 not.
        Run("wait 0.02");
        Assert.NotNull(Find("LoadingManager"));
        Run("wait 0.04");
        Assert.NotNull(Find("Level_3"));
        Assert.Null(Find("Level_2"));
    }

    [Fact]
    public void StoreSlidesInAndOutWithItsBackgroundFade()
    {
        Run("load LevelSelection", "wait 3", "send LevelSelectionManager StoreIn", "wait 2");
        Assert.Equal(0, Find("Levels").transform.localScale.x);
        Assert.Equal(new Vector2(0, 0), Anchored("Store"));
        Assert.Equal(1, Get<Image>("StoreBackground").color.a);
        Assert.Equal(1, Find("CloseStore").transform.localScale.x);

        Run("send LevelSelectionManager StoreOut", "wait 3");
        Assert.Equal(1, Find("Levels").transform.localScale.x);
        Assert.Equal(new Vector2(0, 1000), Anchored("Store"));
        Assert.Equal(0, Get<Image>("StoreBackground").color.a);
        Assert.Equal(0, Find("CloseStore").transform.localScale.x);

        // Buying the levels hides only the levels offer; DisableCarsAndLevelsBtn then removes both
        // AllCarsAndLevelsOffer and CarsAllCarsAndLevelsOffer.
        Run("send LevelSelectionManager PurchaseSuccess_Levels");
        Assert.Null(Find("AllLevelsOffer"));
        Assert.NotNull(Find("AllCarsAndLevelsOffer"));
        Run("send LevelSelectionManager DisableCarsAndLevelsBtn");
        Assert.Null(Find("AllCarsAndLevelsOffer"));
        Assert.Null(Find("CarsAllCarsAndLevelsOffer"));
    }
}
