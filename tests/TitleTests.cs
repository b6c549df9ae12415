/*
 * Plays the Title scene. After fifteen seconds the music, texts and panel position are in place.
 * GoMenu shows a loading label and then opens Camp with its level-1 heroes.
 */
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TitleTypesItsTextsAndTapOpensCamp()
    {
        var screen = Play("scene Title; wait 15; show");
        Assert.Contains("♪ title (0.8)", screen);
        Assert.Contains("Title \"灵魂战记\"", screen);
        Assert.Contains("SMJP \"SOUL\"", screen);
        Assert.Contains("TapStart \"神洛汉化组\"", screen);
        Assert.Contains("LeftPanel @(-200.0, 0.0)", screen);

        screen = Play("send TitleScript GoMenu; wait 0.5; show");
        Assert.Contains("Loading \"Loading.\"", screen);
        screen = Play("wait 3; show");
        Assert.Contains("[scene Camp]", screen);
        Assert.Contains("Lv 1", screen);
    }
}
