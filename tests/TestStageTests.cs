using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

// The test stage (scene 15), and Stage_Controller.RestartLevel.
public class TestStageTests : Play
{
    private static int Lawn(Tilemap tiles, int x, int y)
    {
        return tiles.GetTile(new Vector3Int(x, y, 0)) == null ? 0 : 1;
    }

    // "SgggR" with a juice on cell 2: Q, the rock, three taps, then left wins.
    [Fact]
    public void TestStagePlaysAndRestartsInPlace()
    {
        Open(15);
        MainCharacter_Controller_Test main = Find<MainCharacter_Controller_Test>();
        GameObject juice = main.ItemList[0];
        Do("key Q");
        Assert.Equal(Vector3.right, main.MovingDir);
        Until(() => main.IsDizzy);
        Assert.Equal(new Vector3(3.5f, 0.5f, 0), main.transform.position);
        Assert.Equal(1, main.CurLawn);
        Assert.False(juice.activeSelf);
        Assert.True(main.CurTime > main.MaxTime);
        Do("tap 1 1");
        Assert.False(main.Stars[2].activeSelf);
        Assert.True(main.Stars[1].activeSelf);
        Do("tap 1 1", "tap 1 1");
        Assert.False(main.IsDizzy);
        Do("key LeftArrow", "wait 1");
        Assert.True(main.WinPanel.activeSelf);
        // An ended round starts again only through Restart.
        Vector3 won = main.transform.position;
        Do("key Q", "wait 1");
        Assert.Equal(won, main.transform.position);
        Do("click Restart");
        Assert.False(main.WinPanel.activeSelf);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), main.transform.position);
        Assert.Equal(main.MaxTime, main.CurTime);
        Assert.True(juice.activeSelf);
        Assert.Equal(4, main.StageTile.tileCount);
        Assert.Equal(3, main.CurLawn);
        Do("key Q", "key UpArrow", "wait 61");
        Assert.True(main.LosePanel.activeSelf);
        // Lost while stunned: recovering afterwards leaves her still.
        Vector3 lost = main.transform.position;
        Do("tap 1 1", "tap 1 1", "tap 1 1", "key RightArrow", "wait 1");
        Assert.Equal(lost, main.transform.position);
        Do("click Restart");
        Assert.False(main.LosePanel.activeSelf);
        Assert.Equal(main.MaxTime, main.CurTime);
    }

    // RestartLevel refills lawn on the ground but the obstacle and start cells; its lawns and
    // items work again.
    [Fact]
    public void RestartLevelMakesTheStagePlayableAgain()
    {
        Level(3);
        MainCharacter_Controller main = Find<MainCharacter_Controller>();
        Stage_Controller stage = Find<Stage_Controller>();
        GameObject juice = stage.Items.GetChild(0).gameObject;
        Do("swipe 200 0", "wait 1.9");
        Assert.Equal(0, Lawn(stage.LawnTilemap, 1, 1) + Lawn(stage.LawnTilemap, 2, 1));
        Assert.False(juice.activeSelf);
        stage.RestartLevel();
        Assert.Equal(8, stage.LawnTilemap.tileCount);
        Assert.Equal(0, Lawn(stage.LawnTilemap, 0, 1) + Lawn(stage.LawnTilemap, 4, 1));
        Assert.True(juice.activeSelf);
        int lawnLeft = main.CurLawn;
        float time = main.CurTime;
        Do("swipe -200 0", "wait 1");
        // Cell 3, where she stood, is mowed again too.
        Assert.Equal(0, Lawn(stage.LawnTilemap, 1, 1) + Lawn(stage.LawnTilemap, 2, 1) + Lawn(stage.LawnTilemap, 3, 1));
        Assert.Equal(lawnLeft - 3, main.CurLawn);
        Assert.False(juice.activeSelf);
        Assert.True(main.CurTime > time + 3);
    }
}
