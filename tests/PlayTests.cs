/*
 * Drives a freshly built Scene through the game's flow with the host's commands and the engine
 * clock. The tests check screen switches, the stored choice, tool progress, cutting timings and
 * printed lines. Touch goes through Act without passing any time, while Play adds a second after
 * each command, so the timing checks use Act and Time.Pass directly.
 */
using UnityEngine;
using Xunit;

public class PlayTests : Captured
{
    readonly Scene scene;

    /// <summary>
    /// Each test builds its own Scene, so GameManager.Instance and the other static instances point
    /// at this scene's managers, whose Awake ran last.
    /// </summary>
    public PlayTests()
    {
        scene = Scene.Build();
    }

    /// <summary>
    /// Deactivating the root stops this scene's behaviours and drops their coroutines. Otherwise
    /// later frames in other tests would keep updating this scene.
    /// </summary>
    public override void Dispose()
    {
        scene.root.SetActive(false);
        base.Dispose();
    }

    void Play(params string[] lines)
    {
        foreach (var line in lines)
            scene.Play(line);
    }

    void Touch(string tool, int piece, int times)
    {
        for (int i = 0; i < times; i++)
            scene.Act(tool + " " + piece);
    }

    void WashAndIron()
    {
        foreach (var tool in new[] { "shower", "iron" })
            for (int piece = 1; piece <= 3; piece++)
                Touch(tool, piece, 10);
    }

    float[] ClothHeights() => new[] { scene.cutting.cloth1.localPosition.y, scene.cutting.cloth2.localPosition.y, scene.cutting.cloth3.localPosition.y };

    [Fact]
    public void ChoosingADressStoresItAndOpensTheClothScreenAfterTheTap()
    {
        var scroll = scene.dress.dressScroll;
        // Before any frame, the scroll sits at 0.9; after the single second that Play adds, it has
        // reached 0.
        Assert.Equal(0.9f, scroll.horizontalNormalizedPosition, 4);
        Play("wait 0");
        Assert.Equal(0f, scroll.horizontalNormalizedPosition);
        Play("forward");
        Assert.Equal(1f, scroll.horizontalNormalizedPosition);
        Play("backward");
        Assert.Equal(0f, scroll.horizontalNormalizedPosition);
        Assert.False(scene.dress.nextBtn.activeSelf);

        scene.Act("dress 3");
        Assert.True(scene.dress.nextBtn.activeSelf);
        Assert.Equal(3, GameManager.Instance.SelectedDress);
        Assert.Equal(1, Count("[animation] Dress3: generic_btn_tap"));

        scene.Act("next");
        // 0.35 s is 21 frames and 0.40 s is 24, so the switch to the cloth screen lands on frame
        // 22, 23 or 24 after the tap.
        Time.Pass(0.35f);
        Assert.True(scene.dressUI.activeSelf);
        Time.Pass(0.05f);
        Assert.False(scene.dressUI.activeSelf);
        Assert.False(scene.dress.DressSelectionScene.activeSelf);
        Assert.True(scene.clothUI.activeInHierarchy);
        Assert.True(scene.cloth.ClothSelectionScene.activeInHierarchy);
        Assert.Equal(1, Count("[analytics] Cloth Selection: value=1"));
    }

    [Fact]
    public void OnlyTheMatchingClothShowsNextWhichOpensTheCuttingScreen()
    {
        // On the second "next" no Next button is visible, so Act falls back to the dress screen's
        // button, which is off screen, and nothing changes.
        Play("dress 3", "next", "cloth 5", "next");
        Assert.False(scene.cloth.nextBtn.activeSelf);
        Assert.True(scene.clothUI.activeSelf);
        Play("cloth 3");
        Assert.True(scene.cloth.nextBtn.activeSelf);
        Play("cloth 4");
        Assert.False(scene.cloth.nextBtn.activeSelf);

        Play("cloth 3", "next");
        Assert.False(scene.clothUI.activeSelf);
        Assert.True(scene.cuttingUI.activeInHierarchy);
        // Here a sprite's name is its Resources path, so these checks show which files were loaded
        // for dress 3.
        Assert.Equal("Screen4/3/cut1", scene.cutting.clothpart1.sprite.name);
        Assert.Equal("Screen4/3/cut4", scene.cutting.clothpart4.sprite.name);
        Assert.True(scene.shower.activeSelf);
        Assert.False(scene.iron.activeSelf);
        Assert.False(scene.scissor.activeSelf);
        Assert.False(scene.cutting.nextBtn.activeSelf);
    }

