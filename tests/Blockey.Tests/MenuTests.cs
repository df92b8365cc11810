/*
 * Walks the menu from the start-up screens through sign-in, its numbered sections, Ask the Bear,
 * exit, team select and the buy screen, checking menu state and private fields read by reflection.
 * Section and Sections read Menu's private currentSection number and section array, so the asserts
 * can name sections by index. Keys go through TestGame.Press, so each step is one frame held and
 * 15 released. Trial mode is on unless a test turns it off and back.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Blockey.Tests
{
    public class MenuTests
    {
        static int Section(TestGame game)
        {
            return TestGame.Get<int>(game.Menu, "currentSection");
        }

        static MenuSection[] Sections(TestGame game)
        {
            return TestGame.Get<MenuSection[]>(game.Menu, "section");
        }

        [Fact]
        public void StartShowsLogoThenSweepThenPressStart()
        {
            using (TestGame game = TestGame.Start())
            {
                // The logo screen comes first, the opening scene follows after 3.1 s, and 3 s
                // later the main menu opens in section 4.
                Assert.Equal(Menu.MenuState.BearScreen, game.Menu.menuState);
                game.Seconds(3.1);
                Assert.Equal(Menu.MenuState.OpeningScene, game.Menu.menuState);
                game.Seconds(3);
                Assert.Equal(Menu.MenuState.MainMenu, game.Menu.menuState);
                Assert.Equal(4, Section(game));
            }
        }

        [Fact]
        public void MainMenuSignsInThenOpensOptionsControlsAndCredits()
        {
            // SignedInGamers is static and keeps profiles from earlier tests. Its private
            // dictionary is emptied so sign-in starts from no one.
            TestGame.Get<Dictionary<Microsoft.Xna.Framework.PlayerIndex, SignedInGamer>>(Gamer.SignedInGamers, "gamers").Clear();
            using (TestGame game = TestGame.Start())
            {
                game.Seconds(6);
                // The first Enter signs in one profile but stays in section 4. Only the second
                // Enter moves to section 0.
                game.Press(Keys.Enter);
                Assert.Equal(4, Section(game));
                Assert.Equal(1, Gamer.SignedInGamers.Count);
                game.Press(Keys.Enter);
                Assert.Equal(0, Section(game));

                // Down then F opens section 1. F there goes on to section 3, and D returns to
                // section 1.
                game.Press(Keys.Down);
                game.Press(Keys.F);
                Assert.Equal(1, Section(game));
                game.Press(Keys.F);
                Assert.Equal(3, Section(game));
                game.Press(Keys.D);
                Assert.Equal(1, Section(game));

                // While section 2 is shown, the Down presses are expected to change the menu's
                // home and away team indexes.
                game.Press(Keys.Down);
                game.Press(Keys.F);
                Assert.Equal(2, Section(game));
                game.Press(Keys.Down);
                game.Press(Keys.Down);
                Assert.Equal(new[] { 7, 4 }, new[] { game.Menu.teamSelect.homeTeamIndex, game.Menu.teamSelect.awayTeamIndex });
                game.Press(Keys.Down);
                Assert.Equal(new[] { 3, 6 }, new[] { game.Menu.teamSelect.homeTeamIndex, game.Menu.teamSelect.awayTeamIndex });
            }
        }

        [Fact]
        public void AskTheBearShowsAnotherQuoteAndTheTrialStopsAtThree()
        {
            using (TestGame game = TestGame.Start())
            {
                // Two Downs then F choose the third main menu option, which opens AskTheBear.
                game.ToMainMenu();
                game.Press(Keys.Down);
                game.Press(Keys.Down);
                game.Press(Keys.F);
                Assert.Equal(Menu.MenuState.AskTheBear, game.Menu.menuState);
                // Each F must bring a different quote. In trial mode the third F ends on the
                // BuySplash screen.
                for (int i = 0; i < 3; i++)
                {
                    int quote = TestGame.Get<int>(game.Menu, "quoteIndex");
                    game.Press(Keys.F);
                    Assert.NotEqual(quote, TestGame.Get<int>(game.Menu, "quoteIndex"));
                }
                Assert.Equal(Menu.MenuState.BuySplash, game.Menu.menuState);
            }
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            using (TestGame game = TestGame.Start())
            {
                game.ToMainMenu();
                // Three Downs reach the fourth option. _shouldExit stays false until F chooses it.
                for (int i = 0; i < 3; i++)
                    game.Press(Keys.Down);
                Assert.False(game.Exited);
                game.Press(Keys.F);
                Assert.True(game.Exited);
            }
        }

        [Fact]
        public void TeamSelectJoinsSidesChangesTeamsAndStartsTheMatch()
        {
            using (TestGame game = TestGame.Start())
            {
                TeamSelect teams = game.Menu.teamSelect;
                game.ToMainMenu();
                game.Press(Keys.F);
                Assert.Equal(Menu.MenuState.TeamSelect, game.Menu.menuState);

                // Pads 1 and 2 are put on side -1 by hand. With those two already there, Left
                // leaves pad 0 at 0.
                teams.playerSide[1] = -1;
                teams.playerSide[2] = -1;
                game.Press(Keys.Left);
                Assert.Equal(0, teams.playerSide[0]);
                // D goes back to the main menu and resets every pad's side to 0.
                game.Press(Keys.D);
                Assert.Equal(Menu.MenuState.MainMenu, game.Menu.menuState);
                Assert.Equal(new int[4], teams.playerSide);

                // After team select reopens, Left puts pad 0 on side -1.
                game.Press(Keys.F);
                game.Press(Keys.Left);
                Assert.Equal(new[] { -1, 0, 0, 0 }, teams.playerSide);
                // Team indexes wrap over 0 to 7: Up from 7 gives 0, and two Downs from 0 give 7,
                // then 6.
                teams.homeTeamIndex = 7;
                game.Press(Keys.Up);
                Assert.Equal(0, teams.homeTeamIndex);
                game.Press(Keys.Down);
                game.Press(Keys.Down);
                Assert.Equal(6, teams.homeTeamIndex);
                int away = teams.awayTeamIndex;

                // The match has not started after the Enter frame and its 15 released frames, but
                // it is running within one more second.
                game.Press(Keys.Enter);
                Assert.False(game.Playing);
                game.Seconds(1);
                Assert.True(game.Playing);
                Assert.Equal(teams.getTeamName(6), game.Match.stats.homeName);
                Assert.Equal(teams.getTeamName(away), game.Match.stats.awayName);
                // Pad 1, not joined, takes the second home place. So skaters 0 and 1 are home and
                // skater 2 is away, with player One on skater 0.
                Assert.Equal(new[] { true, true, false, false }, teams.homePlayers);
                Assert.Equal(Person.UserControlled.One, game.Skaters[0].getUser());
                Assert.True(game.Skaters[0].isOnHomeTeam() && game.Skaters[1].isOnHomeTeam() && game.Skaters[2].isOnAwayTeam());
            }
        }

        [Fact]
        public void TrialShowsBuyGameAndTheFullGameCyclesDifficulty()
        {
            BlockeyGame.Difficulty difficulty = BlockeyGame.difficulty;
            using (TestGame game = TestGame.Start())
            {
                try
                {
                    game.ToMainMenu();
                    // A trial main menu has four options, and after 5 s the last one reads Buy
                    // Game!.
                    Assert.Equal(4, Sections(game)[0].optionLength);
                    game.Seconds(5);
                    Assert.Equal("Buy Game!", Sections(game)[0].options[Sections(game)[0].optionLength - 1]);
                    // Up from the first option reaches Buy Game!, which opens BuySplash. X there
                    // changes nothing, and D returns to section 0.
                    game.Press(Keys.Up);
                    game.Press(Keys.F);
                    Assert.Equal(Menu.MenuState.BuySplash, game.Menu.menuState);
                    game.Press(Keys.X);
                    Assert.Equal(Menu.MenuState.BuySplash, game.Menu.menuState);
                    game.Press(Keys.D);
                    Assert.Equal(Menu.MenuState.MainMenu, game.Menu.menuState);
                    Assert.Equal(0, Section(game));

                    // Buy Game! is chosen again and trial is switched off. One frame later the
                    // main menu is shown, still with four options.
                    game.Press(Keys.Up);
                    game.Press(Keys.F);
                    Guide.IsTrialMode = false;
                    game.Step();
                    Assert.Equal(Menu.MenuState.MainMenu, game.Menu.menuState);
                    Assert.Equal(4, Sections(game)[0].optionLength);

                    // Down then F reach team select, as the final state check shows. There each Y
                    // steps difficulty once, from Practice through Easy, Normal and Hard back to
                    // Practice.
                    game.Press(Keys.Down);
                    game.Press(Keys.F);
                    BlockeyGame.difficulty = BlockeyGame.Difficulty.Practice;
                    List<BlockeyGame.Difficulty> seen = new List<BlockeyGame.Difficulty>();
                    for (int i = 0; i < 4; i++)
                    {
                        game.Press(Keys.Y);
                        seen.Add(BlockeyGame.difficulty);
                    }
                    Assert.Equal(Menu.MenuState.TeamSelect, game.Menu.menuState);
                    Assert.Equal(new[] { BlockeyGame.Difficulty.Easy, BlockeyGame.Difficulty.Normal, BlockeyGame.Difficulty.Hard, BlockeyGame.Difficulty.Practice }, seen);
                }
                finally
                {
                    // Both statics are restored for later tests.
                    Guide.IsTrialMode = true;
                    BlockeyGame.difficulty = difficulty;
                }
            }
        }
    }
}
