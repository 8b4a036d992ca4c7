/*
 * Checks the scan scene: each test builds ScanScene anew and drives the animals, the cat and the
 * Back button by taps and by calling behaviour methods. Animation progress is read as the
 * Animator's normalizedTime, which the engine raises by frame time over clip length while the
 * clip's object is active, so 1 means one play of a 1-second clip.
 */
using UnityEngine;
using Vuforia;
using Xunit;

public class ScanTests : GameTest
{
    public ScanTests() => Program.Open("ScanScene");

    /// <summary>
    /// normalizedTime keeps growing past 1, so 2.5 means two and a half plays of a 1-second clip.
    /// </summary>
    static float Played(GameObject animation) => animation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;

    [Fact]
    public void AFoundCardShowsTheIdleAnimalAndReplaysItTwoSecondsAfterEachLoop()
    {
        AnimalControl lion = Get<AnimalControl>("Lion");
        // (828, 1248) is world (1.5, 1.5), the lion's centre, and its 2-unit box spans pixels 732
        // to 924 across.
        Do("wait 0.5", "tap 828 1248", "call Lion initAnimal");
        Assert.True(lion.idleAnimal.activeSelf);
        Assert.False(lion.postAnimal.activeSelf);
        Assert.Equal(2, Said("sound played: Lion/aniSound"));
        Assert.True(Played(lion.idleAnimal) < 0.05f);

        Do("wait 2.8");
        // A value past 2.5 after 2.8 s means the idle clip has not been restarted yet.
        Assert.True(Played(lion.idleAnimal) > 2.5f);
        Do("wait 0.3");
        // Within the next 0.3 s the clip starts over, so its time falls back below 0.3.
        Assert.True(Played(lion.idleAnimal) < 0.3f);
    }

    [Fact]
    public void ATappedAnimalPosesThenSaysItsNameThenIdlesAgain()
    {
        AnimalControl lion = Get<AnimalControl>("Lion");
        Do("tap 828 1248");
        Assert.True(lion.postAnimal.activeSelf);
        Assert.False(lion.idleAnimal.activeSelf);
        Assert.Equal(1, Said("sound played: Lion/aniSound"));
        Assert.False(lion.nameText.activeSelf);

        Do("wait 1.6");
        Assert.Equal(1, Said("sound played: Lion/nameSound"));
        Assert.True(lion.nameText.activeSelf);
        Assert.True(lion.postAnimal.activeSelf);

        Do("wait 1.5");
        Assert.True(lion.idleAnimal.activeSelf);
        Assert.False(lion.postAnimal.activeSelf);
        Assert.True(lion.nameText.activeSelf);
        Do("wait 2.6");
        Assert.False(lion.nameText.activeSelf);

        // A tap soon after the last pose is not cut short by what that pose left queued.
        Do("tap 828 1248", "wait 1.6", "tap 828 1248", "wait 1.5");
        Assert.True(lion.postAnimal.activeSelf);
        Do("wait 2.7");
        Assert.True(lion.nameText.activeSelf);
    }

    [Fact]
    public void TheGiraffesPoseStopsAtFortyEightPercentThenIdles()
    {
        AnimalControl giraffe = Get<AnimalControl>("Giraffe");
        Animator pose = giraffe.postAnimal.GetComponent<Animator>();
        // (252, 1248) is world (-1.5, 1.5), the giraffe's centre.
        Do("tap 252 1248", "wait 1");
        Assert.Equal(0f, pose.speed);
        // From 0.48 the pose's speed is 0, so its time stays near there.
        Assert.InRange(Played(giraffe.postAnimal), 0.48f, 0.52f);
        Assert.True(giraffe.postAnimal.activeSelf);

        Do("wait 1.6");
        Assert.True(giraffe.idleAnimal.activeSelf);
        Do("tap 252 1248");
        Assert.Equal(1f, pose.speed);
        Assert.True(Played(giraffe.postAnimal) < 0.1f);
    }

    [Fact]
    public void TheCatSoundPlaysOnATapOnTheCatAndIsNotRestarted()
    {
        // (540, 1344) is world (0, 2), outside every animal's box and the cat's, so no sound
        // plays.
        Do("tap 540 1344");
        Assert.Equal(0, Said("sound played: Cat"));
        // (540, 576) is world (0, -2), the cat; the second tap finds its sound still playing and
        // must not start it again.
        Do("tap 540 576", "tap 540 576");
        Assert.Equal(1, Said("sound played: Cat"));
    }

    [Fact]
    public void TheCaptureCameraTakesItsParentsFieldOfView() =>
        Assert.Equal(60f, Get<Camera>("CaptureCamera").fieldOfView);

    [Fact]
    public void BackOrEscapeStopsTheTrackerAndLoadsTheMainScene()
    {
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        // (156, 192) is world (-2, -4), the Back button.
        Do("tap 156 192");
        Assert.False(tracker.IsActive);
        Assert.Equal("MainScene", Engine.scene);

        Program.Open("ScanScene");
        Do("key Escape");
        Assert.False(tracker.IsActive);
        Assert.Equal("MainScene", Engine.scene);
    }
}
