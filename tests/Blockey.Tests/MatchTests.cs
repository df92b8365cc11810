/*
 * Drives whole matches through TestGame's frame stepping and its key list, and checks the match
 * state, stats, puck and skaters against expected values. Each test starts a fresh TestGame in a
 * using block, so Dispose clears any held keys. Time counts in 1/60 s frames: Seconds(x) steps
 * ceil(60x) frames, Hold keeps keys down for the given frames, and Press holds for one frame then
 * waits 15. Tests that change the static BlockeyGame.difficulty or Guide.IsTrialMode put them back
 * in finally, since statics outlive each game and the assembly runs tests one at a time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Blockey.Tests
{
    public class MatchTests
    {
        [Fact]
        public void IntroductionHandsOverToFaceoffThenPlay()
        {
            using (TestGame game = TestGame.Start())
            {
                // StartMatch ends with the Enter press and its 15 released frames. The waits below
                // count from there, so Faceoff has begun by 8.5 s and Playing by 9.6 s.
                game.StartMatch();
                game.Seconds(1);
                Assert.Equal(BlockeyGame.BlockeyState.Introduction, game.Match.blockeyState);
                game.Seconds(7.5);
                Assert.Equal(BlockeyGame.BlockeyState.Faceoff, game.Match.blockeyState);
                game.Seconds(1.1);
                Assert.Equal(BlockeyGame.BlockeyState.Playing, game.Match.blockeyState);
            }
        }

        [Fact]
        public void PlayMovesPassesShootsHitsAndSwitches()
        {
            // difficulty is static and outlives this game, so it is saved here and restored in
            // finally; Practice holds for the whole match.
            BlockeyGame.Difficulty difficulty = BlockeyGame.difficulty;
            BlockeyGame.difficulty = BlockeyGame.Difficulty.Practice;
            try
            {
                using (TestGame game = TestGame.Start())
                {
                    game.ToPlay();
                    Skater[] skaters = game.Skaters;
                    Skater player = skaters[0];
                    Puck puck = game.Puck;

                    float x = player.getPosition().X;
                    // Ten frames of Right must carry skater 0 more than 40 units, over 4 per frame
                    // on average.
                    game.Hold(10, Keys.Right);
                    Assert.True(player.getPosition().X > x + 40);

                    game.Step(5);
                    // Away from its random face-off spot, the teammate can neither take the pass
                    // at once nor take the hit below.
                    skaters[1].setPosition(-400, 600);
                    // The puck is handed to skater 0 directly and one frame is stepped, so F is
                    // pressed while skater 0 carries it.
                    puck.setControllingSkaterID(0);
                    game.Step();
                    // The pass direction is worked out before F, from the positions fixed above,
                    // and the puck's direction must match it within 0.001.
                    Vector2 toMate = Vector2.Normalize(skaters[1].getPosition() - player.getPosition());
                    game.Hold(1, Keys.F);
                    Assert.True(puck.isFree());
                    // A pass leaves the puck free at just under 13.
                    Assert.InRange(puck.getSpeed(), 12.9f, 13f);
                    Assert.True(Vector2.Distance(toMate, puck.getDirection()) < 0.001f);

                    game.Step(5);
                    // Users are set again so that player one drives skater 0 for the shot,
                    // whichever skater the pass left them on.
                    player.setUser(Person.UserControlled.One);
                    skaters[1].setUser(Person.UserControlled.AI);
                    puck.setControllingSkaterID(0);
                    game.Step();
                    // Right with Space shoots: the puck goes straight along +X at just under 15,
                    // faster than the pass.
                    game.Hold(1, Keys.Right, Keys.Space);
                    Assert.InRange(puck.getSpeed(), 14.9f, 15f);
                    Assert.Equal(new Vector2(1, 0), puck.getDirection());

                    game.Step(5);
                    // Skater 2 is placed 40 units to the right of skater 0, at the same Y, and
                    // given the puck, so Right with D drives skater 0 into it.
                    player.setPosition(-100, 400);
                    skaters[2].setPosition(-60, 400);
                    puck.setControllingSkaterID(2);
                    game.Hold(1, Keys.Right, Keys.D);
                    Assert.True(puck.isFree());
                    // The hit frees the puck at 9.7 to 9.75, is counted in hits[0] and knocks
                    // skater 2 down.
                    Assert.InRange(puck.getSpeed(), 9.7f, 9.75f);
                    Assert.Equal(1, game.Match.stats.hits[0]);
                    Assert.True(skaters[2].isOnGround());

                    // With the puck far from everyone and 2.1 s waited, F moves player one's
                    // control to skater 1 and hands skater 0 to the AI.
                    puck.setPosition(500, 700);
                    game.Seconds(2.1);
                    game.Hold(1, Keys.F);
                    Assert.Equal(Person.UserControlled.One, skaters[1].getUser());
                    Assert.True(player.isAI());
                }
            }
            finally
            {
                BlockeyGame.difficulty = difficulty;
            }
        }

        [Fact]
        public void PuckInTheAwayGoalScoresForHomeOnce()
        {
            using (TestGame game = TestGame.Start())
            {
                game.ToPlay();
                // (680, 480) lies in the away goal, and -1 leaves the puck with no carrier, so a
                // single frame scores it for home.
                game.Puck.setPosition(680, 480);
                game.Puck.setControllingSkaterID(-1);
                game.Step();
                Assert.Equal(1, game.Match.stats.getHomeScore());
                Assert.Equal(0, game.Match.stats.lastGoal);

                // The puck still lies in the net: no second point within 2 s.
                typeof(BlockeyGame).GetMethod("addScore", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(game.Match, null);
                Assert.Equal(1, game.Match.stats.getHomeScore());
                // The next frame shows the goal state. 4.1 s later play is back at a face-off, and
                // the away side still has no goal.
                game.Step();
                Assert.Equal(BlockeyGame.BlockeyState.Goal_Is_Scored, game.Match.blockeyState);
                game.Seconds(4.1);
                Assert.Equal(BlockeyGame.BlockeyState.Faceoff, game.Match.blockeyState);
                Assert.Equal(0, game.Match.stats.getAwayScore());
            }
        }

        [Fact]
        public void ClockRunsOutToIntermissionAndAfterPeriodThreeToTheResult()
        {
            // With trial off, the match starts in period 1. The flag is static, so finally sets it
            // back to true.
            Guide.IsTrialMode = false;
            try
            {
                using (TestGame game = TestGame.Start())
                {
                    game.ToPlay();
                    Stats stats = game.Match.stats;
                    Assert.Equal(1, stats.Period);
                    // EndPeriod sets the clock to 0:00.01 and steps two frames of 1/60 s, so the
                    // clock runs out on the first of them.
                    game.EndPeriod();
                    Assert.Equal(BlockeyGame.BlockeyState.Intermission, game.Match.blockeyState);
                    Assert.Equal(2, stats.Period);
                    game.Seconds(6.1);
                    Assert.Equal(BlockeyGame.BlockeyState.Faceoff, game.Match.blockeyState);
                    // After 6.1 s of intermission the next face-off shows minutes 1 and seconds
                    // above 59, so the clock has been set back to a full period and has barely
                    // run.
                    Assert.True(stats.getMinutes() == 1 && stats.getSeconds() > 59);

                    game.Seconds(1.1);
                    // Period is set to 3 by hand, so the next run-out is the last: Period goes to
                    // 4, and 4.1 s later the match reaches Conclusion.
                    stats.Period = 3;
                    game.EndPeriod();
                    Assert.Equal(4, stats.Period);
                    game.Seconds(4.1);
                    Assert.Equal(BlockeyGame.BlockeyState.Conclusion, game.Match.blockeyState);
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void ResultOffersRematchThenExitToTheBuyScreen()
        {
            using (TestGame game = TestGame.Start())
            {
                game.ToPlay();
                Stats stats = game.Match.stats;
                // Trial mode is on by default, and a trial match starts straight in period 3 with
                // 50 to 60 seconds on the clock.
                Assert.Equal(3, stats.Period);
                Assert.InRange(stats.getMinutes() * 60 + stats.getSeconds(), 50, 60);
                // The home side is one goal ahead when the clock runs out.
                stats.addHomePoint();
                game.EndPeriod();
                game.Seconds(4.1);
                Assert.Equal(BlockeyGame.BlockeyState.Conclusion, game.Match.blockeyState);
                // F pressed at once on the result does nothing. After 6 more seconds, Y starts a
                // rematch.
                game.Press(Keys.F);
                Assert.Equal(BlockeyGame.BlockeyState.Conclusion, game.Match.blockeyState);

                game.Seconds(6);
                game.Press(Keys.Y);
                Assert.Equal(BlockeyGame.BlockeyState.Introduction, game.Match.blockeyState);
                // stats is the object read before the rematch. Its home score being 0 means the
                // rematch resets that same Stats in place rather than replacing it.
                Assert.Equal(0, stats.getHomeScore());

                // The rematch is run out the same way. This time F on the result leaves the match,
                // and in trial mode the menu opens BuySplash.
                game.Seconds(10);
                game.EndPeriod();
                game.Seconds(10.1);
                game.Press(Keys.F);
                Assert.False(game.Playing);
                Assert.Equal(Menu.MenuState.BuySplash, game.Menu.menuState);
            }
        }

        [Fact]
        public void PauseOpensControlsAndStatsAndExitsTheMatch()
        {
            using (TestGame game = TestGame.Start())
            {
                game.ToPlay();
                // The clock is set by reflection to 0:07.99. One frame later the end music has
                // started, and its cue name is checked.
                TestGame.Set(game.Match.stats, "minutes", 0f);
                TestGame.Set(game.Match.stats, "seconds", 7.99f);
                game.Step();
                Cue end = TestGame.Get<Cue>(game.Match, "musicCue");
                Assert.Equal("RockOnChicagoEnd", end.Name);
                game.Press(Keys.Enter);
                Assert.Equal(BlockeyGame.BlockeyState.Paused, game.Match.blockeyState);
                // The end music starts once and stays paused while the clock stands in its window.
                Assert.Same(end, TestGame.Get<Cue>(game.Match, "musicCue"));
                Assert.False(end.IsPlaying && !end.IsPaused);
                // The pause cursor stays where it was when D closes a panel. So the first Down
                // then F opens the controls, the second opens the stats, and the third leaves the
                // match.
                game.Press(Keys.Down);
                game.Press(Keys.F);
                Assert.True(TestGame.Get<bool>(game.Match, "showControls"));
                game.Press(Keys.D);
                Assert.False(TestGame.Get<bool>(game.Match, "showControls"));
                game.Press(Keys.Down);
                game.Press(Keys.F);
                Assert.True(TestGame.Get<bool>(game.Match, "showStats"));
                game.Press(Keys.D);
                Assert.False(TestGame.Get<bool>(game.Match, "showStats"));
                Assert.Equal(BlockeyGame.BlockeyState.Paused, game.Match.blockeyState);
                game.Press(Keys.Down);
                game.Press(Keys.F);
                Assert.False(game.Playing);
            }
        }

        [Fact]
        public void EveryCueTheCodeNamesPlaysFromItsBank()
        {
            using (TestGame game = TestGame.Start())
            {
                game.Step();
                // Each name must exist in the bank the running game holds, and must start playing.
                PlayAll(game.Menu.musicBank, "Intro", "RockonChicagoMain", "Intermission", "Outro", "RockOnChicagoEnd", "MaltShopBop");
                PlayAll(game.Skaters[0].blockeyBank, "whoosh", "sideboards", "endboards", "thump", "shot", "pass");
                PlayAll(game.Match.gameBank, "tune", "clap", "whistle", "horn", "cheer1", "cheer2", "cheer3");
                PlayAll(game.Menu.menuBank, "click", "menuDec", "menuInc", "menuSel", "squeek", "whoosh");
                game.Step();
            }
        }

        /// <summary>
        /// The cue name is passed as the assertion message, so a failure names the cue that did not
        /// play.
        /// </summary>
        static void PlayAll(SoundBank bank, params string[] names)
        {
            foreach (string name in names)
            {
                Cue cue = bank.GetCue(name);
                cue.Play();
                Assert.True(cue.IsPlaying, name);
            }
        }
    }
}
