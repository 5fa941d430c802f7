using Xunit;

public class StartupTests
{
    [Fact]
    public void StartShowsPublisherThenMenuWithWorldCleared()
    {
        using var game = new GameRun();
        Assert.True(game.Logged("SCom: App initialized."));
        Assert.Equal(1, App.run());
        Assert.True(game.Logged("> Intro."));
        Assert.Null(SGame.world.el.Wave);
    }

    [Fact]
    public void SecondRunCountsTheRun()
    {
        string folder;
        using (var first = new GameRun())
            folder = first.DataFolder;
        using var second = new GameRun(folder);
        Assert.Equal(2, App.run());
    }
}
