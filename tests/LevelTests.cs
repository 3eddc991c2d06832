using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

// The keys in a level, the stars a win saves, and the levels (3 small, 4 with gnome, branch and switch, 5 wide).
public class LevelTests : Play
{
    private static MainCharacter_Controller Main { get { return Find<MainCharacter_Controller>(); } }

    // R, L and B run time again, even from a paused level.
    [Fact]
    public void KeysLeaveAPausedLevelRunning()
    {
        Level(3);
        Do("click Pause", "key R", "wait 0.1");
        Assert.Equal(3, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Do("click Pause", "key L", "wait 0.1");
        Assert.Equal(4, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Do("click Pause", "key B", "wait 0.1");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SwipeHintLoopsUntilASwipeStarts()
    {
        Level(3);
        UIController_SwipetoStart hint = Find<UIController_SwipetoStart>();
        SpriteRenderer sprite = hint.GetComponent<SpriteRenderer>();
        float x = hint.transform.localPosition.x;
        Do("wait 0.5");
        Assert.True(hint.transform.localPosition.x > x);
        Assert.True(sprite.color.a < 1);
        Until(() => !hint.atStart);
        Until(() => hint.atStart);
        Do("swipe 8 0");
        Assert.False(Main.IsStarted);
        Do("swipe 0 200");
        Assert.True(Main.IsStarted);
        Assert.False(hint.gameObject.activeSelf);
        Do("wait 0.1");
        Assert.True(Named("Mower").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void WideStagePansTheDemoUntilQ()
    {
        Level(5);
        ScrollingCamera scroll = Find<ScrollingCamera>();
        Do("wait 0.1");
        Vector3 start = scroll.transform.position;
        Do("wait 1");
        Assert.True(scroll.isRanging);
        Assert.True(scroll.transform.position.x > start.x);
        Do("key Q");
        Assert.False(scroll.isRanging);
        Assert.Equal(Main.StartPoint.transform.position.x, scroll.transform.position.x);
        Assert.Equal(Main.StartPoint.transform.position.y, scroll.transform.position.y);
    }

    // A swipe turns to its larger component, also when it lies on an axis.
    [Fact]
    public void SwipesAndArrowsSteer()
    {
        Level(3);
        MainCharacter_Controller main = Main;
        Do("swipe 200 0");
        float x = main.transform.position.x;
        Do("wait 1");
        Assert.Equal(1.36f, main.transform.position.x - x, 2);
        Do("swipe 30 -12");
        Assert.Equal(Vector3.right, main.MovingDir);
        Do("swipe 0 -200");
        Assert.Equal(Vector3.down, main.MovingDir);
        Assert.True(main.DownArrow.activeSelf);
        Assert.False(main.RightArrow.activeSelf);
        Assert.True(main.lydiaAnimate.GetBool("Down"));
        Do("swipe -200 0");
        Assert.Equal(Vector3.left, main.MovingDir);
        Do("swipe -20 40");
        Assert.Equal(Vector3.up, main.MovingDir);
        Do("key RightArrow");
        Assert.Equal(Vector3.right, main.MovingDir);
        Assert.True(main.RightArrow.activeSelf);
        Assert.True(main.lydiaAnimate.GetBool("Right"));
        Assert.False(main.lydiaAnimate.GetBool("Up"));
    }

    [Fact]
    public void TrailFollowsTheFingerOnItsAxis()
    {
        Level(3);
        TouchInputManager_Component touch = Find<TouchInputManager_Component>();
        Vector3 view = Camera.main.transform.position;
        Input.FeedTouch(TouchPhase.Began, 800, 500);
        Engine.Frame();
        Input.FeedTouch(TouchPhase.Moved, 900, 530);
        Engine.Frame();
        Assert.True(touch.TrailPoint.activeSelf);
        Assert.Equal(view.x + 1, touch.TrailPoint.transform.position.x, 3);
        Assert.Equal(view.y, touch.TrailPoint.transform.position.y, 3);
        Input.FeedTouch(TouchPhase.Ended, 900, 530);
        Engine.Frame();
        Assert.False(touch.TrailPoint.activeSelf);
        Assert.Equal(Vector3.right, Main.MovingDir);
    }

    [Fact]
    public void SpeedButtonsChangeTheSpeed()
    {
        Level(3);
        Do("click +");
        Assert.Equal(1.86f, Main.MovingSpeed, 3);
        Do("click -", "click -", "click -", "click -");
        Assert.Equal(0f, Main.MovingSpeed);
        Assert.Equal("Speed: 0", Named("Speed Text").GetComponent<Text>().text);
    }

    [Fact]
    public void StageSpawnsLawnsBorderItemsAndObstacles()
    {
        Level(3);
        Stage_Controller stage = Find<Stage_Controller>();
        Assert.Equal(8, stage.StageSize);
        Assert.Equal(8, stage.Lawns.childCount);
        Assert.Equal(8, stage.LawnTilemap.tileCount);
        Assert.Equal(18, stage.Borders.childCount);
        Assert.Equal(new Vector3(4.5f, 1.5f, 0), stage.Obstacles.GetChild(0).position);
        Assert.Equal(new Vector3(2.5f, 1.5f, 0), stage.Items.GetChild(0).position);
        Assert.Equal(0, stage.ItemTilemap.tileCount);
        Assert.Equal(0, stage.ObstacleTilemap.tileCount);
        Assert.Equal("Lawn", stage.Lawns.GetChild(0).gameObject.tag);
        Assert.Equal("Obstacle", stage.Borders.GetChild(0).gameObject.tag);
    }

    // Level 1 mowed whole: win panel, three stars, saved and shown in level selection.
    [Fact]
    public void MowingEveryLawnWins()
    {
        Level(3);
        MainCharacter_Controller main = Main;
        Do("swipe 200 0", "wait 3", "tap 800 500", "tap 800 500", "swipe 0 -200", "wait 2", "tap 800 500", "tap 800 500");
        Do("swipe 200 0", "wait 2", "tap 800 500", "tap 800 500", "swipe -200 0", "wait 5");
        Assert.Equal(0, main.CurLawn);
        Assert.Equal(0, main.StageTile.tileCount);
        Assert.True(main.WinPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.StartsWith("You got 3 Stars!", Find<RewardSystem>().winText.text);
        Assert.Equal("Win", LastSound("Scene SFX"));
        Assert.False(Named("Music").GetComponent<AudioSource>().isPlaying);
        string saved = File.ReadAllText(Application.persistentDataPath + "/starinfo.save");
        Assert.Equal("{\"levelRanking\":[3,0,0,0,0,0,0,0,0,0]}", saved);
        Do("click Level selection", "wait 0.1");
        Assert.Equal(3, Named("Rank 1").GetComponent<starNum>().starNums);
        Assert.Null(Named("Lock 2"));
    }

    // Over HardTime three stars, over half of it two, else one; the last levels have their own texts.
    [Fact]
    public void RankFollowsTheTimeLeft()
    {
        Level(3);
        RewardSystem reward = Find<RewardSystem>();
        float[] times = { 30.5f, 30f, 15f };
        int[] ranks = { 3, 2, 1 };
        for (int i = 0; i < times.Length; i++)
        {
            Main.CurTime = times[i];
            reward.LevelFinish();
            Assert.Equal(ranks[i], reward.Rank);
        }
        Find<LevelManager>().LoadLevelbyIndex(11);
        Do("wait 0.1");
        Main.CurTime = 31;
        Find<RewardSystem>().LevelFinish();
        Assert.EndsWith("Great job finishing your route!", Find<RewardSystem>().winText.text);
        Find<LevelManager>().LoadLevelbyIndex(12);
        Do("wait 0.1");
        Find<RewardSystem>().LevelFinish();
        Assert.Equal(0, Find<RewardSystem>().Rank);
        Assert.StartsWith("Thanks for playing!", Find<RewardSystem>().winText.text);
    }

    // Standing still (speed 0) until the clock runs out.
    [Fact]
    public void TimeOutLoses()
    {
        Level(3);
        MainCharacter_Controller main = Main;
        RewardTierManager meter = Find<RewardTierManager>();
        Assert.Equal(0f, meter.HardSymbol.transform.position.y);
        Assert.Equal(-1.5f, meter.MediumSymbol.transform.position.y);
        Do("click -", "click -", "click -", "key Q", "wait 29");
        Assert.True(meter.HardStar.activeSelf);
        Assert.False(main.sweat.Sweating);
        Do("wait 2");
        Assert.Equal(main.CurTime / main.MaxTime, main.TimeSlider.value);
        Assert.False(meter.HardStar.activeSelf);
        Assert.True(meter.MediumStar.activeSelf);
        Assert.True(main.sweat.GetComponent<Animator>().GetBool("Sweating"));
        Assert.True(main.sweat.GetComponent<Animator>().GetBool("Right"));
        Do("wait 30");
        Assert.True(main.LosePanel.activeSelf);
        Assert.False(main.PauseButton.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Lose", LastSound("Scene SFX"));
        Assert.False(Named("Music").GetComponent<AudioSource>().isPlaying);
    }

    // A rock pushes back and stuns; two taps recover.
    [Fact]
    public void RockStunsUntilTwoTaps()
    {
        Level(3);
        MainCharacter_Controller main = Main;
        ScrollingCamera scroll = Find<ScrollingCamera>();
        SpriteRenderer tapHint = main.UITap.GetComponent<SpriteRenderer>();
        Do("swipe 200 0");
        Until(() => main.IsDizzy);
        Assert.Equal(3.75f - 0.3f, main.transform.position.x, 1);
        Assert.Equal("Crash", LastSound("Lydia"));
        Assert.True(main.StarPanel.activeSelf);
        Assert.True(scroll.Shaking);
        Assert.Equal(-1.93f, main.UITap.transform.localPosition.x);
        Until(() => tapHint.enabled, 1);
        Until(() => !tapHint.enabled, 1);
        Do("wait 0.1");
        Assert.False(Named("Mower").GetComponent<AudioSource>().isPlaying);
        Do("tap 800 500");
        Assert.Equal("Dizzy", LastSound("Lydia"));
        Assert.NotNull(Named("Particle"));
        Do("wait 0.6");
        Assert.Null(Named("Particle"));
        Do("tap 800 500");
        Assert.False(main.IsDizzy);
        Assert.Equal("Restart Tone", LastSound("Lydia"));
        Assert.False(main.StarPanel.activeSelf);
        float y = main.transform.position.y;
        Do("swipe 0 -200", "wait 0.2");
        Assert.True(main.transform.position.y < y);
        Assert.True(Named("Mower").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void JuiceAddsTime()
    {
        Level(3);
        MainCharacter_Controller main = Main;
        GameObject juice = Find<Stage_Controller>().Items.GetChild(0).gameObject;
        Do("swipe 200 0");
        Until(() => !juice.activeSelf);
        Assert.True(main.CurTime > main.MaxTime + 3);
        Assert.Equal("Juice", LastSound("Lydia"));
        Assert.NotNull(Named("Particle"));
    }

    // The gnome walks between its points; touching it stuns, again after recovery while touching.
    [Fact]
    public void GnomeWalksAndStuns()
    {
        Level(4);
        MainCharacter_Controller main = Main;
        Gnome_Controller gnome = Find<Gnome_Controller>();
        Do("swipe 0 -200");
        Until(() => main.IsDizzy);
        Do("tap 800 500", "tap 800 500");
        Assert.False(main.IsDizzy);
        Assert.True(gnome.GetComponent<SpriteRenderer>().flipX);
        Assert.True(gnome.GetComponent<Animator>().GetBool("Right"));
        Until(() => gnome.GetComponent<Animator>().GetBool("Left"));
        Assert.False(gnome.GetComponent<SpriteRenderer>().flipX);
        Until(() => main.IsDizzy);
        Assert.True(Mathf.Abs(gnome.transform.position.x - main.transform.position.x) < 0.5f);
        Do("tap 800 500", "tap 800 500");
        Assert.True(main.IsDizzy);
    }

    [Fact]
    public void BranchSlowsForAWhile()
    {
        Level(4);
        MainCharacter_Controller main = Main;
        Branch_Object branch = Find<Branch_Object>();
        Do("swipe 200 0");
        Until(() => main.MovingSpeed < 1);
        Assert.Equal(0.68f, main.MovingSpeed);
        Assert.Equal("Branch Crash", LastSound("Lydia"));
        Assert.False(branch.GetComponent<SpriteRenderer>().enabled);
        Assert.False(branch.GetComponent<BoxCollider2D>().enabled);
        Assert.NotNull(Named("Particle"));
        Do("wait 1.4");
        Assert.Equal(0.68f, main.MovingSpeed);
        Do("wait 0.2");
        Assert.Equal(1.36f, main.MovingSpeed);
    }

    [Fact]
    public void SwitchTurnsTheSprinklersOff()
    {
        Level(4);
        Animator valve = Find<Switch_Controller>().GetComponent<Animator>();
        Sprinklers sprinkler = Find<Sprinklers>();
        Do("key Q");
        Until(() => valve.GetBool("Triggered"));
        Assert.Equal("Valve", LastSound("Lydia"));
        Assert.True(sprinkler.anim.GetBool("Off"));
        Do("wait 0.4");
        Assert.True(sprinkler.gameObject.activeSelf);
        Do("wait 0.2");
        Assert.Null(Find<Sprinklers>());
        Until(() => Main.IsDizzy);
        Assert.Single(Named("Lydia").GetComponent<AudioSource>().oneShots.FindAll(clip => clip.name == "Valve"));
    }

    [Fact]
    public void PauseMenuStopsAndSetsOptions()
    {
        Level(3);
        LevelManager level = Find<LevelManager>();
        Do("key Q", "click Pause");
        Assert.Equal(0f, Time.timeScale);
        Do("click Options");
        Assert.Equal("can't click Resume\n", Do("click Resume"));
        Do("slide Music 0.3");
        Assert.Equal(0.3f, Named("Music").GetComponent<AudioSource>().volume);
        Do("slide Music 0.9", "slide SFX 0.4", "toggle Colour Blind");
        Assert.Equal(0.5f, Named("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0.9f, level.musicVolume);
        Assert.Equal(0.4f, level.SFXVolume);
        foreach (string source in new[] { "Lydia", "Mower", "Scene SFX" })
        {
            Assert.Equal(0.4f, Named(source).GetComponent<AudioSource>().volume);
        }
        Assert.True(level.isColorBlindModeOn);
        Do("click Close", "click Resume");
        Assert.Equal(1f, Time.timeScale);
        Do("click Pause", "click Restart", "wait 0.1");
        Assert.False(Main.IsStarted);
        Assert.Equal(0.4f, Named("Lydia").GetComponent<AudioSource>().volume);
        Do("click Pause", "click Level selection", "wait 0.1");
        Assert.Equal(2, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        level.LoadLevelbyIndex(3);
        Do("wait 0.1", "click Pause", "click Exit", "wait 0.1");
        Assert.Equal(1, Engine.ActiveScene);
    }

    // With the mode on, unmowed lawn shows On and mowed lawn Off; with it off, neither.
    [Fact]
    public void ColourBlindSymbolsFollowTheMowing()
    {
        Level(3);
        Transform lawns = Find<Stage_Controller>().Lawns;
        Do("click Pause", "click Options", "toggle Colour Blind", "click Close", "click Resume", "swipe 200 0", "wait 0.5");
        Lawn_Controller mowed = null;
        Lawn_Controller standing = null;
        for (int i = 0; i < lawns.childCount; i++)
        {
            Vector3 p = lawns.GetChild(i).position;
            if (p == new Vector3(1.5f, 1.5f, 0)) mowed = lawns.GetChild(i).GetComponent<Lawn_Controller>();
            if (p == new Vector3(1.5f, 0.5f, 0)) standing = lawns.GetChild(i).GetComponent<Lawn_Controller>();
        }
        Assert.True(mowed.OffSymbol.activeSelf);
        Assert.False(mowed.OnSymbol.activeSelf);
        Assert.True(standing.OnSymbol.activeSelf);
        Assert.False(standing.OffSymbol.activeSelf);
        Do("click Pause", "click Options", "toggle Colour Blind", "click Close", "click Resume");
        Assert.False(mowed.OffSymbol.activeSelf);
        Assert.False(standing.OnSymbol.activeSelf);
    }

    [Fact]
    public void CameraFollowsAndShakes()
    {
        Level(5);
        Transform view = Camera.main.transform;
        Do("key Q");
        float x = view.position.x;
        Do("wait 3");
        Assert.True(view.position.x > x + 1);
        Do("click -", "click -", "click -", "wait 3");
        Vector3 still = view.position;
        Do("key T");
        Assert.NotEqual(still, view.position);
        Do("wait 1");
        Assert.Equal(still, view.position);
    }
}
