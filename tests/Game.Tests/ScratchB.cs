using System;
using System.Text.RegularExpressions;
using Xunit;
using Xunit.Abstractions;
public class ScratchB
{
    readonly ITestOutputHelper output;
    public ScratchB(ITestOutputHelper o) { output = o; }
    [Theory]
    [InlineData(53)] [InlineData(54)] [InlineData(55)] [InlineData(56)] [InlineData(57)]
    public void Scan(int d)
    {
        using (var game = new GameSession("{\"Key_IsFirstGame\":1,\"Key_StoryProgress\":99,\"Key_GuideProgress\":99,\"Key_CoinCount\":5000}"))
        {
            game.Do("wait 7", "click UI_Menu_StartButton", "wait 1", "click LevelMode", "wait 5", "click Go", "wait 3");
            for (int i = 0; i < 600; i++) { var m = Regex.Match(game.Screen(), "label Distance: (\\d+)"); if (m.Success && int.Parse(m.Groups[1].Value) >= d) break; game.Do("wait 0.1"); }
            game.Do("swipe up", "wait 10");
            output.WriteLine(d + " => " + game.Screen().Replace("\n", " | "));
        }
    }
}
