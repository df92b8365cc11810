using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Blockey.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartShowsLogoThenSweepThenPressStart()
        {
            using (TestGame game = TestGame.Start())
            {
                Assert.Equal(Menu.MenuState.BearScreen, game.Menu.menuState);
                game.Seconds(3.1);
                Assert.Equal(Menu.MenuState.OpeningScene, game.Menu.menuState);
                game.Seconds(3);
                Assert.Equal(Menu.MenuState.MainMenu, game.Menu.menuState);
                Assert.Equal(4, TestGame.Get<int>(game.Menu, "currentSection"));
            }
        }
    }
}
