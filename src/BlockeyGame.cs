/*
 * Runs one Blockey hockey match with four skaters, two goalies, a referee, the puck, the rink and
 * two goals, moving them through introduction, faceoff, play, goal celebration, intermission,
 * conclusion and pause. Each frame updateBlockey refreshes collision rectangles and depths,
 * derives the state from four count-up timers, then runs that state's branch. drawBlockey paints
 * the state's overlay, the scene and a full-screen fade square. A timer held past its limit marks
 * its phase inactive, and zeroing it starts that phase. Textures, fonts, sound banks and the
 * camera come from outside and must be set before createNewGame and the first update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Blockey
{
  internal class BlockeyGame
  {
    /// <summary>
    /// Length in seconds of the goal sequence on scoreTimer. The celebration runs while the timer
    /// is below SCORE_TIME - 1 and the last second is the faceoff, so setting the timer to
    /// SCORE_TIME - 1 enters a faceoff directly.
    /// </summary>
    private const float SCORE_TIME = 5.0f;
    /// <summary>
    /// Seconds on breakTimer for a regular intermission; after the final period the conclusion
    /// takes over at 4 seconds instead.
    /// </summary>
    private const float BREAK_TIME = 6.0f;
    /// <summary>
    /// Seconds on introTimer for the opening sequence; pressing A on any pad jumps the timer to
    /// 6.4.
    /// </summary>
    private const float INTRO_TIME = 8.0f;
    /// <summary>
    /// Seconds on afterTimer before the conclusion ends by itself and the state becomes None.
    /// </summary>
    private const float AFTER_TIME = 60.0f;
    /// <summary>
    /// Clock values at or above this many seconds are shown on the board as 1:30 and hide the
    /// zoomed clock.
    /// </summary>
    private const float CLOCK_TIME = 90.0f;
    

    /// <summary>
    /// Recomputed from the timers at the start of every update unless Paused; None is set only when
    /// the match is left, through Exit, the conclusion buttons or its timeout.
    /// </summary>
    public BlockeyState blockeyState = BlockeyState.Introduction;
    /// <summary>
    /// Static, so shared by every instance; this class only gives it its starting value.
    /// </summary>
    public static Difficulty difficulty = Difficulty.Easy;

    /// <summary>
    /// Indexes 0 and 1 start on the home team and 2 and 3 away; createNewGame can reassign teams,
    /// and each index also maps to controller One to Four.
    /// </summary>
    private Skater[] skater;
    private Puck puck;
    private Goalie[] goalie;
    private Reff reff;
    private Immoveable rink;
    /// <summary>
    /// goal[0] is the home goal at x -750 and goal[1] the away goal at x 650; goalie[i] is always
    /// tested against goal[i].
    /// </summary>
    private Immoveable[] goal;

    public Stats stats;

    /// <summary>
    /// Never created in this class; it must be assigned before createNewGame, which calls reset on
    /// it.
    /// </summary>
    public Camera2D camera;

    

    //game textures 
    private Texture2D homeSkaterTexture, homeGoalieTexture, awaySkaterTexture, awayGoalieTexture;
    private Texture2D reffTexture, puckTexture;
    private Texture2D rinkTexture, boardTexture, goalTexture;
    private Texture2D indicatorTexture;
    private Texture2D blackSquareTexture;
    /// <summary>
    /// Public because setTextures does not set them; the end screen and the controls panel draw
    /// them.
    /// </summary>
    public Texture2D buttonTexture, controlsTexture;

    private SpriteFont font;
    /// <summary>
    /// Also assigned from outside; the scoreboard and zoomed clock draw with it while their text
    /// sizes are still measured with font.
    /// </summary>
    public SpriteFont scoreboardFont;
    private int screenWidth;
    private int screenHeight;

    //timers for various game states
    private float scoreTimer = SCORE_TIME + 5.0f;
    /// <summary>
    /// Starts past BREAK_TIME like scoreTimer above it, so Intermission is not selected before a
    /// match is set up.
    /// </summary>
    private float breakTimer = BREAK_TIME + 4.0f;
    /// <summary>
    /// Zero at construction, so the state selection already picks Introduction on the first update.
    /// </summary>
    private float introTimer = 0;
    /// <summary>
    /// createNewGame overwrites this with AFTER_TIME + 1 before any match runs.
    /// </summary>
    private float afterTimer = 32.0f;
    /// <summary>
    /// Grows by 0.5 per introduction frame and pans the camera down from y -200.
    /// </summary>
    private float introSlide;

    //fade effect for nice transitions between states
    private Byte fadeOut = 250;
    /// <summary>
    /// fadeOut above is the alpha of the black full-screen square. Out raises it by 10 per frame
    /// and In lowers it, and reaching 255 or 0 sets the status back to Stopped.
    /// </summary>
    private FadingStatus fadingStatus = FadingStatus.Stopped;

    //enum to show what state the game is in
    public enum BlockeyState { Playing, Paused, Introduction, Goal_Is_Scored, Faceoff, Intermission, Conclusion, None };

    public enum Difficulty { Practice, Easy, Normal, Hard };

    public enum FadingStatus { Out, In, Stopped };

    /// <summary>
    /// Both banks are assigned from outside; cues are fetched from them by name each time a new
    /// sound starts.
    /// </summary>
    public SoundBank gameBank;
    public SoundBank musicBank;
    /// <summary>
    /// Background track of the current phase; it is paused, resumed or replaced by name depending
    /// on the state.
    /// </summary>
    private Cue musicCue;
    /// <summary>
    /// Crowd cue for play, either "tune" or "clap"; it is paused with the menu and resumed during
    /// play.
    /// </summary>
    private Cue tuneCue;

    
    //pausing
    private  int pausedIndex;
    /// <summary>
    /// Previous and current snapshots let the pause menu react only to the frame a button goes
    /// down, so a held button moves the cursor once.
    /// </summary>
    private GamePadState previousPauseGPS, currentPauseGPS;
    private KeyboardState previousPauseKBS, currentPauseKBS;
    /// <summary>
    /// Menu row: 0 Resume, 1 Controls, 2 Stats, 3 Exit; it wraps at both ends.
    /// </summary>
    private int pauseSpot; //continue or exit?
    private   bool showStats;
    private  bool showControls;

    //intro and conclusion
    private  double leftRadians;
    /// <summary>
    /// drawLights advances the left angle by pi/60 and the right one by -pi/60 on each draw and
    /// wraps both back into 0 to 2 pi.
    /// </summary>
    private  double rightRadians = Math.PI;
    /// <summary>
    /// Each sparkle stores its screen X and Y and its rotation in Z.
    /// </summary>
    private  Vector3[] sparkles = new Vector3[40];
    /// <summary>
    /// Slide offset in pixels for the team-name banners in drawNames.
    /// </summary>
    private  int xNames;
    /// <summary>
    /// Lets the name banners play a single pass per introduction.
    /// </summary>
    private  bool showNames;

    //end
    private int xScore;

    //-------------------------------------------------

    public BlockeyGame(int width, int height)
    {
      // Width and height are screen pixels and size every overlay panel.
      screenHeight = height;
      screenWidth = width;

      //set up all the sprites
      skater = new Skater[4];
      // The second argument is the starting team flag; createNewGame later sets users and teams
      // again.
      skater[0] = new Skater(0, true);
      skater[1] = new Skater(1, true);

      skater[2] = new Skater(2, false);
      skater[3] = new Skater(3, false);

      goalie = new Goalie[2];
      goal = new Immoveable[2];

      goalie[0] = new Goalie(true);
      goalie[1] = new Goalie(false);

      // Both goals share y 350; the second is drawn flipped horizontally.
      goal[0] = new Immoveable(new Vector2(-750, 350), 300, 100, 0.20f, Immoveable.ImmoveableType.HomeGoal);
      goal[1] = new Immoveable(new Vector2(650, 350), 300, 100, 0.20f, Immoveable.ImmoveableType.AwayGoal);

      puck = new Puck();
      // Centered now so the puck has a valid position before the first faceoff.
      puck.resetToCenter();

      reff = new Reff();

      // The rink starts at x -750 like the home goal; every world position goes through
      // camera.Transform when drawn.
      rink = new Immoveable(new Vector2(-750, 200), 600, 1500, 0.01f, Immoveable.ImmoveableType.Rink);
      
      

      //game data
      stats = new Stats();
    }

    /// <summary>
    /// Every skater, the puck, both goalies and the referee get the same bank, but each fetches its
    /// own "whoosh" cue, so the objects do not share one cue instance.
    /// </summary>
    public void setSounds(SoundBank bank)
    {
      for(int i = 0; i < 4; i++)
      {
        skater[i].blockeyBank = bank;
        skater[i].cue = skater[i].blockeyBank.GetCue("whoosh");
      }

      puck.blockeyBank = bank;
      puck.cue = puck.blockeyBank.GetCue("whoosh");

      goalie[0].blockeyBank = bank;
      goalie[0].cue = goalie[0].blockeyBank.GetCue("whoosh");

      goalie[1].blockeyBank = bank;
      goalie[1].cue = goalie[1].blockeyBank.GetCue("whoosh");

      reff.blockeyBank = bank;
      reff.cue = reff.blockeyBank.GetCue("whoosh");
    }

    

    //takes in info about which players are active
    //sets up a new match, with all players on a team
    public void createNewGame(bool[] playersActive, bool[] homePlayer)
    {
      // Fresh cues from both banks, which must already be assigned.
      musicCue = musicBank.GetCue("Intro");
      tuneCue = gameBank.GetCue("tune");

      // Only introTimer is zeroed; the other three are parked past their limits, so the next
      // update selects Introduction.
      resetIntroTimer(true);
      resetScoreTimer(false);
      resetBreakTimer(false);
      resetAfterTimer(false);

      camera.reset();
      blockeyState = BlockeyState.Introduction;

      stats.resetStats();

      resetScoreTimer(false);

      int homeCount = 0;
      for (int i = 0; i < 4; i++)
      {
        // Index i maps straight to a controller: playersActive[0] becomes One, playersActive[3]
        // becomes Four, and inactive slots become AI. Both arrays need at least four entries.
        if (playersActive[i]) 
        {
          switch (i)
          {
            case 0:
              {
                skater[i].setUser(Person.UserControlled.One);
                break;
              }
            case 1:
              {
                skater[i].setUser(Person.UserControlled.Two);
                break;
              }
            case 2:
              {
                skater[i].setUser(Person.UserControlled.Three);
                break;
              }
            case 3:
              {
                skater[i].setUser(Person.UserControlled.Four);
                break;
              }
          }
        }
        else
          skater[i].setUser(Person.UserControlled.AI);

        // Team membership is read for each index on its own from homePlayer.
        if (homePlayer[i])
        {
          skater[i].setHomeTeam(true);
          homeCount++;
        }
        else
        {
          skater[i].setHomeTeam(false);
        }
        // Every skater and goalie is reset after this index's user and team are set.
        for (int j = 0; j < skater.Length; j++)
        {
          skater[j].resetSkater();
        }
        for (int j = 0; j < goalie.Length; j++)
        {
          goalie[j].resetGoalie();
        }
      } 
    }

    //just switch with a teammate if you don't want to move yourself
    private int getTeammateNumber(int i)
    {
      // Returns the lowest other index with the same team flag, or -1 when the skater has no
      // teammate; callers use the result directly as a skater index.
      for (int j = 0; j < 4; j++)
      {
        if (i != j && skater[i].isOnHomeTeam() == skater[j].isOnHomeTeam())
        {
          return j;
        }
      }
      return -1;
    }

    /// <summary>
    /// Returns 0 when the skater's team flag matches goalie[0]'s and 1 otherwise; the result picks
    /// the goalie handed to a skater's getAI.
    /// </summary>
    private int getEnemyGoalie(int i)
    {
      if (skater[i].isOnHomeTeam() == goalie[0].isOnHomeTeam())
        return 0;
      else
        return 1;
    }

    private void switchPlayers(int i)
    {
      // Runs right after a skater may have picked up the puck: if the carrier is AI, it takes its
      // teammate's controller and the teammate becomes AI, so a human on that team ends up
      // steering the carrier.
      if (skater[i].getID() == puck.getControllingSkaterID() && skater[i].getUser() == Person.UserControlled.AI)
      {
        int index = getTeammateNumber(i);
        skater[i].setUser(skater[index].getUser());
        skater[index].setUser(Person.UserControlled.AI);
      }
    }

    /// <summary>
    /// Called once per frame. Collision rectangles, stick positions and depths are refreshed for
    /// every person and the puck before any state logic uses them.
    /// </summary>
    public void updateBlockey(GameTime gameTime)
    {
      //update sprite definitions so can do collision detection...
      for (int i = 0; i < 4; i++)
      {
        skater[i].setCollisionRect();
        skater[i].checkWhereStickIs();
        skater[i].setZPosition();
      }
      for (int i = 0; i < 2; i++)
      {
        goalie[i].setCollisionRect();
        goalie[i].checkWhereStickIs();
        goalie[i].setZPosition();
      }

      reff.setCollisionRect();
      reff.setZPosition();
      puck.setCollisionRect();


      //check if someone wants to pause
      if (blockeyState == BlockeyState.Playing)
      {
        // Pause is checked only in normal play; Start during the intro, a goal or a break is
        // ignored here.
        checkForPause();
      }

      if (blockeyState != BlockeyState.Paused)
      {
        // Timers are checked in priority order: goal, break, intro, after. Example: a goal zeroes
        // scoreTimer, and 0 is below SCORE_TIME - 1 = 4, so Goal_Is_Scored; from 4 to 5 it is
        // Faceoff; once past 5, with the other timers parked, Playing.
        if (breakTimer > BREAK_TIME && scoreTimer > SCORE_TIME && introTimer > INTRO_TIME && afterTimer > AFTER_TIME)
          blockeyState = BlockeyState.Playing;
        else if (scoreTimer <= SCORE_TIME)
        {
          if (scoreTimer < SCORE_TIME - 1.0f)
            blockeyState = BlockeyState.Goal_Is_Scored;
          else
            blockeyState = BlockeyState.Faceoff;
        }
        else if (breakTimer <= BREAK_TIME)
          blockeyState = BlockeyState.Intermission;
        else if (introTimer <= INTRO_TIME)
          blockeyState = BlockeyState.Introduction;
        else if (afterTimer <= AFTER_TIME)
          blockeyState = BlockeyState.Conclusion;
      }

      switch (blockeyState)
      {
        //playing state - normal non-stoppage gameplay
        case BlockeyState.Playing:
          {
            //update various stat state timers
            stats.updateStatTimers(gameTime);

            //music cue shenanigans
            if (musicCue.IsPaused || !musicCue.IsPlaying)
            {
              // A cue paused by the menu is resumed; one that has finished or never started is
              // replaced by a newly fetched main track rather than replayed.
              if (musicCue.IsPaused)
                musicCue.Resume();
              else
              {
                musicCue = musicBank.GetCue("RockonChicagoMain");
                musicCue.Play();
              }
            }
            if (tuneCue.IsPaused && tuneCue.IsPaused) 
              tuneCue.Resume();

            //see if anything is supposed to move AI and update their position...
            for (int i = 0; i < 4; i++)
            {
              // AI skaters steer from their teammate, the puck and the goalie chosen by
              // getEnemyGoalie; human skaters read their controller.
              if (skater[i].isAI())
              {
                skater[i].getAI(skater[getTeammateNumber(i)], puck, goalie[getEnemyGoalie(i)]);
              }
              else
              {
                skater[i].getInput();
              }

              //actually perform the movement and other skater id tasks...
              skater[i].updateSkater(gameTime, skater[getTeammateNumber(i)], puck, false);

            }


            //update to puck to do stuff like item and physics handling 
            if (puck.isFree())
            {
              // A free puck runs its own motion; a held puck follows the skater at the index it
              // reports as controlling, which relies on IDs matching array indexes as the
              // constructor sets them.
              puck.updatePuck();
            }
            else
            {
              puck.moveWithOwner(skater[puck.getControllingSkaterID()]);
            }

            //update goalid for ai stuff, facing direction, and check how frozen thare
            for (int i = 0; i < 2; i++)
            {
              // Goalies run AI only while controlled, but updateGoalie runs for both every frame.
              if (goalie[i].isGoalieControlled())
              {
                goalie[i].getAI(puck);
              }
              goalie[i].updateGoalie(gameTime);
            }

            //reff update sure is bad
            if (reff.isMovingControlled())
            {
              if (reff.isAngry())
              {
                // An angry referee receives the position of the skater it is angry at as its
                // second argument; otherwise it receives Vector2.Zero.
                reff.getAI(puck, skater[reff.getPlayerAngryAt()].getPosition());
              }
              else
              {
                reff.getAI(puck, Vector2.Zero);
              }
            }
            reff.updateReff(gameTime);


            /////////////////////////////////////// -COLLISIONADVENTURES
            checkPuckCollision();
            // Collisions come after all movement; checkPuckCollision also awards goals through
            // addScore, which zeroes scoreTimer and makes the next update select Goal_Is_Scored.
            checkSkaterCollision();


            //walls
            reff.rinkCollision(rink, reff.isMovingFreely());

            //goals
            reff.goalCollision(goal[0]);
            reff.goalCollision(goal[1]);

            // Crowd cues follow the clock. In period 1 "tune" starts while seconds are between 40
            // and 47 and nothing is playing; in period 2 "clap" plays in the 40 to 50 second
            // window, capped at four plays by stats.claps.
            if (stats.Period == 1)
            {
              if (stats.getSeconds() > 40.0f && stats.getSeconds() < 47.0f && tuneCue.IsPlaying == false)
              {
                tuneCue = gameBank.GetCue("tune");
                tuneCue.Play();
              }
            }
            else if (stats.Period == 2)
            {
              if (stats.getSeconds() > 40.0f && stats.getSeconds() < 50.0f && tuneCue.IsPlaying == false && stats.claps < 4)
              {
                tuneCue = gameBank.GetCue("clap");
                tuneCue.Play();
                stats.claps++;
              }
            }

            //is it time to switch out of playing mode and switch to break in the action, old chap?
            if (stats.getSeconds() == 0.0f && stats.getMinutes() == 0.0f)
            {
              // When the clock reads 0:00, resetBreakTimer(true) zeroes breakTimer and increments
              // Period, so the next update selects Intermission.
              resetBreakTimer(true);
              gameBank.PlayCue("whistle");
              musicCue.Pause();
            }

            // Leftover darkness from a transition fades back in during play.
            if (fadeOut > 0)
              fadingStatus = FadingStatus.In;


            // The camera follows the puck with a 20, 20 offset.
            camera.Update(gameTime, puck.getPosition() + new Vector2(20, 20));
          }
          break;

        //pause when player wants something else - stop all gameplay 
        case BlockeyState.Paused:
          {
            // Menu input runs while paused, and both cues are paused every frame; the Playing
            // branch resumes them.
            pausedUpdate();

            if (musicCue.IsPlaying)
              musicCue.Pause();
            if (tuneCue.IsPlaying)
              tuneCue.Pause();
          }
          break;

        //score is marked - yay
        case BlockeyState.Goal_Is_Scored:
          {
            // scoreTimer is exactly 0 only on the first celebration frame, because addScore zeroes
            // it and the line below adds elapsed time. The cheer and horn therefore play once per
            // goal, and the cheer cue is named "cheer" followed by stats.cheerNumber.
            if (scoreTimer <= 0.0f)
            {
              string cheer = "cheer" + stats.cheerNumber.ToString();
              gameBank.PlayCue(cheer);
              gameBank.PlayCue("horn");
            }

            scoreTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            stats.updateStatTimers(gameTime);

            // At pi/60 radians per update the goal lights make a full turn every 120 updates.
            stats.goalLights += (float)Math.PI / 60.0f;

            //skater ai gets IDLE
            for (int i = 0; i < 4; i++)
            {
              // Only the scorer, the last skater to control the puck, keeps reading input; every
              // skater updates with its last argument true.
              if (i == puck.getLastControllingSkaterID())
                skater[i].getInput();
              // The teammate lookup assumes each skater has a teammate, as in the Playing branch.
              skater[i].updateSkater(gameTime, skater[getTeammateNumber(i)], puck, true);
            }

            //update to puck to do stuff like item and physics handling              
            puck.updatePuck();


            //update goalid for ai stuff, facing direction, and check how frozen thare
            for (int i = 0; i < 2; i++)
            {
              // Controlled goalies are held still with a zero direction.
              if (goalie[i].isGoalieControlled())
              {
                //GOALIES LIE TOO
                goalie[i].setDirection(Vector2.Zero);
              }
              goalie[i].updateGoalie(gameTime);

            }

            if (reff.isMovingControlled())
            {
              reff.getAI(puck, Vector2.Zero);
            }
            // The referee is drawn toward the puck with a zero second argument whenever its
            // movement is controlled.
            reff.updateReff(gameTime);

            ////*************************************************

            //walls
            puck.rinkCollision(rink, true);

            for (int i = 0; i < 4; i++)
            {
              // checkPuckCollision is not called here, so the puck cannot be picked up or score
              // again; boards, goal frames, hits and referee contact are still handled.
              skater[i].rinkCollision(rink, skater[i].isMovingFreely());

              skater[i].goalCollision(goal[0]);
              skater[i].goalCollision(goal[1]);

              // still can hit people...
              for (int j = 0; j < 4; j++)
              {
                if (skater[i].isHitting() && i != j)
                {
                  skater[i].personCollision(skater[j], puck, stats);
                }
              }
              skater[i].touchedReff(reff);
            }


            reff.rinkCollision(rink, reff.isMovingFreely());

            // Brings back music paused earlier by the menu.
            if (musicCue.IsPaused)
              musicCue.Resume();

            // Once scoreTimer passes 3.75 s the camera snaps to its reset view for the faceoff;
            // before that it follows the scorer with a 25, 90 offset.
            if (scoreTimer > SCORE_TIME - 1.25f)
            {
              camera.reset();
            }
            else
            {
              camera.Update(gameTime, skater[puck.getLastControllingSkaterID()].getPosition() + new Vector2(25,90));
            }

            // The fade out starts once as the timer crosses 3.0 s; the 0.1 s window and the
            // Stopped check keep it from restarting.
            if (fadingStatus == FadingStatus.Stopped && scoreTimer > SCORE_TIME - 2.0f && scoreTimer < SCORE_TIME - 1.9f)
              fadingStatus = FadingStatus.Out;
          }
          break;

        //period is over and it's time for a break in the action...
        case BlockeyState.Intermission:
          {
            // breakTimer is exactly 0 only on the first frame after resetBreakTimer(true), so the
            // intermission track starts once.
            if (breakTimer == 0.0f)
            {
              if (musicCue.IsPlaying)
                musicCue.Pause();

              musicCue = musicBank.GetCue("Intermission");
              musicCue.Play();
            }

            breakTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            //teammates get to move - but you don't listen to your stick...
            for (int i = 0; i < 4; i++)
            {
              // Skaters get neither getInput nor getAI here, so they move only as updateSkater
              // moves them from their current state.
              skater[i].updateSkater(gameTime, skater[getTeammateNumber(i)], puck, false);
            }
            
            //goalies lie too
            for (int i = 0; i < 2; i++)
            {
              // Goalies are held still for the whole break.
              goalie[i].setDirection(Vector2.Zero);
              goalie[i].updateGoalie(gameTime);
            }

            //reff update sure is bad
            if (reff.isMovingControlled())
            {
              if (reff.isAngry())
              {
                reff.getAI(puck, skater[reff.getPlayerAngryAt()].getPosition());
              }
              else
              {
                reff.getAI(puck, Vector2.Zero);
              }
            }
            reff.updateReff(gameTime);

            /////////////////////////////////////// -COLLISIONADVENTURES
            checkPuckCollision();
            checkSkaterCollision();

            //walls
            reff.rinkCollision(rink, reff.isMovingFreely());

            //goals
            reff.goalCollision(goal[0]);
            reff.goalCollision(goal[1]);

            // Same restart pattern as in Playing, using the intermission track.
            if (!musicCue.IsPlaying || musicCue.IsPaused)
            {
              if (musicCue.IsPaused)
                musicCue.Resume();
              else
              {
                musicCue = musicBank.GetCue("Intermission");
                musicCue.Play();
              }
            }
            // About 0.2 s before the break ends, the clock and camera are reset. The window is 0.1
            // s wide and may span several frames, so these resets can repeat.
            if (breakTimer > BREAK_TIME - 0.2f && breakTimer < BREAK_TIME - 0.1f)
            {
              stats.resetTime();
              camera.reset();
            }

            // After the third period Period is already 4, so 4 s into that break the match ends:
            // afterTimer is zeroed, breakTimer is parked and the sparkles are scattered.
            // Otherwise, after BREAK_TIME the faceoff starts with scoreTimer at SCORE_TIME - 1 =
            // 4.
            if (stats.Period > 3 && breakTimer > 4.0f)
            {
              resetAfterTimer(true);
              blockeyState = BlockeyState.Conclusion;
              resetBreakTimer(false);
              resetSparkles();
            }
            else if (breakTimer > BREAK_TIME)
            {
              blockeyState = BlockeyState.Faceoff;
              scoreTimer = SCORE_TIME - 1;
              if (musicCue.IsPlaying)
                musicCue.Stop(AudioStopOptions.AsAuthored);
            }

            // A regular break fades out 0.9 s before its end; after the final period no fade is
            // started here, because the conclusion begins at 4 s.
            if (fadingStatus == FadingStatus.Stopped && breakTimer > BREAK_TIME - 0.9f && breakTimer < BREAK_TIME - 0.8f && stats.Period < 4)
              fadingStatus = FadingStatus.Out;

          }
          break;

        //puck drop after a goal or a break in the action...
        case BlockeyState.Faceoff:
          {
            //update various stat state timers
            stats.updateStatTimers(gameTime);

            // scoreTimer climbs from 4 toward 5, at which point the selector returns to Playing.
            scoreTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;


            // Restarts the main track if the intro or intermission music has ended.
            if (!musicCue.IsPlaying || musicCue.IsPaused)
            {
              if (musicCue.IsPaused)
                musicCue.Resume();
              else
              {
                musicCue = musicBank.GetCue("RockonChicagoMain");
                musicCue.Play();
              }
            }

            // While scoreTimer is at most 4.04, the puck, skaters and goalies are re-placed every
            // frame, covering the first frames of a faceoff entered at exactly 4.
            if (scoreTimer <= SCORE_TIME - 0.96f)
            {
              resetSkatersAndPuck();
            }

            // The window is one frame's elapsed time wide, so only the frame that crosses 4.6 s
            // blows the whistle.
            if (scoreTimer > SCORE_TIME - 0.4f && scoreTimer < SCORE_TIME - 0.4f + gameTime.ElapsedGameTime.TotalSeconds)
            {
              gameBank.PlayCue("whistle");
            }

            // Fades in whatever darkness the previous phase left.
            if (fadeOut > 0)
              fadingStatus = FadingStatus.In;
          }
          break;

        //intro shots of game - players sliding into position, etc.
        case BlockeyState.Introduction:
          {

            // First intro frame: home skaters go to x -250 and away skaters to x 200, stacked 250
            // units upward from y 200 in team order; away skaters begin their waypoint cycle at 4.
            if (introTimer == 0.0f)
            {
              fadingStatus = FadingStatus.Stopped;

              // Local counters, separate from the one in createNewGame, used only to stack each
              // team's skaters.
              int homeCount = 0;
              int awayCount = 0;
              for (int i = 0; i < 4; i++)
              {
                if (skater[i].isOnHomeTeam())
                {
                  skater[i].setPosition(new Vector2(-250, 200 + homeCount * -250));
                  homeCount++;
                }
                else
                {
                  skater[i].setPosition(new Vector2(200, 200 + awayCount * -250));
                  skater[i].point = 4;
                  awayCount++;
                }
              }
              introSlide = 0.0f;
            }

            // Starts the closing fade once the timer is between 6.4 and 6.5 s.
            if (introTimer > 6.4f && introTimer < 6.5f)
              fadingStatus = FadingStatus.Out;

            // The loop condition stops polling once introTimer reaches 6.4, so a held A cannot
            // keep pulling it back; A on any pad jumps straight to the fade-out moment.
            for (PlayerIndex iPlayer = PlayerIndex.One; iPlayer <= PlayerIndex.Four && introTimer < 6.4f; iPlayer++)
            {
              GamePadState gps = GamePad.GetState(iPlayer);
              if (gps.IsButtonDown(Buttons.A))
              {
                introTimer = 6.4f;
              }
            }

            introTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (!musicCue.IsPlaying || musicCue.IsPaused)
            {
              if (musicCue.IsPaused)
                musicCue.Resume();
              else
              {
                musicCue = musicBank.GetCue("Intro");
                musicCue.Play();
              }
            }

            // Until 7.25 s skaters circle four 20 by 20 waypoints at speed 5. Home skaters step 1
            // to 2 to 3 to 4 and back to 1, away skaters step backwards, and away waypoints mirror
            // X so the teams circle opposite halves.
            if (introTimer < 7.25f)
            {
              Rectangle one = new Rectangle(-200, 750, 20, 20);
              Rectangle two = new Rectangle(-600, 650, 20, 20);
              Rectangle three = new Rectangle(-500, 350, 20, 20);
              Rectangle four = new Rectangle(-100, 300, 20, 20);

              //see if anything is supposed to move AI and update their position...
              for (int i = 0; i < 4; i++)
              {
                // Waypoint one is also the fallback when point is outside 1 to 4.
                Rectangle r = one;

                if (skater[i].point == 1)
                  r = one;
                else if (skater[i].point == 2)
                  r = two;
                else if (skater[i].point == 3)
                  r = three;
                else if (skater[i].point == 4)
                  r = four;

                if (skater[i].isOnAwayTeam())
                  r.X = r.X * -1;


                // Unit vector from the skater's collision-rectangle center to the waypoint's
                // center.
                Vector2 toMove = new Vector2(r.Center.X - skater[i].getCollistionRect().Center.X, r.Center.Y - skater[i].getCollistionRect().Center.Y);
                toMove.Normalize();

                skater[i].setSpeed(5.0f);
                skater[i].setDirection(toMove);
                skater[i].updateSkater(gameTime, skater[getTeammateNumber(i)], puck, false);

                // Touching the waypoint moves the skater to the next one; the wrap below keeps
                // point within 1 to 4.
                if (r.Intersects(skater[i].getCollistionRect()))
                {
                  if (skater[i].isOnHomeTeam())
                  {
                    skater[i].point += 1;
                  }
                  else
                  {
                    skater[i].point -= 1;
                  }

                  if (skater[i].point > 4)
                    skater[i].point = 1;
                  if (skater[i].point < 1)
                    skater[i].point = 4;
                }
              }

              //actually perform the movement and other skater id tasks...
              reff.getAI(puck, Vector2.Zero);
              reff.updateReff(gameTime);
            }

            // Camera y rises 0.5 per frame from -200, a slow pan over the intro.
            introSlide += 0.5f;

            camera.reset(0, -200 + (int)introSlide);

            // Fade timeline: fully black (255) for the first 0.75 s, fade in between 0.75 and 0.85
            // s, fade out at 6.4 s.
            if (fadingStatus == FadingStatus.Stopped)
            {
              if (introTimer <= 0.75f)
              {
                fadeOut = 255;
              }
              else if (introTimer > 0.75f && introTimer < 0.85f)
              {
                fadingStatus = FadingStatus.In;
              }
              else if (introTimer > 6.4f && introTimer < 6.5f)
              {
                fadingStatus = FadingStatus.Out;
              }
            }

            // The intro hands over to a faceoff by setting scoreTimer to 4, so the selector keeps
            // Faceoff until it passes 5.
            if (introTimer > INTRO_TIME)
            {
              xNames = 0;
              scoreTimer = SCORE_TIME - 1;
              introSlide = 0.0f;
              blockeyState = BlockeyState.Faceoff;
              if (musicCue.IsPlaying)
                musicCue.Stop(AudioStopOptions.AsAuthored);
            }
          }
          break;

        case BlockeyState.Conclusion:
          {
            // afterTimer is exactly 0 only on the first conclusion frame, set by the intermission
            // branch, so the outro track replaces the music once.
            if (afterTimer == 0.0f)
            {
              if (musicCue.IsPlaying)
                musicCue.Pause();

              musicCue = musicBank.GetCue("Outro");
              musicCue.Play();
            }

            afterTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (!musicCue.IsPlaying || musicCue.IsPaused)
            {
              if (musicCue.IsPaused)
                musicCue.Resume();
              else
              {
                musicCue = musicBank.GetCue("Outro");
                musicCue.Play();
              }
            }

            //winners - can move around
            for (int i = 0; i < 4; i++)
            {
              // Buttons are cleared for every skater each frame. Only skaters on the team with the
              // higher score read input and pass true to updateSkater; on a tie no one does.
              skater[i].setButtonPressed(Person.ButtonPressed.None);
              if ((stats.getHomeScore() > stats.getAwayScore() && skater[i].isOnHomeTeam() || stats.getAwayScore() > stats.getHomeScore() && skater[i].isOnAwayTeam()))
              {
                //teammates get to move - but you don't listen to your stick...
                skater[i].getInput();
                skater[i].updateSkater(gameTime, skater[getTeammateNumber(i)], puck, true);
              }
              else
              {
                skater[i].updateSkater(gameTime, skater[getTeammateNumber(i)], puck, false);
              }
            }

            //goalies lie too
            for (int i = 0; i < 2; i++)
            {
              goalie[i].setDirection(Vector2.Zero);
              goalie[i].updateGoalie(gameTime);
            }

            //reff update sure is bad
            if (reff.isMovingControlled())
            {
              if (reff.isAngry())
              {
                reff.getAI(puck, skater[reff.getPlayerAngryAt()].getPosition());
              }
              else
              {
                reff.getAI(puck, Vector2.Zero);
              }
            }
            reff.updateReff(gameTime);



            /////////////////////////////////////// -COLLISIONADVENTURES
            checkPuckCollision();
            checkSkaterCollision();

            //walls
            reff.rinkCollision(rink, reff.isMovingFreely());

            //goals
            reff.goalCollision(goal[0]);
            reff.goalCollision(goal[1]);

            // During the first second it fades in if the screen is still more than slightly dark
            // from the intermission.
            if (afterTimer < 1.0f && fadeOut > 15)
              fadingStatus = FadingStatus.In;

            if (fadingStatus == FadingStatus.Stopped && afterTimer > 58.4f && afterTimer < 58.5f)
              fadingStatus = FadingStatus.Out;

            // After 6 s, A on any pad, checked One to Four, or the F key leaves the match: the
            // state becomes None, Period returns to 1 and xScore is cleared for the next banner.
            if (afterTimer > 6)
            {
              GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
              if (gamePadState.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A))
              {
                xScore = 0;
                stats.Period = 1;
                blockeyState = BlockeyState.None;
                if (musicCue.IsPlaying)
                  musicCue.Stop(AudioStopOptions.AsAuthored);
              }
              else
              {
                gamePadState = GamePad.GetState(PlayerIndex.Two);
                if (gamePadState.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A))
                {
                  xScore = 0;
                  stats.Period = 1;
                  blockeyState = BlockeyState.None;
                  if (musicCue.IsPlaying)
                    musicCue.Stop(AudioStopOptions.AsAuthored);
                }
                else
                {
                  gamePadState = GamePad.GetState(PlayerIndex.Three);
                  if (gamePadState.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A))
                  {
                    xScore = 0;
                    stats.Period = 1;
                    blockeyState = BlockeyState.None;
                    if (musicCue.IsPlaying)
                      musicCue.Stop(AudioStopOptions.AsAuthored);
                  }
                  else
                  {
                    gamePadState = GamePad.GetState(PlayerIndex.Four);
                    if (gamePadState.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A))
                    {
                      xScore = 0;
                      stats.Period = 1;
                      blockeyState = BlockeyState.None;
                      if (musicCue.IsPlaying)
                        musicCue.Stop(AudioStopOptions.AsAuthored);
                    }
                    else
                    {
                      KeyboardState kb = Keyboard.GetState();
                      if (kb.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.F))
                      {
                        xScore = 0;
                        stats.Period = 1;
                        blockeyState = BlockeyState.None;
                        if (musicCue.IsPlaying)
                          musicCue.Stop(AudioStopOptions.AsAuthored);
                      }
                    }
                  }
                }
              }
            }
            // When AFTER_TIME passes, the match is left the same way as with A.
            if (afterTimer > AFTER_TIME)
            {
              xScore = 0;
              stats.Period = 1;
              blockeyState = BlockeyState.None;
              if (musicCue.IsPlaying)
                musicCue.Stop(AudioStopOptions.AsAuthored);
            }

            // Start on any pad or the Y key starts a rematch with the same teams and controllers,
            // repeating createNewGame's resets without reassigning users. It runs after the exit
            // check, so if both are held in one frame the rematch state overrides None.
            if (afterTimer > 6)
            {
              if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Start)
                || GamePad.GetState(PlayerIndex.Two).IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Start)
                || GamePad.GetState(PlayerIndex.Three).IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Start)
                || GamePad.GetState(PlayerIndex.Four).IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Start)
                || Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Y))
              {
                //rematch with the same teams
                xScore = 0;
                stats.Period = 1;
                if (musicCue.IsPlaying)
                  musicCue.Stop(AudioStopOptions.AsAuthored);
                stats.resetStats();
                blockeyState = BlockeyState.Introduction;

                musicCue = musicBank.GetCue("Intro");
                tuneCue = gameBank.GetCue("tune");

                resetIntroTimer(true);
                resetScoreTimer(false);
                resetBreakTimer(false);
                resetAfterTimer(false);

                camera.reset();
                blockeyState = BlockeyState.Introduction;

                stats.resetStats();

                resetScoreTimer(false);
              }
            }
          }
          break;
      }

      //see if it's supposed to be time for end music...
      if (stats.getSeconds() < 8.0f && stats.getSeconds() > 7.9f && stats.getMinutes() <= 0.0f && musicCue.Name != "RockOnChicagoEnd")
      {
        // When the clock passes 7.9 to 8.0 seconds in the final minute, the end track replaces the
        // current one; the name check above keeps it from starting twice.
        if (musicCue.IsPlaying)
          musicCue.Pause();
        musicCue = musicBank.GetCue("RockOnChicagoEnd");
        musicCue.Play();
      }

      //deal with shifting bit display and whether bits are on screen or not...
      if (fadingStatus != FadingStatus.Stopped)
      {
        // fadeOut is a Byte, so with the clamps below each direction takes 25 frames: 0 goes 10,
        // 20 up to 250 and clamps to 255, and 255 goes 245 down to 5 and clamps to 0.
        if (fadingStatus == FadingStatus.Out)
          fadeOut += 10;
        else if (fadingStatus == FadingStatus.In)
          fadeOut -= 10;


        if (fadeOut > 245)
          fadeOut = 255;
        else if (fadeOut < 10)
          fadeOut = 0;

        // Reaching either end returns to Stopped, which is the condition other branches check
        // before starting a new fade.
        if (fadeOut == 255 || fadeOut == 0)
        {
          fadingStatus = FadingStatus.Stopped;
        }
      }
    }


    /// <summary>
    /// Must run inside a SpriteBatch Begin and End supplied from outside. State overlays are drawn
    /// first, but each call's layer depth argument sets how sprites stack.
    /// </summary>
    public void drawBlockey(SpriteBatch sb)
    {
      //handle drawing message screens
      if (blockeyState == BlockeyState.Paused)
      {
        // The stats or controls panel replaces the pause menu while its flag is set.
        if(showStats)
          drawStats(sb);
        else if (showControls)
          drawController(sb);
        else
          drawPause(sb);
      }
      else if (blockeyState == BlockeyState.Goal_Is_Scored)
      {
        drawLights(sb);
        drawScoreUpdate(sb);
        drawGoalLights(sb);
      }
      else if (blockeyState == BlockeyState.Intermission)
      {
        // Period was incremented when the break began, so Period - 1 is the period that just
        // ended; the message disappears 0.9 s before the break ends, when the fade starts.
        if (breakTimer < BREAK_TIME - 0.9f)
          drawMessage(sb, "End of Period " + (stats.Period - 1).ToString());
      }
      else if (blockeyState == BlockeyState.Introduction)
      {
        drawLights(sb);
        drawNames(sb);
      }
      else if (blockeyState == BlockeyState.Conclusion)
      {
        drawEnding(sb);
      }
      //static game state things like the rink and the goals
      sb.Draw(rinkTexture, camera.Transform(rink.getPosition()), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, rink.getZPosition());

      // The boards come from two source regions of one texture: the full 1500-wide strip and a
      // 794-wide center piece, each placed just above the rink's depth.
      sb.Draw(boardTexture, camera.Transform(new Vector2(-750, 0)), new Rectangle(0, 0, 1500, 200), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, rink.getZPosition() + 0.04f);
      sb.Draw(boardTexture, camera.Transform(new Vector2(-794 / 2, 44)), new Rectangle(0, 200, 794, 89), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, rink.getZPosition() + 0.02f);

      // The scoreboard is drawn in world space, so it scrolls with the camera.
      drawOnBoard(sb);

      //animated and moving object
      for (int i = 0; i < 4; i++)
      {
        // shirt marks the scorer during a goal and the winning team at the end; it is passed to
        // the stick position and rotation.
        bool shirt = false;
        if (blockeyState == BlockeyState.Goal_Is_Scored && puck.getLastControllingSkaterID() == i)
        {
          shirt = true;
        }
        else if (blockeyState == BlockeyState.Conclusion && stats.getHomeScore() > stats.getAwayScore() && skater[i].isOnHomeTeam())
        {
          shirt = true;
        }
        else if (blockeyState == BlockeyState.Conclusion && stats.getHomeScore() < stats.getAwayScore() && skater[i].isOnAwayTeam())
        {
          shirt = true;
        }
        // Goalie flag false picks the home or away skater sheet.
        sb.Draw(getSkaterTexture(false, skater[i].isOnHomeTeam()), camera.Transform(skater[i].getDrawingPosition()), skater[i].getSpriteRectangle(), Color.White, skater[i].getDrawingRotation(), Vector2.Zero, 1.0f, SpriteEffects.None, skater[i].getZPosition());
        // Sticks use the fixed source region at 157, 3 of size 25 by 58 on the skater's own sheet.
        sb.Draw(getSkaterTexture(false, skater[i].isOnHomeTeam()), camera.Transform(skater[i].getStickPosition(shirt)), new Rectangle(157, 3, 25, 58), Color.White, skater[i].getStickRotation(shirt), Vector2.Zero, 1.0f, skater[i].getStickFlip(), skater[i].getZPosition());
        sb.Draw(indicatorTexture, camera.Transform(skater[i].getIndicatorPosition()), skater[i].getIndicatorSpriteRectangle(), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, skater[i].getZPosition());
      }

      //on puck shot indicator
      if (puck.isControlled())
      {
        // A small red diamond at the projected shot point; shotLocator returns (0, -200) when no
        // target is found.
        sb.Draw(blackSquareTexture, camera.Transform(shotLocator()), null, Color.Red, (float)Math.PI / 4.0f, Vector2.Zero, 0.05f, SpriteEffects.None, 1.0f);
      }

      //goalies
      for (int i = 0; i < 2; i++)
      {
        sb.Draw(getSkaterTexture(true, goalie[i].isOnHomeTeam()), camera.Transform(goalie[i].getDrawingPosition()), goalie[i].getSpriteRectangle(), Color.White, goalie[i].getDrawingRotation(), Vector2.Zero, 1.0f, SpriteEffects.None, goalie[i].getZPosition());
        // Goalie sticks are drawn 0.01 below the goalie's depth.
        sb.Draw(getSkaterTexture(true, goalie[i].isOnHomeTeam()), camera.Transform(goalie[i].getStickPosition(false)), new Rectangle(157, 3, 25, 58), Color.White, goalie[i].getStickRotation(false), Vector2.Zero, 1.0f, goalie[i].getStickFlip(), goalie[i].getZPosition() - 0.01f);
      }

      sb.Draw(reffTexture, camera.Transform(reff.getDrawingPosition()), reff.getSpriteRectangle(), Color.White, reff.getDrawingRotation(), Vector2.Zero, 1.0f, SpriteEffects.None, reff.getZPosition());

      sb.Draw(goalTexture, camera.Transform(goal[0].getPosition()), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, goal[0].getZPosition());
      sb.Draw(goalTexture, camera.Transform(goal[1].getPosition()), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, goal[1].getZPosition());

      // Goal lamps: black squares at both goal ends, rotated by stats.goalLights around origin
      // 100, 100.
      sb.Draw(blackSquareTexture, camera.Transform(new Rectangle(-750 + 15, 500 - 15, 30, 30)), null, Color.Black, stats.goalLights, new Vector2(100, 100), SpriteEffects.None, goal[0].getZPosition() + 0.01f);
      sb.Draw(blackSquareTexture, camera.Transform(new Rectangle(750 - 15, 500 - 15, 30, 30)), null, Color.Black, stats.goalLights, new Vector2(100, 100), SpriteEffects.None, goal[1].getZPosition() + 0.01f);

      sb.Draw(puckTexture, camera.Transform(puck.getPosition()), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, puck.getZPosition());


      //ZOOM - CLOCK
      if (blockeyState == BlockeyState.Playing || blockeyState == BlockeyState.Faceoff)
      {
        // The zoomed clock appears only in the last ten seconds of a period, during play or a
        // faceoff.
        if (stats.getSeconds() <= 10.0f && stats.getMinutes() <= 0.0f)
        {
          drawClockZoom(sb);
        }
      }

      //fade in/out stuff - just simple
      Color color = Color.Black;
      // The fade is a black full-screen square whose alpha is fadeOut.
      color.A = fadeOut;

      // Depth is 1.0 normally and 0.92 during Intermission and Conclusion, which separates the
      // fade from the 0.95 to 0.99 panels drawn in those states.
      float halfViz = 1.0f;
      if (blockeyState == BlockeyState.Intermission || blockeyState == BlockeyState.Conclusion)
        halfViz = 0.92f;

      sb.Draw(blackSquareTexture, new Rectangle(0, 0, screenWidth, screenHeight), null, color, 0.0f, Vector2.Zero, SpriteEffects.None, halfViz);
    }

    /// <summary>
    /// Called only from the Paused branch. It reads only the pausing player's pad (pausedIndex 0 to
    /// 3 maps to One to Four) plus the keyboard, and counts a press only when the button was up
    /// last frame and is down now.
    /// </summary>
    private void pausedUpdate()
    {
      previousPauseGPS = currentPauseGPS;
      previousPauseKBS = currentPauseKBS;
      PlayerIndex pi = PlayerIndex.One;
      if (pausedIndex == 0)
        pi = PlayerIndex.One;
      if (pausedIndex == 1)
        pi = PlayerIndex.Two;
      if (pausedIndex == 2)
        pi = PlayerIndex.Three;
      if (pausedIndex == 3)
        pi = PlayerIndex.Four;

      currentPauseGPS = GamePad.GetState(pi);
      currentPauseKBS = Keyboard.GetState();

      // The cursor moves only on the main menu; keyboard arrows, D-pad and left stick all move it,
      // and it wraps across the four rows.
      if (!showStats && !showControls)
      {
        if ((currentPauseGPS.IsButtonDown(Buttons.DPadDown) && previousPauseGPS.IsButtonUp(Buttons.DPadDown)) || (currentPauseKBS.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Down) && previousPauseKBS.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Down)))
          pauseSpot ++;

        if ((currentPauseGPS.IsButtonDown(Buttons.DPadUp) && previousPauseGPS.IsButtonUp(Buttons.DPadUp)) || (currentPauseKBS.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Up) && previousPauseKBS.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Up)))
          pauseSpot --;

        if ((currentPauseGPS.IsButtonDown(Buttons.LeftThumbstickUp) && previousPauseGPS.IsButtonUp(Buttons.LeftThumbstickUp)))
          pauseSpot--;
        else if ((currentPauseGPS.IsButtonDown(Buttons.LeftThumbstickDown) && previousPauseGPS.IsButtonUp(Buttons.LeftThumbstickDown)))
          pauseSpot++;

        if (pauseSpot < 0)
          pauseSpot = 3;
        if (pauseSpot > 3)
          pauseSpot = 0;
      }

      // A or F selects the highlighted row.
      if ((currentPauseGPS.IsButtonDown(Buttons.A) && previousPauseGPS.IsButtonUp(Buttons.A)) || (currentPauseKBS.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.F) && previousPauseKBS.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.F)))
      {
        if (pauseSpot == 0)
        {
          blockeyState = BlockeyState.Playing;
          // Marking A as both current and previous on that skater keeps the held button from being
          // read as a new press when play resumes.
          skater[pausedIndex].setPreviousButtonPressed(Person.ButtonPressed.A);
          skater[pausedIndex].setButtonPressed(Person.ButtonPressed.A);
        }
        else if (pauseSpot == 1)
        {
          showControls = true;
        }
        else if (pauseSpot == 2)
        {
          showStats = true;
        }
        else if (pauseSpot == 3)
        {
          // Exit sets None, resets the menu and stops both cues.
          blockeyState = BlockeyState.None;
          pausedIndex = 0;
          pauseSpot = 0;
          if (musicCue.IsPlaying)
            musicCue.Stop(AudioStopOptions.AsAuthored);
          if (tuneCue.IsPlaying)
            tuneCue.Stop(AudioStopOptions.AsAuthored);
        }
      }
      else if ((currentPauseGPS.IsButtonDown(Buttons.B) && previousPauseGPS.IsButtonUp(Buttons.B)) || (currentPauseKBS.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.D) && previousPauseKBS.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.D)))
      {
        // B or D closes the panel that belongs to the highlighted row.
        if (pauseSpot == 1)
          showControls = false;
        if (pauseSpot == 2)
          showStats = false;
      }

    }

    /// <summary>
    /// Each skater picks a pad in order One to Four: the first pad whose number matches the
    /// skater's user or whose Start is held, otherwise pad One. Start on that pad, or Enter, pauses
    /// and stores the pad's index; a later skater in the loop overwrites an earlier one.
    /// </summary>
    private void checkForPause()
    {
      for (int i = 0; i < 4; i++)
      {
        //if you're controlled by controller1, check start button
        PlayerIndex pi = PlayerIndex.One;
        int pausedi = 0;
        if (skater[i].getUser() == Person.UserControlled.One || GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.Start))
        {
          pi = PlayerIndex.One;
          pausedi = 0;
        }
        else if (skater[i].getUser() == Person.UserControlled.Two || GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.Start))
        {
          pi = PlayerIndex.Two;
          pausedi = 1;
        }
        else if (skater[i].getUser() == Person.UserControlled.Three || GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.Start))
        {
          pi = PlayerIndex.Three;
          pausedi = 2;
        }
        else if (skater[i].getUser() == Person.UserControlled.Four || GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.Start))
        {
          pi = PlayerIndex.Four;
          pausedi = 3;
        }

        GamePadState gpss = GamePad.GetState(pi);
        if (gpss.Buttons.Start == ButtonState.Pressed || (Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Enter)))
        {
          blockeyState = BlockeyState.Paused;
          pausedIndex = pausedi;
        }
      }
    }

    /// <summary>
    /// Replaces only the four team sheets and leaves the other textures as they are.
    /// </summary>
    public void setSkaterTextures(Texture2D home, Texture2D homeg, Texture2D away, Texture2D awayg)
    {
      homeSkaterTexture = home;
      homeGoalieTexture = homeg;
      awaySkaterTexture = away;
      awayGoalieTexture = awayg; 
    }

    /// <summary>
    /// Sets every texture except buttonTexture and controlsTexture, plus font, and must run before
    /// the first draw.
    /// </summary>
    public void setTextures(Texture2D home, Texture2D homeg, Texture2D away, Texture2D awayg, Texture2D reff, Texture2D rink, Texture2D boards, Texture2D goal, Texture2D puck, Texture2D indicator, SpriteFont boardFont, Texture2D square)
    {
      homeSkaterTexture = home;
      homeGoalieTexture = homeg;
      awaySkaterTexture = away;
      awayGoalieTexture = awayg;
      reffTexture = reff;
      rinkTexture = rink;
      boardTexture = boards;
      goalTexture = goal;
      puckTexture = puck;
      indicatorTexture = indicator;
      font = boardFont;
      blackSquareTexture = square;
    }

    //figure out which player and which goalie render with
    private Texture2D getSkaterTexture(bool isGoalie, bool isHome)
    {
      // Picks the sheet by goalie flag first, then by team.
      if (!isGoalie)
        if (isHome)
          return homeSkaterTexture;
        else
          return awaySkaterTexture;
      else
        if (isHome)
          return homeGoalieTexture;
        else
          return awayGoalieTexture;
    }

    /// <summary>
    /// true starts a goal sequence; false parks the timer at SCORE_TIME + 1 so the selector ignores
    /// it.
    /// </summary>
    public void resetScoreTimer(bool toZero)
    {
      if (toZero)
        scoreTimer = 0.0f;
      else
        scoreTimer = SCORE_TIME + 1.0f;
    }

    /// <summary>
    /// Starting a break also advances stats.Period, so each call with true moves the match one
    /// period on.
    /// </summary>
    public void resetBreakTimer(bool toZero)
    {
      if (toZero)
      {
        breakTimer = 0.0f;
        stats.Period++;
      }
      else
        breakTimer = BREAK_TIME + 1;
    }

    /// <summary>
    /// true starts the intro; false parks the timer past INTRO_TIME.
    /// </summary>
    public void resetIntroTimer(bool toZero)
    {
      if (toZero)
        introTimer = 0.0f;
      else
        introTimer = INTRO_TIME + 1;
    }

    /// <summary>
    /// true starts the conclusion; false parks the timer past AFTER_TIME.
    /// </summary>
    public void resetAfterTimer(bool toZero)
    {
      if (toZero)
        afterTimer = 0.0f;
      else
        afterTimer = AFTER_TIME + 1;
    }

    /// <summary>
    /// The pause panel is the screen inset 300 px sideways and 100 px vertically, shrunk 25 px more
    /// on each side and framed by four 15 px bars.
    /// </summary>
    private void drawPause(SpriteBatch sb)
    {
      int buffx = 300;
      int buffy = 100;
      Rectangle giant = new Rectangle(buffx, buffy, screenWidth - 2 * buffx, screenHeight - 2 * buffy);
      
      giant.Inflate(-25, -25);
      int thick = 15;

      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Top - thick, giant.Width + thick * 2, thick), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Bottom, giant.Width + thick * 2, thick), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Top, thick, giant.Height), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Right, giant.Top, thick, giant.Height), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);

      Color color = Color.DarkSlateGray;
      color.A = 190;
      sb.Draw(blackSquareTexture, giant, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);

      string message = "Resume";
      // Rows are stacked one font-height apart, starting 50 px below the panel top.
      int height = (int)font.MeasureString(message).Y;
      sb.DrawString(font, message, new Vector2(giant.Left + giant.Width / 2 - font.MeasureString(message).X / 2, giant.Top + 50), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

      message = "Controls";
      sb.DrawString(font, message, new Vector2(giant.Left + giant.Width / 2 - font.MeasureString(message).X / 2, giant.Top + 50 + height), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

      message = "Stats";
      sb.DrawString(font, message, new Vector2(giant.Left + giant.Width / 2 - font.MeasureString(message).X / 2, giant.Top + 50 + 2 * height), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

      message = "Exit";
      sb.DrawString(font, message, new Vector2(giant.Left + giant.Width / 2 - font.MeasureString(message).X / 2, giant.Top + 50 + 3 * height), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

      // The yellow cursor sits 100 px in and moves down one line height per pauseSpot.
      Vector2 at = new Vector2(giant.Left + 100, giant.Top + 70);
      at.Y += pauseSpot * height;
      sb.Draw(blackSquareTexture, at, null, Color.Yellow, 0.0f, Vector2.Zero, 0.2f, SpriteEffects.None, 1.0f);
    }

    /// <summary>
    /// Same framed panel with a 200 px side inset; the controls image is drawn 800 by 400 at the
    /// screen center.
    /// </summary>
    private void drawController(SpriteBatch sb)
    {
      int buffx = 200;
      int buffy = 100;
      Rectangle giant = new Rectangle(buffx, buffy, screenWidth - 2 * buffx, screenHeight - 2 * buffy);

      giant.Inflate(-25, -25);
      int thick = 15;

      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Top - thick, giant.Width + thick * 2, thick), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Bottom, giant.Width + thick * 2, thick), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Top, thick, giant.Height), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Right, giant.Top, thick, giant.Height), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);

      Color color = Color.DarkSlateGray;
      color.A = 190;
      sb.Draw(blackSquareTexture, giant, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);

      sb.Draw(controlsTexture, new Rectangle(screenWidth / 2 - 800 / 2, screenHeight / 2 - 800 / 4, 800, 800 / 2), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.99f);
    }

    /// <summary>
    /// Stats table in six equal row bands: names, Score, Shots, Saves and Hits. Labels are
    /// centered, home values are centered 200 px from the left edge and away values 200 px from the
    /// right.
    /// </summary>
    private void drawStats(SpriteBatch sb)
    {
      int buffx = 100;
      int buffy = 100;
      Rectangle giant = new Rectangle(buffx, buffy, screenWidth - 2 * buffx, screenHeight - 2 * buffy);

      giant.Inflate(-25, -25);
      Color color = Color.Black;
      int thick = 15;

      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Top - thick, giant.Width + thick * 2, thick), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Bottom, giant.Width + thick * 2, thick), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Left - thick, giant.Top, thick, giant.Height), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);
      sb.Draw(blackSquareTexture, new Rectangle(giant.Right, giant.Top, thick, giant.Height), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);

      color = Color.DarkSlateGray;
      color.A = 200;
      sb.Draw(blackSquareTexture, giant, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);

      int lines = 6;
      
      Vector2 placing;
      string str;
      Vector2 mesure;
      //team names
      color = stats.homeColor;
      giant.Y += 10;
      str = stats.homeName;
      mesure = font.MeasureString(str);
      // Row k sits at Height / 6 * k - 50. Example: in a 600 px tall panel each band is 100, so
      // names sit 50 px and Hits 450 px below the shifted top.
      placing = new Vector2(giant.X + 75, giant.Y + giant.Height / lines * (lines - 5) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      color = stats.awayColor;
      str = stats.awayName;
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width - 75 - mesure.X, giant.Y + giant.Height / lines * (lines - 5) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      color = Color.White;

      //categories
      str = "Score";
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width / 2 - mesure.X / 2, giant.Y + giant.Height / lines * (lines-4) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = "Shots";
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width / 2 - mesure.X / 2, giant.Y + giant.Height / lines * (lines-3) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = "Saves";
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width / 2 - mesure.X / 2, giant.Y + giant.Height / lines * (lines-2) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = "Hits";
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width / 2 - mesure.X / 2, giant.Y + giant.Height / lines * (lines-1) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      //DATA!
      str = stats.getHomeScore().ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 4) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      // Shots are computed, not stored: the home figure is saves[1] plus home goals, and the away
      // figure below is saves[0] plus away goals.
      str = (stats.saves[1] + stats.getHomeScore()).ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 3) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = stats.saves[0].ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 2) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = stats.hits[0].ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 1) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);


      str = stats.getAwayScore().ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width - 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 4) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = (stats.saves[0] + stats.getAwayScore()).ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width - 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 3) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = stats.saves[1].ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width - 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 2) - 50);

      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      str = stats.hits[1].ToString();
      mesure = font.MeasureString(str);
      placing = new Vector2(giant.X + giant.Width - 200 - mesure.X / 2, giant.Y + giant.Height / lines * (lines - 1) - 50);
      sb.DrawString(font, str, placing, color, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);
    }

    //draw ingame score and time
    private void drawOnBoard(SpriteBatch sb)
    {
      // Draws the arena scoreboard in world space: clock, period markers and both scores.
      float minutes = stats.getMinutes();
      float seconds = stats.getSeconds();
      // Clock values at or above CLOCK_TIME seconds are shown as 1:30.
      if (seconds >= CLOCK_TIME)
      {
        minutes = 1.0f;
        seconds = 30.0f;
      }

      float scobSize = 1.0f;

      //time
      Vector2 newAt;
      int xpos = -30;
      int ypos = 25;

      string str = minutes.ToString();

      sb.DrawString(scoreboardFont, str, camera.Transform(new Vector2(xpos, ypos)), Color.White, 0.0f, new Vector2(20, 0), scobSize, SpriteEffects.None, rink.getZPosition() + 0.06f);
      // Spacing is measured with font although the text is drawn with scoreboardFont; each step
      // adds 5 px after the glyph width.
      newAt = font.MeasureString("0") * scobSize;
      newAt.X += 5.0f;
      xpos += (int)newAt.X;

      str = ":";
      sb.DrawString(scoreboardFont, str, camera.Transform(new Vector2(xpos, ypos)), Color.White, 0.0f, new Vector2(20, 0), scobSize, SpriteEffects.None, rink.getZPosition() + 0.06f);
      newAt = font.MeasureString(":") * scobSize;
      newAt.X += 5.0f;
      xpos += (int)newAt.X;

      str = "";
      // Seconds below 10 get a leading zero, so 5.7 seconds shows as 05.
      if (Math.Floor(seconds) < 10 || seconds == AFTER_TIME)
        str = "0";
      str += Math.Floor(seconds).ToString("N0");

      sb.DrawString(scoreboardFont, str, camera.Transform(new Vector2(xpos, ypos)), Color.White, 0.0f, new Vector2(20, 0), scobSize, SpriteEffects.None, rink.getZPosition() + 0.06f);

      //periods
      int xdex = -30;
      // One red marker per period, at most three, placed 23 units apart.
      for (int i = 0; i < stats.Period && i < 3; i++)
      {
        sb.Draw(blackSquareTexture, camera.Transform(new Vector2(xdex, 125)), null, Color.Red, 0.0f, Vector2.Zero, 0.05f, SpriteEffects.None, rink.getZPosition() + 0.05f);
        xdex += 23;
      }

      //score
      xpos = -100;
      ypos = 140;
      int off = 76;
      str = stats.getHomeScore().ToString();
      Vector2 textSize = font.MeasureString(str);
      // Two-digit scores shift 20 units right. The position subtracts half the text width in isAt
      // and then half the text size again at the draw.
      if (stats.getHomeScore() >= 10)
      {
        xpos += 20;
      }
      Vector2 isAt = new Vector2(xpos + (off / 2) - (textSize.X / 2), ypos);
      sb.DrawString(scoreboardFont, str, camera.Transform(isAt - textSize / 2), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, rink.getZPosition() + 0.06f);

      str = stats.getAwayScore().ToString();
      textSize = font.MeasureString(str);
      xpos = 146 - off;
      if (stats.getAwayScore() >= 10)
      {
        xpos += 20;
      }
      isAt = new Vector2(xpos + (off / 2) - (textSize.X / 2), ypos);

      sb.DrawString(scoreboardFont, str, camera.Transform(isAt - textSize / 2), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, rink.getZPosition() + 0.06f);
    }
    //LIGHT BIENE
    private void drawGoalLights(SpriteBatch sb)
    {
      // lastGoal 0 means the home team scored in goal[1], so the right end lights up; 1 lights the
      // left end.
      if (stats.lastGoal == 0)
      {

        Color lightColor = Color.Red;
        lightColor.A = 120;

        sb.Draw(blackSquareTexture, camera.Transform(new Vector2(750 - 15, 500)), null, lightColor, stats.goalLights, new Vector2(100, 100), new Vector2(5.0f, 0.5f), SpriteEffects.None, goal[0].getZPosition() + 0.01f);
      }
      if (stats.lastGoal == 1)
      {
        Color lightColor = Color.Red;
        lightColor.A = 120;

        sb.Draw(blackSquareTexture, camera.Transform(new Vector2(-750 + 15, 500)), null, lightColor, stats.goalLights, new Vector2(100, 100), new Vector2(5.0f, 0.5f), SpriteEffects.None, goal[0].getZPosition() + 0.01f);
      }
    }

    //show clock when game-time is almost over, zoomed in so it can be read...
    private void drawClockZoom(SpriteBatch sb)
    {
      // The caller already limits this to the last ten seconds; this check also hides it for clock
      // values of 90 or more.
      if (stats.getSeconds() < CLOCK_TIME)
      {
        int offset = 50;
        float scale = 2.0f;

        //control placements
        Rectangle placing = new Rectangle(offset * 4, screenHeight - 150 - offset, 150, 150);

        Color color = Color.DarkSlateGray;
        color.A = 150;

        //clock
        int seconds = (int)stats.getSeconds();
        string time = seconds.ToString();
        Vector2 size = font.MeasureString(time);
        Vector2 placingdex = Vector2.Zero;

        //switch the placements when puck is on the left half of the screen...
        if (puck.getPosition().X < 0.0f)
        {
          // The box moves to the right edge, 200 px in, while the puck is at negative X.
          placing.X = screenWidth - placing.Width - offset * 4;
        }

        // The number is centered in the 150 px box with small -5 and -10 nudges, and the frame is
        // made of four 10 px bars.
        placingdex.X = placing.X + placing.Width / 2 - size.X / 2 - 5;
        placingdex.Y = placing.Y + placing.Height / 2 - size.Y / 2 - 10;
        sb.Draw(blackSquareTexture, new Rectangle(placing.X - 10, placing.Y - 10, placing.Width + 20, 10), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 1.0f);
        sb.Draw(blackSquareTexture, new Rectangle(placing.X - 10, placing.Y + placing.Height, placing.Width + 20, 10), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 1.0f);
        sb.Draw(blackSquareTexture, new Rectangle(placing.X - 10, placing.Y - 10, 10, placing.Height + 20), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 1.0f);
        sb.Draw(blackSquareTexture, new Rectangle(placing.X + placing.Width, placing.Y - 10, 10, placing.Height + 20), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 1.0f);

        //back plate
        sb.Draw(blackSquareTexture, placing, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);

        //number
        sb.DrawString(scoreboardFont, time, placingdex, Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 1.0f);
      }
    }

    /// <summary>
    /// Draws one line of text at the screen center over a translucent black box padded 20 px on
    /// every side.
    /// </summary>
    private void drawMessage(SpriteBatch sb, String message)
    {
      Vector2 size = font.MeasureString(message);
      Vector2 newAt = new Vector2(screenWidth / 2 - size.X / 2, screenHeight / 2 - size.Y / 2);
      sb.DrawString(font, message, newAt, Color.White, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.98f);

      Rectangle placing = new Rectangle((int)newAt.X - 20, (int)newAt.Y - 20, (int)size.X + 40, (int)size.Y + 40);
      Color color = Color.Black;
      color.A = 170;
      sb.Draw(blackSquareTexture, placing, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.96f);
    }

    private void drawLights(SpriteBatch sb)
    {
      Color color = Color.Black;
      color.A = 150;
      // The dimming overlay has alpha 150 in the intro and is transparent during a goal.
      if (blockeyState == BlockeyState.Goal_Is_Scored)
      {
        color.A = 0;
      }
      sb.Draw(blackSquareTexture, new Rectangle(0, 0, screenWidth, screenHeight), null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);

      // Angles advance on every draw call rather than every update, so the spin speed follows the
      // draw rate.
      leftRadians += Math.PI / 60.0;
      rightRadians -= Math.PI / 60.0;

      Rectangle lite = new Rectangle(0, 0, 50, 50);
      // Each light orbits an ellipse 150 units wide and 200 tall: the left pair centered at x
      // -300, the right at x +300, both at y screenHeight / 2 + 200, passed through
      // camera.Transform.
      lite.X = (int)(150.0f * (float)Math.Cos(leftRadians) - 300);
      lite.Y = (int)(200.0f * (float)Math.Sin(leftRadians) + screenHeight / 2 + 200);
      Rectangle lite2 = new Rectangle(0, 0, 50, 50);
      lite2.X = (int)(150.0f * (float)Math.Cos(rightRadians) + 300);
      lite2.Y = (int)(200.0f * (float)Math.Sin(rightRadians) + screenHeight / 2 + 200);

      // Keeps both angles within one turn.
      if (leftRadians >= 2 * Math.PI)
        leftRadians = 0.0d;
      if (rightRadians < 0)
        rightRadians = 2 * Math.PI;

      sb.Draw(blackSquareTexture, camera.Transform(lite), null, Color.Red, (float)(-2.0d * leftRadians), Vector2.Zero, SpriteEffects.None, 0.96f);
      // The second light of each pair uses the negated angle, mirroring it across the ellipse's
      // horizontal axis.
      lite.X = (int)(150.0f * (float)Math.Cos(-1.0d * leftRadians) - 300);
      lite.Y = (int)(200.0f * (float)Math.Sin(-1.0d * leftRadians) + screenHeight / 2 + 200);
      sb.Draw(blackSquareTexture, camera.Transform(lite), null, Color.Yellow, (float)(-2.0d * leftRadians), Vector2.Zero, SpriteEffects.None, 0.96f);

      sb.Draw(blackSquareTexture, camera.Transform(lite2), null, Color.Green, (float)(-2.0d * rightRadians), Vector2.Zero, SpriteEffects.None, 0.96f);
      lite2.X = (int)(150.0f * (float)Math.Cos(-1.0d * rightRadians) + 300);
      lite2.Y = (int)(200.0f * (float)Math.Sin(-1.0d * rightRadians) + screenHeight / 2 + 200);
      sb.Draw(blackSquareTexture, camera.Transform(lite2), null, Color.Blue, (float)(-2.0d * rightRadians), Vector2.Zero, SpriteEffects.None, 0.96f);
    }

    private void drawNames(SpriteBatch sb)
    {
      // The banner pass is armed during the first 3 s and runs afterwards.
      if (introTimer < 3.0f)
        showNames = true;

      if (introTimer > 3.0f && showNames)
      {
        // xNames moves 30 px per frame, or 2 px between screenWidth / 2 and 300 px past it, so the
        // names linger mid-screen. On a 1280 px screen the steps run 630, 660, then 2 px at a time
        // to 940, about 140 slow frames.
        if (xNames > (screenWidth / 2) && xNames < ((screenWidth / 2) + 300))
          xNames += 2;
        else
          xNames += 30;

        Rectangle placing = new Rectangle(0, screenHeight / 2 - 200, screenWidth, 100);
        // The home name moves leftwards from the right edge; the away name below moves rightwards
        // from the left.
        Vector2 placingdex = new Vector2(screenWidth - xNames - 200, placing.Y - 10);

        Color color = stats.homeColor;
        color.A = 190;

        sb.Draw(blackSquareTexture, placing, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);

        sb.DrawString(font, stats.homeName, placingdex, Color.Black, 0.0f, Vector2.Zero, 2.0f, SpriteEffects.None, 0.99f);


        placing = new Rectangle(0, screenHeight / 2 + 100, screenWidth, 100);
        placingdex = new Vector2(xNames - 300, placing.Y - 10);

        color = stats.awayColor;
        color.A = 190;

        sb.Draw(blackSquareTexture, placing, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
        sb.DrawString(font, stats.awayName, placingdex, Color.Black, 0.0f, Vector2.Zero, 2.0f, SpriteEffects.None, 0.99f);

        // The pass ends once xNames is past screenWidth + 500; clearing showNames keeps the banner
        // off for the rest of this intro.
        if (xNames > screenWidth + 500)
        {
          xNames = 0;
          showNames = false;
        }
      }
    }

    //animated score update
    private void drawScoreUpdate(SpriteBatch sb)
    {
      // Uses the home team's name, color and score unless lastGoal is 1, in which case the away
      // team's are used.
      string scoringTeamName = stats.homeName;
      Color scoringTeamColor = stats.homeColor;
      int scoringTeamScore = stats.getHomeScore();

      if (stats.lastGoal == 1)
      {
        scoringTeamName = stats.awayName;
        scoringTeamColor = stats.awayColor;
        scoringTeamScore = stats.getAwayScore();
      }
      
      scoringTeamColor.A = 200; 

      scoringTeamName += ": ";

      Rectangle textBlock = new Rectangle(0, 600, screenWidth, (int)font.MeasureString(scoringTeamName).Y);

      Vector2 namePosition = new Vector2(xScore - font.MeasureString(scoringTeamName).X + 25, textBlock.Y);

      // Between 0.5 and 2.0 s xScore grows 30 px per frame until past screenWidth / 2 - 25; from
      // 2.5 s it shrinks 30 px per frame, clamped at 0 below. The score mirrors the name from the
      // right edge.
      if (xScore <= screenWidth / 2 - 25 && scoreTimer > 0.5f && scoreTimer < 2.0f)
        xScore += 30;
      else if (scoreTimer > 2.5f)
        xScore -= 30;

      Vector2 scorePosition = new Vector2(screenWidth - xScore + 75, namePosition.Y);

      sb.Draw(blackSquareTexture, new Rectangle(0, textBlock.Y - 10, screenWidth, 10), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, new Rectangle(0, textBlock.Y + textBlock.Height, screenWidth, 10), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.Draw(blackSquareTexture, textBlock, null, scoringTeamColor, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
      sb.DrawString(font, scoringTeamName, namePosition, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.99f);
      sb.DrawString(font, scoringTeamScore.ToString(), scorePosition, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.99f);

      if (xScore <= 0)
        xScore = 0;
    }

    /// <summary>
    /// For the first 6 s a result banner crawls 5 px per frame over falling sparkles; after that
    /// the stats panel and the Exit and Rematch hints appear, matching the 6 s gate on those
    /// buttons in updateBlockey.
    /// </summary>
    private void drawEnding(SpriteBatch sb)
    {
      // A draw shows "Match Tied" in gray; otherwise the winning team's name and color are used.
      if (afterTimer < 6.0f)
      {
        //magic text
        String message = "Match Tied";
        Color color = Color.Gray;
        if (stats.getHomeScore() > stats.getAwayScore())
        {
          message = stats.homeName + " Win";
          color = stats.homeColor;
        }
        else if (stats.getAwayScore() > stats.getHomeScore())
        {
          message = stats.awayName + " Win";
          color = stats.awayColor;
        }

        color.A = 200; 

        Rectangle textBlock = new Rectangle(0, screenHeight / 2 - (int)font.MeasureString(message).Y / 2 - 200, screenWidth, (int)font.MeasureString(message).Y);

        // The banner starts fully off the left edge and wraps back to 0 once it has crossed the
        // whole screen.
        Vector2 messagePosition = new Vector2(xScore - font.MeasureString(message).X + 25, textBlock.Y);

        xScore += 5;

        sb.Draw(blackSquareTexture, new Rectangle(0, textBlock.Y - 10, screenWidth, 10), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
        sb.Draw(blackSquareTexture, new Rectangle(0, textBlock.Y + textBlock.Height, screenWidth, 10), null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
        sb.Draw(blackSquareTexture, textBlock, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.98f);
        sb.DrawString(font, message, messagePosition, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.99f);

        if (xScore >= screenWidth + (int)font.MeasureString(message).X)
          xScore = 0;

        //lazy ptcls
        for (int i = 0; i < sparkles.Length; i++)
        {
          Color color2 = Color.Red;
          // Colors cycle red, yellow, green, blue by index.
          if (i % 4 == 1)
            color2 = Color.Yellow;
          if (i % 4 == 2)
            color2 = Color.Green;
          if (i % 4 == 3)
            color2 = Color.Blue;

          // Sparkles fall 5 px and turn pi/20 per frame and are not recycled, so each falls off
          // screen once until resetSparkles runs again.
          sparkles[i].Y += 5;
          sparkles[i].Z += (float)Math.PI / 20.0f;

          sb.Draw(blackSquareTexture, new Vector2(sparkles[i].X, sparkles[i].Y), null, color2, sparkles[i].Z, Vector2.Zero, 0.075f, SpriteEffects.None, 0.9f);
        }
      }
      else
      {
        // Forces the fade alpha to 180 every frame, dimming the scene behind the stats.
        fadeOut = 180;

        drawStats(sb);

        // The two hints use source regions at 80, 0 and 286, 0, each 70 by 70 on buttonTexture.
        int buttonX = screenWidth / 2 - 90;

        sb.Draw(buttonTexture, new Rectangle(buttonX, 130, 50, 50), new Rectangle(80, 0, 70, 70), Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.99f);
        sb.DrawString(font, "Exit", new Vector2(buttonX + 90, 130), Color.White, 0.0f, Vector2.Zero, 0.65f, SpriteEffects.None, 0.99f);

        buttonX -= 50;

        sb.Draw(buttonTexture, new Rectangle(buttonX, 180, 50, 50), new Rectangle(286, 0, 70, 70), Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.99f);
        sb.DrawString(font, "Rematch", new Vector2(buttonX + 90, 180), Color.White, 0.0f, Vector2.Zero, 0.65f, SpriteEffects.None, 0.99f);
      }
    }

    /// <summary>
    /// Spreads the 40 sparkles evenly across the width, screenWidth / 40 apart plus 0 to 9 px of
    /// jitter, starting up to 800 px above the top at a random angle. A 1280 px screen gives 32 px
    /// spacing.
    /// </summary>
    private void resetSparkles()
    {
      Random rand = new Random();
      for (int i = 0; i < sparkles.Length; i++)
      {
        sparkles[i] = Vector3.Zero;
        sparkles[i].X = i * (screenWidth / sparkles.Length) + rand.Next(10);
        sparkles[i].Y = -rand.Next(800);
        sparkles[i].Z = (float)(2 * Math.PI) * (float)rand.NextDouble();
      }
    }

    /// <summary>
    /// Projects the carrier's direction to the mouth of the goal it attacks, but only when the last
    /// controlling skater is human.
    /// </summary>
    private Vector2 shotLocator()
    {
      if (skater[puck.getLastControllingSkaterID()].isHuman())
      {
        Vector2 start = new Vector2(puck.getCollistionRect().X + 20, puck.getCollistionRect().Y + 20);
        Vector2 direction = skater[puck.getControllingSkaterID()].getDirection();
        // Home skaters aim at goal[1]'s left edge at x 650; away skaters aim at goal[0]'s right
        // edge, x -750 plus its width.
        int homeOrAway = (int)goal[0].getPosition().X + goal[0].getWidth();
        if (skater[puck.getControllingSkaterID()].isOnHomeTeam())
        {
          homeOrAway = (int)goal[1].getPosition().X;
        }

        float x = homeOrAway - start.X;

        // Straight-line projection: y = start.Y + (targetX - start.X) * dy / dx. Example: start
        // (120, 420) moving (0.8, 0.2) toward x 650 gives y = 420 + 530 * 0.25 = 552.5.
        float y = x * direction.Y / direction.X + start.Y;

        // A point is returned only if the direction heads toward the target's side and y falls
        // within goal[0]'s vertical span, which both goals share; a zero dx fails the sign test.
        if ((homeOrAway > 0 && direction.X > 0.0f) || (homeOrAway < 0 && direction.X < 0.0f))
        {
          if (y > goal[0].getPosition().Y && y < goal[0].getPosition().Y + goal[0].getHeight())
          {
            return new Vector2(homeOrAway, y);
          }
        }
      }
      
      // Off-rink fallback used when there is no valid target.
      return new Vector2(0, -200);
    }

    //best declared functions
    private void addScore()
    {
      // A puck in goal[0] gives the away team a point and sets lastGoal 1; a puck in goal[1] gives
      // the home team a point and sets lastGoal 0. A point counts only when scoreTimer is above 2,
      // but the timer is zeroed whenever the puck is found in a goal.
      if (puck.isInGoal(goal[0]))
      {
        if (scoreTimer > 2.0f)
        {
          stats.addAwayPoint();
          stats.lastGoal = 1;
        }
        resetScoreTimer(true);
      }
      else if (puck.isInGoal(goal[1]))
      {
        if (scoreTimer > 2.0f)
        {
          stats.addHomePoint();
          stats.lastGoal = 0;
        }
        resetScoreTimer(true);
      } 
    }

    /// <summary>
    /// Order: boards, skater pickups with the controller swap, goal frame and goalie at each end,
    /// then scoring.
    /// </summary>
    private void checkPuckCollision()
    {
      puck.rinkCollision(rink, puck.isFree());
      // Pickup checks stop once any skater holds the puck and are skipped during a goal.
      for (int i = 0; i < 4 && puck.isFree() && blockeyState != BlockeyState.Goal_Is_Scored; i++)
      {
        puck.skaterCollision(skater[i]);
        switchPlayers(i);
      }
      for (int i = 0; i < 2; i++)
      {
        puck.goalCollision(goal[i], goalie[i]);
        // Goalie contact is skipped in the first 2 s of a goal sequence and while the puck is
        // inside that goal. The teammate flag tells the goalie whether the last handler is on its
        // own team.
        if (scoreTimer > 2.0f && !puck.isInGoal(goal[i]))
        {
          bool teammate = goalie[i].isOnHomeTeam() == skater[puck.getLastControllingSkaterID()].isOnHomeTeam();
          puck.goalieCollision(goalie[i], stats, teammate);
        }
      }
      addScore();
    }

    /// <summary>
    /// For each skater: boards, both goal frames, goalie contact only when movement is controlled,
    /// hits on every other skater while hitting, then referee contact.
    /// </summary>
    private void checkSkaterCollision()
    {
      for (int i = 0; i < 4; i++)
      {
        skater[i].rinkCollision(rink, skater[i].isMovingFreely());

        //breaks
        for (int j = 0; j < 2; j++)
        {
          skater[i].goalCollision(goal[j]);
          if (skater[i].isMovingControlled())
          {
            skater[i].touchedGoalie(goalie[j].getCollistionRect(), puck);
          }
        }

        for (int j = 0; j < 4; j++)
        {
          if (skater[i].isHitting() && i != j)
          {
            skater[i].personCollision(skater[j], puck, stats);
          }
        }
        skater[i].touchedReff(reff);
      }
    }

    /// <summary>
    /// Used each faceoff frame: puck to center, skaters re-placed at random, both goalies reset.
    /// </summary>
    private void resetSkatersAndPuck()
    {
      puck.resetToCenter();
      resetSkaters();

      goalie[0].resetGoalie();
      goalie[1].resetGoalie();
    }

    //just randomly place skaters on either side of the rink on faceoff
    private void resetSkaters()
    {
      // Rows range over 0 to 39 and must be at least 10 away from the previous teammate's row. The
      // trackers start at 40, so a team's first row must be 30 or less; since y = 360 + row * 5,
      // teammates end up at least 50 units apart vertically.
      Random rand = new Random();
      int homeRow = 40;
      int awayRow = 40;

      for (int i = 0; i < 4; i++)
      {
        // lane 0 to 4 shifts the skater 10 units per lane along X.
        int row = rand.Next(40);
        int lane = rand.Next(5);

        if (skater[i].isOnHomeTeam())
        {
          while (Math.Abs((row - homeRow)) < 10)
          {
            row = rand.Next(40);
          }
          homeRow = row;

          // Home skaters start between x -200 and -240 facing right at waypoint 1; away skaters
          // start between 150 and 190 facing left at waypoint 4.
          skater[i].setPosition(-200 - (lane * 10), 300 + (row * 5) + 60);
          skater[i].setDirection(1, 0);
          skater[i].setFaceDirection(Person.FaceDirection.Right);
          skater[i].point = 1;
        }
        else
        {
          while (Math.Abs((row - awayRow)) < 10)
          {
            row = rand.Next(40);
          }
          awayRow = row;

          skater[i].setPosition(150 + (lane * 10), 300 + (row * 5) + 60);
          skater[i].setDirection(-1, 0);
          skater[i].setFaceDirection(Person.FaceDirection.Left);
          skater[i].point = 4;
        }

        // Depth and every action timer are reset, so no hit, shot or input delay carries into the
        // faceoff.
        skater[i].setZPosition();
        skater[i].resetHitTimer(false);
        skater[i].resetOuchTimer(false);
        skater[i].resetSwitchTimer(false);
        skater[i].resetShootTimer(false);
        skater[i].resetButtonDelay(false);
      }
    }
  }// end of the class

}  // end of the namespace
