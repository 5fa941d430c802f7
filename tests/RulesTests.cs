using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    static GTrack Track => SGame.go.world.Generator.Track;

    /// <summary>
    /// Each call advances the track, so two draws in a row never return the same position.
    /// </summary>
    static string[] draw(int count) =>
        Enumerable.Range(0, count).Select(_ => Track.getSequenceAndIncrement().Title).ToArray();

    [Fact]
    public void OrderedTrackLoopsOverActiveSequencesAndDropsTheDemoOnceThePlayerKnowsIt()
    {
        using var game = new GameRun();
        Track.reset();
        // Before the tutorial is played all three sequences are active, and the order wraps after
        // the last.
        Assert.Equal(new[] { "Tutorial", "Crystal Run", "Drift", "Tutorial", "Crystal Run" }, draw(5));

        App.setTutorialPlayed(true);
        Track.reset();
        Assert.Equal(new[] { "Crystal Run", "Drift", "Crystal Run", "Drift" }, draw(4));

        Track.reset();
        // With sequence 2 inactive, only Crystal Run is left to loop over.
        Track.sequence(2).ActiveInTrack = false;
        Assert.Equal(new[] { "Crystal Run", "Crystal Run", "Crystal Run" }, draw(3));
    }

    [Fact]
    public void RandomTrackDrawsByWeightAndNeverAZeroWeight()
    {
        using var game = new GameRun();
        Track.reset();
        Track.RandomSequences = true;
        Track.Sequences[0].Distribution = new PDistributionConstFloat(0, 0);
        Track.Sequences[1].Distribution = new PDistributionConstFloat(1, 1);
        Track.Sequences[2].Distribution = new PDistributionConstFloat(3, 3);
        // Fixed seed keeps the counts reproducible.
        com.rand.seed(7);
        // Weights 0, 1 and 3 over 4000 draws expect about 0, 1000 and 3000; the ranges allow 100
        // either way.
        string[] titles = draw(4000);
        Assert.DoesNotContain("Tutorial", titles);
        Assert.InRange(titles.Count(t => t == "Crystal Run"), 900, 1100);
        Assert.InRange(titles.Count(t => t == "Drift"), 2900, 3100);

        // The demo, inactive once the player knows it, is not drawn whatever its weight.
        App.setTutorialPlayed(true);
        Track.reset();
        Track.Sequences[0].Distribution = new PDistributionConstFloat(3, 3);
        Assert.DoesNotContain("Tutorial", draw(100));
        // Even with every other weight zero, the inactive demo must not be drawn.
        Track.Sequences[1].Distribution = Track.Sequences[2].Distribution = new PDistributionConstFloat(0, 0);
        Assert.DoesNotContain("Tutorial", draw(100));
    }

    [Fact]
    public void NoContinueInTheDemoOrWithNoneLeft()
    {
        using var game = new GameRun();
        Track.reset();
        App.setContinuesLeft(1);
        // Sequence 0 is the demo: no continue there, even with one left.
        SGame.setLastSequenceIdPlayed(0);
        Assert.False(SGame.canContinue());
        SGame.setLastSequenceIdPlayed(1);
        Assert.True(SGame.canContinue());
        App.setContinuesLeft(0);
        Assert.False(SGame.canContinue());
    }

    [Fact]
    public void EachFlightGetsItsContinuesAndTheLastOneEndsInTheMenu()
    {
        using var game = new GameRun();
        // One continue per flight, and the end of the flight must restore it to 1.
        SGame.set.ContinuesPerFlight = 1;
        game.FlyToEnd();
        Assert.Equal(1, App.continuesLeft());
        // The offer needs the dialog and a ready rewarded video together.
        Assert.True(game.WaitFor(() => SGame.go.dialog.Continue.ready() && SCom.ads.rewardedVideoReady(), 5), "the continue offer");
        game.Do("tap ButtonContinue");
        Assert.True(game.WaitFor(() => SGame.inGame(), 5), "the flight resumes");
        Assert.Equal(0, App.continuesLeft());
        Assert.True(game.WaitFor(() => !SGame.inGame(), 15), "and ends");
        Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 5), "no continue left: the menu");
        Assert.False(SGame.go.dialog.Continue.gameObject.activeSelf);
    }
}
