/*
 * Checks game rules on the classes themselves, with no Game1 running: difficulty speeds, save and
 * hit counting, the clock, pad sides, team data, collisions, camera limits and menu options. Each
 * test builds its own objects. Elapsed makes a GameTime that carries only an elapsed span, and
 * TestGame.BlockeyBank supplies the sound bank a skater or puck is given. The test that changes
 * the static BlockeyGame.difficulty puts it back in finally.
 */
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Xunit;

namespace Blockey.Tests
{
    /// <summary>The rules the jobs rest on, on the classes themselves (no window).</summary>
    public class RuleTests
    {
        /// <summary>
        /// Total time is zero; only the elapsed span holds the given seconds.
        /// </summary>
        static GameTime Elapsed(double seconds)
        {
            return new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void DifficultySetsAISkaterAndGoalieDiveSpeeds()
        {
            BlockeyGame.Difficulty difficulty = BlockeyGame.difficulty;
            try
            {
                // For difficulties 0 to 3, these are the AI skater's expected speed after getAI
                // (starting from 6) and the goalie's expected speed on a diving save.
                float[] skaterSpeeds = { 6f, 4f, 5.1f, 6f };
                float[] diveSpeeds = { 11f, 11f, 12.5f, 14f };
                for (int d = 0; d < 4; d++)
                {
                    BlockeyGame.difficulty = (BlockeyGame.Difficulty)d;
                    Skater skater = new Skater(2, false);
                    skater.setSpeed(6f);
                    skater.getAI(new Skater(3, false), new Puck(), new Goalie(true));
                    Assert.Equal(skaterSpeeds[d], skater.getSpeed());
                    // Only at difficulty 0 does getAI leave the skater with no direction.
                    Assert.Equal(d == 0, skater.getDirection() == Vector2.Zero);

                    Goalie goalie = new Goalie(false);
                    // divingSave(50) sets the dive speed for the current difficulty and starts the
                    // dive.
                    goalie.divingSave(50);
                    Assert.Equal(diveSpeeds[d], goalie.getSpeed());
                    Assert.True(goalie.isDiving());
                }

                // Level with the puck in X and far from the teammate carrying it, a skater with no
                // direction keeps none.
                Skater skaterBeside = new Skater(2, false);
                Skater carrier = new Skater(3, false);
                carrier.setPosition(150, 240);
                Puck carried = new Puck();
                carried.setPosition(170, 300);
                carried.setControllingSkaterID(3);
                skaterBeside.getAI(carrier, carried, new Goalie(true));
                Assert.Equal(Vector2.Zero, skaterBeside.getDirection());
            }
            finally
            {
                BlockeyGame.difficulty = difficulty;
            }
        }

        [Fact]
        public void SavesCountOnlyAcrossTeams()
        {
            Stats stats = new Stats();
            // A save is counted only when both flags are equal. The mixed calls add nothing, and
            // each equal pair adds one to a different slot, ending at {1, 1}.
            stats.updateShotStat(true, false);
            stats.updateShotStat(false, true);
            Assert.Equal(new[] { 0, 0 }, stats.saves);
            stats.updateShotStat(true, true);
            stats.updateShotStat(false, false);
            Assert.Equal(new[] { 1, 1 }, stats.saves);
        }

        [Fact]
        public void ClockTakesAMinuteBelowZeroAndHoldsAtZero()
        {
            Stats stats = new Stats();
            // A new clock reads 1 minute. Half a second later it reads 0 minutes and 60 seconds, a
            // minute having been taken as the seconds ran below zero.
            Assert.Equal(1, stats.getMinutes());
            stats.updateStatTimers(Elapsed(0.5));
            Assert.Equal(new[] { 0f, 60f }, new[] { stats.getMinutes(), stats.getSeconds() });
            // Another 59.5 s and then 1 s run past the end, and the clock reads 0:00 instead of
            // going negative.
            stats.updateStatTimers(Elapsed(59.5));
            stats.updateStatTimers(Elapsed(1));
            Assert.Equal(new[] { 0f, 0f }, new[] { stats.getMinutes(), stats.getSeconds() });
        }

        [Fact]
        public void InactivePadsFillHomeThenAway()
        {
            TeamSelect teams = new TeamSelect();
            // Side -1 is home, 1 is away and 0 is not joined, and only joined pads are active.
            // Here pad 3 is home and pad 1 away. Idle pads fill home in pad order, so pad 0 takes
            // the second home place and pad 2 goes away.
            teams.playerSide = new[] { 0, 1, 0, -1 };
            teams.setPlayers();
            Assert.Equal(new[] { false, true, false, true }, teams.activePlayers);
            Assert.Equal(new[] { true, false, false, true }, teams.homePlayers);

            // Pads 0 and 1 already hold both home places, so pads 2 and 3 both go away.
            teams.playerSide = new[] { -1, -1, 0, 0 };
            teams.setPlayers();
            Assert.Equal(new[] { true, true, false, false }, teams.homePlayers);
        }

        [Fact]
        public void TeamsOutsideZeroToSevenHaveNoNameOrColour()
        {
            TeamSelect teams = new TeamSelect();
            // Indexes outside 0 to 7 give White and the name Error; 7 is still a valid team.
            Assert.Equal(Color.White, teams.getTeamColor(8));
            Assert.Equal("Error", teams.getTeamName(-1));
            Assert.Equal("Binkies", teams.getTeamName(7));

            Stats stats = new Stats();
            // After the call with 8 the names stay Cranks and Pounders and the home colour
            // Firebrick, so index 8 does not write Error or White into Stats.
            stats.getTeamInfo(0, 1);
            stats.getTeamInfo(8, 3);
            Assert.Equal(new[] { "Cranks", "Pounders" }, new[] { stats.homeName, stats.awayName });
            Assert.Equal(Color.Firebrick, stats.homeColor);
        }

        [Fact]
        public void HitNeedsContactAnActiveHitAndATargetInControl()
        {
            Stats stats = new Stats();
            Puck puck = new Puck();
            Skater hitter = new Skater(0, true);
            // The hitter gets the bank and cue Game1 would give a skater before personCollision
            // runs.
            hitter.blockeyBank = TestGame.BlockeyBank();
            hitter.cue = hitter.blockeyBank.GetCue("whoosh");
            Skater target = new Skater(2, false);
            // Each setPosition is followed by setCollisionRect so the rectangle matches the new
            // spot. At 500 apart, even an active hit counts nothing.
            hitter.setPosition(0, 400);
            hitter.setCollisionRect();
            target.setPosition(500, 400);
            target.setCollisionRect();
            hitter.resetHitTimer(true);
            hitter.personCollision(target, puck, stats);
            Assert.Equal(0, stats.hits[0]);

            // At 40 apart the two touch, but with the hit timer off there is no hit.
            target.setPosition(40, 400);
            target.setCollisionRect();
            hitter.resetHitTimer(false);
            hitter.personCollision(target, puck, stats);
            Assert.Equal(0, stats.hits[0]);

            // The hit is active, but the target's ouch timer is on, so there is still no hit.
            hitter.resetHitTimer(true);
            target.resetOuchTimer(true);
            hitter.personCollision(target, puck, stats);
            Assert.Equal(0, stats.hits[0]);

            // With every condition met and the target holding the puck, one hit counts. The target
            // is thrown at 19.5, 1.5 times the hitter's 13 here, the puck is freed and the hitter
            // stops hitting.
            target.resetOuchTimer(false);
            hitter.setSpeed(13);
            hitter.setDirection(1, 0);
            puck.setControllingSkaterID(2);
            hitter.personCollision(target, puck, stats);
            Assert.Equal(1, stats.hits[0]);
            Assert.Equal(19.5f, target.getSpeed());
            Assert.True(puck.isFree());
            Assert.False(hitter.isHitting());
        }

        [Fact]
        public void GoalieContactCountsOneSave()
        {
            Stats stats = new Stats();
            Goalie goalie = new Goalie(true);
            goalie.setCollisionRect();
            Puck puck = new Puck();
            // The puck is placed 20 up and 20 left of the goalie's centre, moving along -X at 2.
            puck.setPosition(goalie.getCollistionRect().Center.X - 20, goalie.getCollistionRect().Center.Y - 20);
            puck.setCollisionRect();
            puck.setDirection(-1, 0);
            puck.setSpeed(2);

            // With true as the last argument, no save is counted.
            puck.goalieCollision(goalie, stats, true);
            Assert.Equal(0, stats.saves[0]);
            // isSavingPuck is cleared by hand. The two calls that follow count one save, not two,
            // and send the puck back along +X at 7.
            goalie.isSavingPuck = false;
            puck.goalieCollision(goalie, stats, false);
            puck.goalieCollision(goalie, stats, false);
            Assert.Equal(1, stats.saves[0]);
            Assert.Equal(new Vector2(1, 0), puck.getDirection());
            Assert.Equal(7f, puck.getSpeed());

            // Once the puck is moved away from the goalie, a call clears isSavingPuck.
            puck.setPosition(0, 0);
            puck.setCollisionRect();
            puck.goalieCollision(goalie, stats, false);
            Assert.False(goalie.isSavingPuck);
        }

        [Fact]
        public void RinkKeepsThingsInsideAndGoalsKeepThemOut()
        {
            // The rink's top edge lies at Y 200. A box spanning Y 190 to 230 crosses it and
            // touches, while a box wholly inside does not. The goal touches a box that overlaps
            // its left side.
            Immoveable rink = new Immoveable(new Vector2(-750, 200), 600, 1500, 0, Immoveable.ImmoveableType.Rink);
            Immoveable goal = new Immoveable(new Vector2(650, 350), 300, 100, 0, Immoveable.ImmoveableType.AwayGoal);
            Rectangle inside = new Rectangle(0, 400, 40, 40);
            Rectangle acrossTop = new Rectangle(0, 190, 40, 40);
            Assert.False(rink.isTouching(inside));
            Assert.True(rink.isTouching(acrossTop));
            Assert.False(goal.isTouching(inside));
            Assert.True(goal.isTouching(new Rectangle(640, 400, 40, 40)));

            Puck puck = new Puck();
            puck.blockeyBank = TestGame.BlockeyBank();
            puck.setPosition(0, 190);
            puck.setCollisionRect();
            puck.setDirection(0.6f, -0.8f);
            puck.setSpeed(5);
            // With true, a puck crossing the top edge while moving up has its Y direction flipped
            // and ends at Y 194, one step of 0.8 × 5 from 190. With false its direction is kept.
            puck.rinkCollision(rink, true);
            Assert.Equal(new Vector2(0.6f, 0.8f), puck.getDirection());
            Assert.Equal(194, puck.getPosition().Y);

            puck.setDirection(0.6f, -0.8f);
            puck.rinkCollision(rink, false);
            Assert.Equal(new Vector2(0.6f, -0.8f), puck.getDirection());
        }

        [Fact]
        public void CameraStaysWithinTheRinkLimits()
        {
            // GetUninitializedObject skips the constructor, so only the three fields set here hold
            // values and every other field is at its default.
            Camera2D camera = (Camera2D)RuntimeHelpers.GetUninitializedObject(typeof(Camera2D));
            TestGame.Set(camera, "_viewportWidth", 1280f);
            TestGame.Set(camera, "_viewportHeight", 720f);
            TestGame.Set(camera, "_moveSpeed", 1.5f);
            // One-second steps toward targets far up-left and far down-right give offsets of (800,
            // 50) and (400, -150), the camera's limits for this 1280 by 720 view.
            camera.Update(Elapsed(1), new Vector2(-5000, -5000));
            Assert.Equal(new Vector2(800, 50), camera.Transform(Vector2.Zero));
            camera.Update(Elapsed(1), new Vector2(5000, 5000));
            Assert.Equal(new Vector2(400, -150), camera.Transform(Vector2.Zero));
            // After reset, a rectangle at (0, 40) maps to (640, 0): shifted right by half the 1280
            // width and up by 40.
            camera.reset();
            Assert.Equal(new Rectangle(640, 0, 10, 10), camera.Transform(new Rectangle(0, 40, 10, 10)));
        }

        [Fact]
        public void MenuOptionsKeepTheirOrder()
        {
            // Options and their details keep the order they were added in, and optionLength counts
            // them.
            MenuSection section = new MenuSection(0, "Main Menu");
            section.addOption("Start Game", "one");
            section.addOption("Options", "two");
            section.addOption("Exit", "three");
            Assert.Equal(3, section.optionLength);
            Assert.Equal(new[] { "Start Game", "Options", "Exit" }, section.options);
            Assert.Equal(new[] { "one", "two", "three" }, section.optionsDetail);
        }
    }
}
