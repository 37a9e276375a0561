/*
 * Plays the game's scripts through the same command lines the console takes and checks the objects
 * and PlayerPrefs they leave. xUnit makes a new JobTests for each test, so the constructor
 * rebuilds the scene and runs one frame, which calls Start on every active script before the
 * test's own commands. The scene and prefs are static, so each test sees only what the constructor
 * and its own commands produced.
 */
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scene and PlayerPrefs are shared.
public class JobTests
{
    public JobTests()
    {
        Program.BuildScene();
        Run("frames 1");
    }

    private static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line);
        }
    }

    private static GameObject Get(string name) => Program.Get(name);

    private static DriveScript Drive(string name) => Get(name).GetComponent<DriveScript>();

    [Theory]
    [InlineData("y", 1, "Dipper", 291)]
    [InlineData("y", -1, "Dipper", 29)]
    [InlineData("x1", 1, "Bucket", 69)]
    [InlineData("x1", -1, "Bucket", 301)]
    public void DipperAndBucketTurnToTheirSnapAnglesWithTheSoundOn(string axis, int value, string part, float snap)
    {
        // 600 frames of 1/60 s hold the input for 10 seconds; the part must then rest within one
        // degree above its snap angle.
        Run($"pref {axis} {value}", "frames 600");
        Assert.InRange(Get(part).transform.localEulerAngles.x, snap, snap + 1);
        Assert.True(Get("ExcavatorSound").activeSelf);
    }

    [Fact]
    public void SoundGoesOffOnlyWhenAllFourAxesAreZero()
    {
        Run("pref y 1", "frames 10", "pref y 0", "pref x 0.7", "frames 1");
        Assert.True(Get("ExcavatorSound").activeSelf);
        Run("pref x 0", "frames 1");
        Assert.False(Get("ExcavatorSound").activeSelf);
    }

    [Fact]
    public void ScoopShowsMudAndDustForFourSeconds()
    {
        // 230 frames are about 3.83 s, still inside the four seconds; 10 more make 4 s, by which
        // the dust must be off and the mud image still on.
        Run("enter Bucket MudLarge", "frames 230");
        Assert.True(Get("Dust").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MudActive"));
        Run("frames 10");
        Assert.False(Get("Dust").activeSelf);
        Assert.True(Get("MudImage").activeSelf);
    }

    [Fact]
    public void DigCountsOnceUntilTriggerExit()
    {
        Run("enter Bucket MudDetection", "enter Bucket MudDetection", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("Triggered"));
        Run("exit Bucket MudDetection", "enter Bucket MudDetection", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Triggered"));
    }

    [Fact]
    public void DumpAfterTwoDigsPointsTheWayAndSwitchesToTheTruck()
    {
        Run("enter Bucket MudLarge", "enter Bucket MudDetection", "exit Bucket MudDetection", "enter Bucket MudDetection");
        Run("pref x1 -1", "frames 150");
        Assert.False(Get("MudImage").activeSelf);
        Assert.True(Get("Dust").activeSelf);
        foreach (string shown in new[] { "MudOnTruck", "Arrow", "ObjectiveBar", "EndPoint" })
        {
            Assert.True(Get(shown).activeSelf, shown);
        }
        // atan2(100, 0) from Arrow at x 150 to EndPoint at x 250 is 90 degrees, checked to three
        // decimals.
        Assert.Equal(90, Get("Arrow").transform.localEulerAngles.y, 3);
        Assert.Equal(2, PlayerPrefs.GetInt("Vehicle"));
        Run("frames 120");
        Assert.Equal(2, PlayerPrefs.GetInt("MudActive"));
        Assert.False(Get("Dust").activeSelf);
    }

    [Fact]
    public void DumpWithOneDigEmptiesTheBucketOnly()
    {
        Run("enter Bucket MudLarge", "enter Bucket MudDetection", "pref x1 -1", "frames 150");
        Assert.False(Get("MudImage").activeSelf);
        Assert.False(Get("MudOnTruck").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
    }

    [Fact]
    public void DumpWithoutMudChangesNothing()
    {
        Run("enter Bucket MudDetection", "exit Bucket MudDetection", "enter Bucket MudDetection", "pref x1 -1", "frames 150");
        Assert.False(Get("Dust").activeSelf);
        Assert.False(Get("MudOnTruck").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("MudActive"));
    }

    [Fact]
    public void ThrottleSliderHornsAndDrags()
    {
        // The ray starts at (20, 30.7, -10), within half a unit of the Throttle's collider at (20,
        // 30.7061), so the touch hits it.
        Run("touch Began 20 30.7");
        Assert.Equal(1, PlayerPrefs.GetInt("horn"));
        Run("touch Moved 20 30.7 0 20", "frames 1");
        // A drag of 20 in y must raise the slider by 2, from 30.7061 to 32.7061.
        Assert.Equal(32.7061f, Get("Throttle").transform.position.y, 3);
        Assert.Equal(45, PlayerPrefs.GetFloat("throttle"));
    }

    [Theory]
    [InlineData(20, 0, 30.7061f, 15)]
    [InlineData(20, 1, 30.7061f, 0)]
    [InlineData(32, 0, 32, 30)]
    [InlineData(40, 0, 34.7061f, 60)]
    public void ThrottleBandsAndClamp(float height, int onRunway, float clamped, float throttle)
    {
        // The slider is placed directly before one frame, so each row checks where that frame
        // clamps it and what throttle it writes.
        Get("Throttle").transform.position = new Vector3(20, height, 0);
        Run($"pref onrunway {onRunway}", "frames 1");
        Assert.Equal(clamped, Get("Throttle").transform.position.y, 4);
        Assert.Equal(throttle, PlayerPrefs.GetFloat("throttle"));
    }

    [Fact]
    public void DriveButtonsMoveTheChosenVehicleAndAnEndedTouchReleasesAll()
    {
        // Buttons sit at x 0, 2, 4 and on, so x 4 is Race, 2 RaceButtonRight and 8 RaceTruck; each
        // touch is its own frame, and 60 more give one second of driving from z 50.
        Run("pref Vehicle 2", "touch Began 4 0", "touch Began 2 0", "touch Began 8 0", "frames 60");
        var truck = Drive("Truck");
        Assert.Equal(25, truck.steer);
        Assert.Equal("Race Right1", Get("RaceTruck").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0.5f, Get("Race").GetComponent<SpriteRenderer>().color.a);
        Assert.True(Get("Truck").transform.position.z > 55);
        Assert.True(Get("Truck").transform.localEulerAngles.y > 20);
        truck.brake = 1;
        // The touch at (50, 50) hits no collider, so its Ended phase alone must release
        // everything, brake included.
        Run("touch Ended 50 50");
        Assert.Equal((0f, 0f, false, 0f), (truck.steer, truck.accelerator, truck.raceOn, truck.brake));
        Assert.Equal("Race Right", Get("RaceTruck").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, Get("Race").GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void RaceAndBrakeWriteVehicle2WhileEngineStartGoesToTheChosenVehicle()
    {
        // A touch at x 6, y 0 hits only BreakButton.
        Run("touch Began 6 0");
        Assert.Equal((-1f, true, 0f), (Drive("Truck").accelerator, Drive("Truck").raceOn, Drive("Truck").engineStart));
        Assert.Equal(1, Drive("Excavator").engineStart);
    }

    [Fact]
    public void CubePingPongsToThreeTimesItsScaleAndBack()
    {
        // These 30 frames give the tween 0.5 s of updates, by which one leg must reach x and z 3;
        // 30 more bring x back to 0.
        Run("frames 30");
        Assert.Equal(3, Get("Cube").transform.position.x, 3);
        Assert.Equal(3, Get("Cube").transform.position.z, 3);
        Run("frames 30");
        Assert.Equal(0, Get("Cube").transform.position.x, 3);
    }
}