    [Fact]
    public void EachPieceReportsOnceAndAllThreeSwitchTheTool()
    {
        Play("dress 2", "next", "cloth 2", "next");
        var steps = new[] { ("shower", scene.shower, scene.iron), ("iron", scene.iron, scene.scissor) };
        for (int step = 0; step < steps.Length; step++)
        {
            var (tool, on, next) = steps[step];
            // Piece 1 gets twice the ten touches that complete a piece, and piece 3 stops one
            // short, so the tool stays on after 9 touches and switches on the 10th. The completion
            // count still rises by only one per stage.
            Touch(tool, 1, 20);
            Touch(tool, 2, 10);
            Touch(tool, 3, 9);
            Assert.True(on.activeSelf);
            Touch(tool, 3, 1);
            Assert.False(on.activeSelf);
            Assert.True(next.activeSelf);
            Assert.Equal(step + 1, Count("[sound] completion"));
        }
    }

    [Fact]
    public void CutsMoveThePiecesOnTheAnimationsClockThenNextOpensSewing()
    {
        Play("dress 1", "next", "cloth 1", "next");
        WashAndIron();
        scene.Act("scissor");
        Assert.False(scene.scissor.activeSelf);
        Assert.True(scene.cutLine.cuttingScissorAnimator.gameObject.activeSelf);

        // Elapsed times after the scissor touch are 2.85, 2.95, 5.20, 5.27, 7.50 and 7.60 s, and
        // each piece's move falls inside one of the short windows between them.
        Time.Pass(2.85f);
        Assert.Equal(new[] { 1f, 0f, -1f }, ClothHeights());
        Time.Pass(0.1f);
        Assert.Equal(new[] { 1.3f, 0f, -1f }, ClothHeights());
        Time.Pass(2.25f);
        Assert.Equal(new[] { 1.3f, 0f, -1f }, ClothHeights());
        Time.Pass(0.07f);
        Assert.Equal(new[] { 1.3f, -0.3f, -1f }, ClothHeights());
        Time.Pass(2.23f);
        Assert.Equal(new[] { 1.3f, -0.3f, -1f }, ClothHeights());
        Assert.False(scene.cutting.nextBtn.activeSelf);
        Time.Pass(0.1f);
        Assert.Equal(new[] { 1.3f, -0.3f, -0.8f }, ClothHeights());
        Assert.True(scene.cutting.nextBtn.activeSelf);
        Assert.False(scene.cutLine.cuttingScissorAnimator.gameObject.activeSelf);
        // Five completion sounds in all: one each for washing and ironing, and three more after
        // the scissor touch.
        Assert.Equal(5, Count("[sound] completion"));

        Play("next");
        Assert.False(scene.cuttingScene.activeSelf);
        Assert.False(scene.cuttingUI.activeSelf);
        Assert.True(scene.sewingScene.activeInHierarchy);
        Assert.True(scene.sewingUI.activeInHierarchy);
    }

    [Fact]
    public void ReopeningTheCuttingScreenStartsItAgain()
    {
        Play("dress 4", "next", "cloth 4", "next");
        WashAndIron();
        // The scissor command and "wait 8", each followed by Play's second, leave 10 s after the
        // cut, past the 7.6 s that the last move needs.
        Play("scissor", "wait 8");
        // Both objects go off and on again with no frame in between.
        scene.cuttingScene.SetActive(false);
        scene.cuttingUI.SetActive(false);
        scene.cuttingScene.SetActive(true);
        scene.cuttingUI.SetActive(true);

        Assert.Equal(new[] { 1f, 0f, -1f }, ClothHeights());
        Assert.True(scene.shower.activeSelf);
        Assert.False(scene.iron.activeSelf);
        Assert.False(scene.cutting.nextBtn.activeSelf);
        Assert.Equal(0f, scene.pieces[0].GetComponent<SpriteRenderer>().color.a);
        for (int piece = 1; piece <= 3; piece++)
            Touch("shower", piece, 10);
        Assert.True(scene.iron.activeSelf);
    }

    [Fact]
    public void ADressOutsideOneToEightPlaysNoAnimationAndLoadsNoSprites()
    {
        // 9 lies outside the eight animators that WireAnimators sets up, so no Dress or Cloth
        // animator prints a line.
        Play("dress 9", "next", "cloth 9");
        Assert.Equal(9, GameManager.Instance.SelectedDress);
        Assert.True(scene.cloth.nextBtn.activeSelf);
        Assert.DoesNotContain(Lines(), line => line.StartsWith("[animation] Dress") || line.StartsWith("[animation] Cloth"));

        Play("next");
        Assert.True(scene.cuttingUI.activeSelf);
        Assert.Null(scene.cutting.clothpart1.sprite);
    }
}
