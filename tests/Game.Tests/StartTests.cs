using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTheIntroComic()
    {
        using (var game = new GameSession())
        {
            game.Do("wait 1");
            Assert.Contains("UI_ShowCG", game.Screen());
        }
    }
}
