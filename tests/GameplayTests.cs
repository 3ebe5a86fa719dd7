/*
 * Plays levels of Game_Theme_1 by saving the chosen level under the selection key and loading the
 * scene, then fires triggers and sends messages through the scene commands. The checks cover saved
 * progress, the plane's flight, the pause panel and the chase camera. The base class has already
 * reset the save and loaded Menu, so progress is only what each test saves itself. Triggers are
 * fired in two ways: sending OnTriggerEnter with a bare Cone collider, which is expected to change
 * nothing, and the enter command, which is expected to count.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Scenes
{
    static void Play(int level)
    {
        // The selection key is this literal text, the same string the level selection tests read
        // back, and the loaded scene picks its level from it.
        PlayerPrefs.SetInt("StaticVariables.sv_ilevelSelected", level);
        Run("load Game_Theme_1", "wait 0.1");
    }

    static Collider Cone() => new GameObject("Cone").AddComponent<BoxCollider>();

    [Fact]
    public void OnlyTheSelectedLevelIsActiveAndGameManagerGetsIt()
    {
        Play(7);
        var levels = LevelManager.staticscript.mg_levelDataArray;
        // Level data objects are indexed from zero, so level 7 is element 6, and every other
        // element must be inactive.
        for (int i = 0; i < levels.Length; i++) Assert.Equal(i == 6, levels[i].activeSelf);
        Assert.Same(levels[6], GameManager.staticscript.mg_levelData);
    }

    [Fact]
    public void DrivingIntoTheFinishUnlocksTheNextLevelTwoSecondsLater()
    {
        PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 3);
        Play(3);
        // A bare Cone collider entering the finish must unlock nothing, even after 2.1 seconds.
        Find("Finish").SendMessage("OnTriggerEnter", Cone());
        Run("wait 2.1");
        Assert.Equal(3, Levels);

        // Unlocking waits two seconds: at 1.9 seconds the saved count is still 3, and by 2.1
        // seconds it is 4.
        Run("enter Finish", "wait 1.9");
        Assert.Equal(3, Levels);
        Run("wait 0.2");
        Assert.Equal(4, Levels);

        // Finishing level 1 again must leave the saved count at 4.
        Play(1);
        Run("enter Finish", "wait 2.1");
        Assert.Equal(4, Levels);

        Run("load LevelSelection");
        Assert.True(Get<BoxCollider>("Level_4").enabled);
        Assert.False(Get<BoxCollider>("Level_5").enabled);
    }

    [Fact]
    public void ThePlaneTriggerStartsThePlaneAlongItsCurveWithItsSound()
    {
        Play(1);
        var plane = Find("AiCar");
        Find("PlaneTrigger").SendMessage("OnTriggerEnter", Cone());
        Run("wait 1");
        Assert.False(plane.GetComponent<BezierController>().started);
        Assert.False(plane.GetComponent<AudioSource>().enabled);

        // Two seconds after a counted entry, the plane's sound is on and it is at x 0 and y near
        // 72.5; by 4.1 seconds it rests at (200, 50, 0) with started false again.
        Run("enter PlaneTrigger", "wait 2");
        Assert.True(plane.GetComponent<AudioSource>().enabled);
        Assert.Equal(0, plane.transform.position.x, 0);
        Assert.Equal(72.5f, plane.transform.position.y, 1);

        Run("wait 2.1");
        Assert.Equal(new Vector3(200, 50, 0), plane.transform.position);
        Assert.False(plane.GetComponent<BezierController>().started);
    }

    [Fact]
    public void PauseMenuSlidesInAndOut()
    {
        Play(1);
        // PausePanel slides in with 0.2 as its argument and fades its alpha from 0 to 1; the pause
        // state arrives between 1.7 and 1.9 seconds.
        Run("send PausePanel SlideInPanelIn 0.2", "send PausePanel Fade 0 1", "wait 1.7");
        Assert.NotEqual(e_MenuState.Pause, StaticVariables.enum_MenuState);
        Run("wait 0.2");
        Assert.Equal(e_MenuState.Pause, StaticVariables.enum_MenuState);
        Assert.Equal(new Vector2(0, 0), Anchored("PauseBoard"));
        Assert.Equal(new Vector2(-300, -300), Anchored("Home"));
        Assert.Equal(new Vector2(300, -300), Anchored("PauseMore"));
        foreach (string button in new[] { "Resume", "Retry", "Sound" })
            Assert.Equal(Vector3.one, Find(button).transform.localScale);
        Assert.Equal(1, Get<Image>("PausePanel").color.a);

        Run("send PausePanel SlideInPanelOut 0.2", "wait 1.9");
        Assert.Equal(e_MenuState.Gameplay, StaticVariables.enum_MenuState);
        Assert.Equal(new Vector2(0, 1000), Anchored("PauseBoard"));
        Assert.Equal(new Vector2(-1000, -300), Anchored("Home"));
        Assert.Equal(Vector3.zero, Find("Sound").transform.localScale);
    }

    [Fact]
    public void ChaseCameraTakesItsDistanceAndHeightFromTheCarsSize()
    {
        Play(1);
        var camera = Get<RCC_Camera>("Camera");
        Run("send Car SetCameraSettings");
        Assert.Equal(2.525f * 1.2f, camera.TPSDistance, 4);
        Assert.Equal(2.525f * 0.5f, camera.TPSHeight, 4);

        var small = new GameObject("Small");
        var body = new GameObject("SmallBody").AddComponent<Renderer>();
        body.transform.parent = small.transform;
        body.bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 1));
        var config = small.AddComponent<RCC_CameraConfig>();
        // Adding the config reads the new body's 1×1×1 bounds at once, giving distance 0.6 and
        // height 1 with no further call.
        Assert.Equal(0.6f, config.distance, 4);
        Assert.Equal(1, config.height);

        // With the camera object inactive, SetCameraSettings leaves the camera at the Car's
        // distance.
        Find("Camera").SetActive(false);
        config.SetCameraSettings();
        Assert.Equal(2.525f * 1.2f, camera.TPSDistance, 4);
    }
}
