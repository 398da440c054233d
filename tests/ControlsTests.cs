/*
 * Tests for input-driven scripts: the keyboard feeding the joystick, a button release loading the
 * start menu, touches that replace a monster, and grid steps of the Yellow and grass pieces. Tap
 * holds a key for one frame, releases it and then runs 0.3 s; Cam adds a camera tagged MainCamera
 * at z = -10 for the touch tests.
 */
using UnityEngine;
using Xunit;

public class ControlsTests
{
    public ControlsTests()
    {
        Host.Reset();
    }

    static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
        // The 0.3 s after release lets the step's move run out before the next Tap presses again.
        Host.Run(0.3f);
    }

    static void Cam()
    {
        GameObject cam = new GameObject("cam");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
    }

    [Fact]
    public void KeyboardFeedsJoystickOnlyOnWindows()
    {
        GameObject pad = new GameObject("pad");
        EasyJoystick stick = pad.AddComponent<EasyJoystick>();
        pad.AddComponent<ManualControl>().Joystick = stick;
        Host.Press(KeyCode.LeftArrow);
        Host.Frame();
        Assert.True(stick.visible);
        Assert.Equal(Vector2.zero, stick.axis);
        // Before this line the platform is not Windows, so the held key leaves the stick visible
        // with a zero axis; once it is WindowsPlayer, the same held key must hide the stick and
        // give an axis of (-1, 0).
        Application.platform = RuntimePlatform.WindowsPlayer;
        Host.Frame();
        Assert.False(stick.visible);
        Assert.Equal(new Vector2(-1, 0), stick.axis);
    }

    [Fact]
    public void ReleasingAnyButtonLoadsStartMenu()
    {
        new GameObject("exit").AddComponent<ExitButton>();
        EasyButton fire = new GameObject("fire").AddComponent<EasyButton>();
        fire.buttonName = "Fire";
        Host.Frame();
        // The released button is the Fire button on its own object, not the exit object, and the
        // level must still change.
        fire.Release();
        Host.Frame();
        Assert.Equal("StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TouchReplacesPickedMonsterAtTop()
    {
        Cam();
        GameObject prefab = Program.Prefab("Monster", "enemy", 1);
        new GameObject("spawner").AddComponent<Monster>().enemy = prefab;
        GameObject picked = (GameObject)Object.Instantiate(prefab);
        Host.Frame();
        // Both touches land before the next frame; afterwards the picked instance must be gone and
        // exactly one enemy must remain, at y = 5 to three decimals.
        EasyTouch.Touch(new Vector2(900, 600));
        EasyTouch.Touch(new Vector2(480, 320));
        Host.Frame();
        GameObject[] now = GameObject.FindGameObjectsWithTag("enemy");
        Assert.False(picked);
        Assert.Single(now);
        Assert.Equal(5f, now[0].transform.position.y, 3);
    }

    // A reloaded scene (or a re-enabled spawner) must still give one monster per touch.
    [Fact]
    public void TouchAfterSceneReloadSpawnsOne()
    {
        GameObject prefab = Program.Prefab("Monster", "enemy", 1);
        Host.RegisterScene("Monsters", delegate
        {
            Cam();
            new GameObject("spawner").AddComponent<Monster>().enemy = prefab;
            Object.Instantiate(prefab);
        });
        Application.LoadLevel("Monsters");
        Host.Frame();
        // The second load runs the scene delegate again, so a fresh spawner and monster replace
        // the first ones before the touch.
        Application.LoadLevel("Monsters");
        Host.Frame();
        EasyTouch.Touch(new Vector2(480, 320));
        Host.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy"));
    }

    [Fact]
    public void YellowStepsOneCellPerPressBlockedByBlue()
    {
        GameObject yellow = new GameObject("yellow");
        yellow.transform.position = new Vector3(1.68f, -1.68f, 0);
        yellow.AddComponent<Yellow>();
        GameObject blue = new GameObject("blue");
        blue.tag = "blue";
        blue.transform.position = new Vector3(1.68f, -2.24f, 0);
        // Cells are 0.56 apart; blue sits one cell below yellow and has only its tag and position,
        // so DownArrow must leave yellow in place and the following LeftArrow must take x from
        // 1.68 to 1.12.
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.LeftArrow);
        Assert.Equal(1.12f, yellow.transform.position.x, 3);
        Tap(KeyCode.LeftArrow);
        Tap(KeyCode.LeftArrow);
        Assert.Equal(new Vector3(0.56f, -1.68f, 0), yellow.transform.position);
        // Blue now sits at x 1.68, two cells right of yellow: the first RightArrow reaches 1.12
        // and the second is blocked.
        blue.transform.position = new Vector3(1.68f, -1.68f, 0);
        Tap(KeyCode.RightArrow);
        Tap(KeyCode.RightArrow);
        Assert.Equal(new Vector3(1.12f, -1.68f, 0), yellow.transform.position);
    }

    static Transform Grass()
    {
        GameObject map = new GameObject("Map");
        // Children a and b mark the corners (0, 0) and (0.56, 0.28) of the area the grass tests
        // keep the tank within.
        Program.Child(map, "a", Vector3.zero);
        Program.Child(map, "b", new Vector3(0.56f, 0.28f, 0));
        map.AddComponent<TestMoveInMatrix>();
        return new GameObject("grass").AddComponent<grass>().transform;
    }

    [Fact]
    public void GrassStepsInsideMapBounds()
    {
        Transform tank = Grass();
        Tap(KeyCode.RightArrow);
        Assert.Equal(0.28f, tank.position.x, 3);
        // From x 0.28 one Right reaches 0.56 and the next is blocked; Down at y 0 is blocked, the
        // first Up reaches 0.28 and the second is blocked, so the tank ends at b.
        foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.UpArrow, KeyCode.UpArrow })
        {
            Tap(key);
        }
        Assert.Equal(new Vector3(0.56f, 0.28f, 0), tank.position);
    }

    // Holding a key (GetKey) retargets the move every frame; the tank must still stay on the Map.
    [Fact]
    public void GrassHeldKeysStayInsideMap()
    {
        Transform tank = Grass();
        foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.DownArrow })
        {
            Host.Press(key);
            Host.Run(1f);
            Host.Release(key);
            Host.Run(0.5f);
            // The 0.001 margins allow for float error at the edges 0 and 0.56 in x and 0 and 0.28
            // in y.
            Assert.InRange(tank.position.x, -0.001f, 0.561f);
            Assert.InRange(tank.position.y, -0.001f, 0.281f);
        }
    }
}
