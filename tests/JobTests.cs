public class JobTests
{
    [Fact]
    public void BootCreatesTheSaveAndOpensTheMenu()
    {
        var game = new Game();
        string output = game.Run();
        Assert.Contains("scene: Menu\nopen: logo", output);
        Assert.Equal("1", game.Pref("numberOfAppStarts"));
    }
}
