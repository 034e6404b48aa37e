using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmokeTest : Play
{
    [Fact]
    public void MenuShows()
    {
        Transform menu = Menu();
        Assert.Equal("1000", menu.Find("TextGold").GetComponent<Text>().text);
    }
}
