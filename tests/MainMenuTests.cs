using Xunit;
using static Play;

public class MainMenuTests
{
    [Fact]
    public void AboutOpensOnlyAfterTheIntro()
    {
        Scene("MainMenu", "50 click=About");
        Assert.True(Active("Main Panel"));
        Host.Run("60", "1 click=About");
        Assert.True(Active("About Panel"));
        Assert.False(Active("Main Panel"));
    }
}
