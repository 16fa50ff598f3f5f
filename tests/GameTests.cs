/*
 * Plays the memory card scene (level 1) through console commands, finding cards on the four level
 * panels, judging them face up by sprite and clicking them by object name. The tests check how
 * many pairs each level deals, how cards turn over in time, and what clearing a board does to the
 * TimeTable preference, the ad log and the next level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    public GameTests() : base(1)
    {
    }

    /// <summary>
    /// Cards from all four panels in a fixed order, so the count shows how many cards the current
    /// level dealt.
    /// </summary>
    static GameCard[] Cards()
    {
        AppManager app = AppManager.Instance;
        return new[] { app.EasyPanel, app.NormalPanel, app.Hard1Panel, app.Hard2Panel }
               .SelectMany(panel => panel.GetComponentsInChildren<GameCard>()).ToArray();
    }

    /// <summary>
    /// A card counts as face up whenever its image shows any sprite other than the shared back
    /// image.
    /// </summary>
    static bool FaceUp(GameCard card)
    {
        return card.GetComponent<Image>().sprite != AppManager.Instance.GameCardBackimg;
    }

    static void ClearBoard()
    {
        // Grouping by number puts both cards of a pair side by side, so every two clicks make a
        // match and the board clears with no mismatch.
        foreach (IGrouping<int, GameCard> pair in Cards().GroupBy(card => card.getNumber()))
        {
            foreach (GameCard card in pair)
            {
                Player.Command("click " + card.name);
            }
        }
    }

    static void Reload(string timeTable)
    {
        // The preference is written before the scene loads, so the new scene starts from this
        // record.
        PlayerPrefs.SetString("TimeTable", timeTable);
        Engine.Load(1);
    }

    [Fact]
    public void LevelButtonsDealTheirLevelAsPairs()
    {
        foreach (int level in new[] { 3, 2, 1 })
        {
            Do("click Level" + level, "wait 1");

            GameCard[] cards = Cards();
            Assert.Equal(level * 8, cards.Length);
            Assert.All(cards.GroupBy(card => card.getNumber()), pair => Assert.Equal(2, pair.Count()));
            Assert.Equal(level > 1, AppManager.Instance.NormalPanel.activeSelf);
            Assert.Equal(level > 2, AppManager.Instance.Hard1Panel.activeSelf && AppManager.Instance.Hard2Panel.activeSelf);
        }
    }

    [Fact]
    public void MatchingPairAnimatesAndTakesNoMoreTaps()
    {
        GameCard[] pair = Cards().GroupBy(card => card.getNumber()).First().ToArray();
        GameCard other = Cards().First(card => card.getNumber() != pair[0].getNumber());
        Do("click " + pair[0].name, "click " + pair[1].name, "wait 1");
        Assert.True(FaceUp(pair[0]) && FaceUp(pair[1]));

        // pair[0] is already matched, so this tap is ignored and other becomes the first card of a
        // new attempt, which is why it stays face up.
        Do("click " + pair[0].name, "click " + other.name, "wait 1");
        Assert.True(FaceUp(pair[0]));
        Assert.True(FaceUp(other));
    }

    [Fact]
    public void MismatchedPairAndCardTappedTwiceTurnFaceDownHalfASecondLater()
    {
        GameCard first = Cards()[0];
        GameCard second = Cards().First(card => card.getNumber() != first.getNumber());
        Do("click " + first.name, "click " + second.name, "wait 0.45");
        Assert.True(FaceUp(first) && FaceUp(second));
        // Still up 0.45 s after the second tap and down by 0.95 s, so the turn back falls in
        // between.
        Do("wait 0.5");
        Assert.False(FaceUp(first) || FaceUp(second));

        Do("click " + first.name, "click " + first.name, "wait 0.45");
        Assert.True(FaceUp(first));
        Do("wait 0.5");
        Assert.False(FaceUp(first));

        GameCard[] next = Cards().Where(card => card.getNumber() != first.getNumber() && card.getNumber() != second.getNumber())
                          .GroupBy(card => card.getNumber()).Take(2).Select(pair => pair.First()).ToArray();
        // Both taps of each quick pair mismatch, and after one second all four cards are face
        // down.
        Do("click " + first.name, "click " + second.name, "click " + next[0].name, "click " + next[1].name, "wait 1");
        Assert.False(FaceUp(first) || FaceUp(second) || FaceUp(next[0]) || FaceUp(next[1]));
    }

    [Fact]
    public void ClearingLastPairStoresBestShowsAdAndDealsNextLevel()
    {
        Do("wait 2.5");
        ClearBoard();
        // One number per level, joined by underscores; the 2.5 s wait records level 1 as 2, so
        // only whole seconds are kept.
        Assert.Equal("2_0_0", PlayerPrefs.GetString("TimeTable", null));
        Assert.Contains("Interstitial shown: YOUR_AD_UNIT_ID", log.ToString());
        Do("wait 1");
        Assert.Equal(16, Cards().Length);
    }

    [Fact]
    public void SlowerClearKeepsRecordAndLevel3WrapsToLevel1()
    {
        Reload("0_0_1");
        Do("click Level3", "wait 2.5");
        ClearBoard();
        Assert.Equal("0_0_1", PlayerPrefs.GetString("TimeTable", null));
        Do("wait 1.6");
        // After level 3 is cleared, level 1 is dealt again, with 8 cards.
        Assert.Equal(8, Cards().Length);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsAndBestShowsRecord()
    {
        Reload("83_0_0");
        // 83 s shows as 01:23, and the timer after 62.5 s shows 01:02: two-digit minutes and
        // seconds.
        Assert.Equal("01:23", AppManager.Instance.BestTimeTxt.text);

        Do("wait 62.5");
        Assert.Equal("01:02", AppManager.Instance.CurrTimeTxt.text);
    }
}
