/*
 * Drives one hockey skater: reading human keyboard or gamepad input, steering an AI skater, and
 * turning the current button into a pass, shot, player switch or dive. Each frame, getInput or
 * getAI sets the direction, speed and button; updateSkater then rebuilds the collision strip, acts
 * on the button and advances the timers. The skater's teammate, the puck and the enemy goalie are
 * passed in on each call, so passing, switching and shot aim all read another object's state. Two
 * cooldowns, shootTimer and switchTimer, count up in seconds. Actions zero them, and the can...
 * checks compare them against fixed thresholds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace Blockey
{
    /// <summary>
    /// Adds shot and switch cooldowns to Person, plus the logic that decides and performs this
    /// skater's actions.
    /// </summary>
    class Skater : Person
    {
        // Variables
        float shootTimer = 1f;
        /// <summary>
        /// Both timers start at 1 second, above every threshold in canShoot (.35), canSwitchPlayers
        /// (.2) and canAIPassPuck (.4), so a new skater can act at once.
        /// </summary>
        float switchTimer = 1f;
        public int point = 1;


        // Constructors
        public Skater(int skaterID, bool skaterIsHome)
        {
            // Away skaters start at (150, 240 + id*100); home skaters are then moved to (-200, 300
            // + id*100). For example, home id 1 starts at (-200, 400).
            setPlayerType(PlayerType.Skater);
            setSpeed(6.0f);
            setAcceleration(.35f);

            setPosition(150, 240 + (skaterID * 100));
            if (skaterIsHome) setPosition(-200, 300 + (skaterID * 100));

            // Every skater starts AI-controlled; a human takes one over later through setUser.
            setUser(Person.UserControlled.AI);

            setID(skaterID);
            setHomeTeam(skaterIsHome);
            // The stick side is the opposite of the home flag, so the two teams hold sticks on
            // opposite sides.
            setStickSide(!skaterIsHome);

            setButtonPressed(ButtonPressed.None);
            setPreviousButtonPressed(ButtonPressed.None);
        }


        // Methods
        // Resets
        public void resetSkater()
        {
            // reset positions, button pressed, resets delays
            setPosition(150, 240 + (getID() * 100));
            // Uses the same start positions as the constructor, so a reset puts the skater back
            // where it began.
            if (isOnHomeTeam()) setPosition(-200, 300 + (getID() * 100));

            setButtonPressed(ButtonPressed.None);
            setPreviousButtonPressed(ButtonPressed.None);

            resetButtonDelay(false);
            resetHitDelayTimer(false);
            resetHitTimer(false);
            resetOuchTimer(false);
            // Passing false sets the timer to 1 second, so shooting is allowed right after a
            // reset. switchTimer is not touched here.
            resetShootTimer(false);
        }
        /// <summary>
        /// Passing true starts a fresh cooldown from 0. Passing false sets 1 second, which already
        /// clears the shot threshold of .35.
        /// </summary>
        public void resetShootTimer(bool toZero)
        {
            if (toZero) shootTimer = 0;
            else shootTimer = 1.0f;
        }
        /// <summary>
        /// Passing true blocks switching for .2 s and AI passing for .4 s. Passing false clears
        /// both.
        /// </summary>
        public void resetSwitchTimer(bool toZero)
        {
            if (toZero) switchTimer = 0;
            else switchTimer = 1.0f;
        }


        // Gets input from user depending on controller type
        public void getInput()
        {
            // AI skaters skip this method entirely; getAI drives them instead.
            if (isHuman())
            {
                KeyboardState keyboard = Keyboard.GetState();
                // A default GamePadState has no buttons down and centered sticks. If the user is
                // none of One to Four, only the keyboard counts.
                GamePadState gamepad = new GamePadState();
                if (getUser() == UserControlled.One) gamepad = GamePad.GetState(PlayerIndex.One);
                else if (getUser() == UserControlled.Two) gamepad = GamePad.GetState(PlayerIndex.Two);
                else if (getUser() == UserControlled.Three) gamepad = GamePad.GetState(PlayerIndex.Three);
                else if (getUser() == UserControlled.Four) gamepad = GamePad.GetState(PlayerIndex.Four);

                // Moving controller
                if (isMovingControlled())
                {
                    Vector2 input = gamepad.ThumbSticks.Left;   // thumbsticks
                    // The thumbstick reports up as positive Y, but screen Y grows downward, so Y
                    // is flipped.
                    input.Y *= (-1);

                    // keyboards
                    if (keyboard.IsKeyDown(Keys.Left) || gamepad.IsButtonDown(Buttons.DPadLeft)) input.X += (-1);
                    // Keys and D-pad add to the stick value instead of replacing it, so pressing
                    // both can push a component past 1.
                    if (keyboard.IsKeyDown(Keys.Right) || gamepad.IsButtonDown(Buttons.DPadRight)) input.X += 1;
                    if (keyboard.IsKeyDown(Keys.Up) || gamepad.IsButtonDown(Buttons.DPadUp)) input.Y += (-1);
                    if (keyboard.IsKeyDown(Keys.Down) || gamepad.IsButtonDown(Buttons.DPadDown)) input.Y += 1;

                    // make sure keyboard is slower than thumbstick
                    if (gamepad.ThumbSticks.Left == Vector2.Zero)
                    {
                        // Only keyboard or D-pad diagonals are scaled. (1,1) has length 1.414;
                        // after multiplying by about 0.785 it becomes about (0.785, 0.785), length
                        // about 1.11.
                        if (input.X != 0 && input.Y != 0)
                        {
                            input *= MathHelper.PiOver4;
                        }
                    }

                    setDirection(input);

                    if (input != Vector2.Zero)
                    {
                        // Human skaters move at 5.8 while steering. With no input the speed is
                        // left as it was.
                        setSpeed(5.8f);
                    }
                }

                // button controller
                // remember last frame's button
                setPreviousButtonPressed(getButtonPressed());

                // changes current frame's button
                if (gamepad.IsButtonDown(Buttons.A) || keyboard.IsKeyDown(Keys.F)) setButtonPressed(ButtonPressed.A);
                else if (gamepad.IsButtonDown(Buttons.B) || keyboard.IsKeyDown(Keys.Space)) setButtonPressed(ButtonPressed.B);
                else if (gamepad.IsButtonDown(Buttons.X) || keyboard.IsKeyDown(Keys.D)) setButtonPressed(ButtonPressed.X);
                else setButtonPressed(ButtonPressed.None);
            }
        }
        // AI controller
        public void getAI(Skater teammate, Puck puck, Goalie enemyGoalie)
        {
            // resets button pressed to nothing
            if (!isButtonDelayed())
            {
                // Because the current button is cleared first, the previous button also ends up
                // None. While a button delay runs, an AI press such as a pass or shot survives
                // until it is acted on.
                setButtonPressed(ButtonPressed.None);
                setPreviousButtonPressed(getButtonPressed());
            }

            // 1) get AI going
            if (isMovingControlled() && BlockeyGame.difficulty != BlockeyGame.Difficulty.Practice)
            {
                // change AI speed
                if (teammate.isAI())
                {
                    // Speed depends on difficulty only when both teammates are AI. Any other
                    // difficulty value leaves the speed unchanged.
                    if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Easy) setSpeed(4f);
                    else if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Normal) setSpeed(5.1f);
                    else if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Hard) setSpeed(6.0f);
                }
                // harder if player is human
                else
                {
                    // Against a human teammate on the same team, the AI uses a fixed 5.5 at every
                    // difficulty.
                    setSpeed(5.5f);
                }

                // move with puck = slower!
                if (puck.isOwnedByThisGuy(getID()))
                {
                    // Carrying the puck lowers the speed: Easy 3, Normal 5, Hard 5.5, or 5 beside
                    // a human teammate.
                    if (teammate.isAI())
                    {
                        if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Easy) setSpeed(3f);
                        else if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Normal) setSpeed(5f);
                        else if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Hard) setSpeed(5.5f);
                    }
                    else
                    {
                        setSpeed(5f);
                    }
                }

                // determines if this guy or his teamate owns the puck
                bool thisman = puck.isOwnedByThisGuy(getID());
                // Ownership is checked by ID for both skaters. This picks which branch below runs:
                // loose puck, this skater carrying it, or the teammate carrying it.
                bool otherMan = puck.isOwnedByThisGuy(teammate.getID());

                // check which teammate is closer
                Vector2 puckCenter = new Vector2(puck.getPosition().X + 20, puck.getPosition().Y + 20);
                // Centers use fixed offsets: (20,20) into the puck and (25,91) into a skater's
                // sprite, near the feet.
                Vector2 teammateCenter = new Vector2(teammate.getPosition().X + 25, teammate.getPosition().Y + 91);
                Vector2 thisSkaterCenter = new Vector2(this.getPosition().X + 25, this.getPosition().Y + 91);
                Vector2 skaterToPuck = teammateCenter - puckCenter;
                float distToTeammate = Math.Abs(skaterToPuck.Length());
                float distToThisSkater = Math.Abs(((thisSkaterCenter) - (puckCenter)).Length());
                // difficulty stuff
                if (!thisman && !otherMan && BlockeyGame.difficulty != BlockeyGame.Difficulty.Practice)
                {
                    // This skater chases when it is closer to the puck, with a 1-unit allowance,
                    // or when the teammate is on the ground. Otherwise it only shadows the puck
                    // horizontally.
                    if ((distToThisSkater - 1.0f) < distToTeammate || teammate.isOnGround())
                    {
                        // the diving if in front of puck
                        if (!thisman && !otherMan && puck.isControlled())
                        {
                            // Dive range shrinks as difficulty rises: 340 on Easy, 290 on Normal,
                            // 240 on Hard. For example, at distance 300 only an Easy skater dives.
                            if (Math.Abs(distToThisSkater) < 340 && BlockeyGame.difficulty == BlockeyGame.Difficulty.Easy)
                            {
                                setButtonPressed(ButtonPressed.X);
                            }
                            else if (Math.Abs(distToThisSkater) < 290 && BlockeyGame.difficulty == BlockeyGame.Difficulty.Normal)
                            {
                                setButtonPressed(ButtonPressed.X);
                            }
                            else if (Math.Abs(distToThisSkater) < 240 && BlockeyGame.difficulty == BlockeyGame.Difficulty.Hard)
                            {
                                setButtonPressed(ButtonPressed.X);
                            }
                        }
                        // go towards puck
                        Vector2 toPuck = thisSkaterCenter - puckCenter;
                        // If the two centers coincide, the vector is zero and Normalize yields NaN
                        // components; the check below catches that.
                        toPuck.Normalize();
                        // toPuck points from the puck to the skater, so it is flipped to point
                        // toward the puck.
                        toPuck *= (-1);
                        if (Single.IsNaN(toPuck.X) || Single.IsNaN(toPuck.Y))
                        {
                            // Falls back to straight up so the direction never holds NaN.
                            toPuck = new Vector2(0, -1);
                        }
                        setDirection(toPuck);
                    }
                    else
                    {
                        // go to your side
                        if (puckCenter.X < thisSkaterCenter.X)
                        {
                            // Setting Y to 0 keeps the skater in its row. Within the 50-unit band
                            // around its center, the last direction is kept.
                            setDirection(-1, 0);
                        }
                        else if (puckCenter.X > thisSkaterCenter.X + 50)
                        {
                            setDirection(1, 0);
                        }
                    }
                }
                else
                {
                    // 2) Do stuff
                    // this skater owns puck
                    if (thisman)
                    {
                        // 2.1) Look at goalie
                        Vector2 direction = Vector2.Zero;
                        // The carrier always heads toward the opposing end: right for the home
                        // team, left for the away team.
                        if (this.isOnHomeTeam()) direction.X = 1;
                        else direction.X = -1;
                        const int midUpper = 400;
                        const int midLower = 600;
                        // Y 500 splits the rink into two lanes. The upper lane steers toward
                        // 360–400 and the lower lane toward 600–640. For example, Y 420 gives -1
                        // (up) and Y 650 gives -1 (up). At exactly 500, Y stays 0.
                        if (thisSkaterCenter.Y < 500)   // upper side
                        {
                            if (thisSkaterCenter.Y > midUpper) direction.Y = -1;    // I am lower than the middle
                            else if (thisSkaterCenter.Y < midUpper - 40) direction.Y = 1;   // I am higher than the middle
                        }
                        else if (thisSkaterCenter.Y > 500)  // lower side
                        {
                            if (thisSkaterCenter.Y < midLower) direction.Y = 1; // I am higher than the middle
                            else if (thisSkaterCenter.Y > midLower + 40) direction.Y = -1;  // I am lower than the middle
                        }
                        setDirection(direction);

                    }
                    // other team owns the puck
                    else
                    {
                        // 2.2) Check skater position
                        // check puck pos
                        if(puckCenter.X < thisSkaterCenter.X)
                        {
                            // This branch runs when the puck ID check matches the teammate. The
                            // skater keeps level with the puck horizontally, using the same
                            // 50-unit dead band as the loose-puck case.
                            setDirection(-1, 0);
                        }
                        else if(puckCenter.X > thisSkaterCenter.X + 50)
                        {
                            setDirection(1, 0);
                        }

                        // 2.3) Check rows
                        float distToPuckLevel = Math.Abs(thisSkaterCenter.Y - teammateCenter.Y);
                        if (distToPuckLevel < 150f)  // allow X to move
                        {
                            // A low teammate (Y > 550) sends this skater up, and a high one (Y <
                            // 450) sends it down. In between, it moves further away on whichever
                            // side it already is.
                            if (teammateCenter.Y > 550) setDirection(getDirection().X, -1);
                            else
                            {
                                if (teammateCenter.Y < 450) setDirection(getDirection().X, 1);
                                else
                                {
                                    if(thisSkaterCenter.Y > teammateCenter.Y) setDirection(getDirection().X, 1);
                                    else setDirection(getDirection().X, -1);
                                }
                            }
                            
                        }
                        else if (thisSkaterCenter.Y > 700)
                        {
                            // Once more than 150 from the teammate, the skater is only kept inside
                            // the 300–700 band.
                            setDirection(getDirection().X, -1);
                        }
                        else if (thisSkaterCenter.Y < 300)
                        {
                            setDirection(getDirection().X, 1);
                        }

                        // normalize direction (MUST BE AT VERY END)
                        Vector2 direc = getDirection();
                        // This runs after both the X and Y steps so diagonal chase speed matches
                        // straight speed. A zero direction stays zero, as Normalize would make it
                        // NaN.
                        if (direc != Vector2.Zero) direc.Normalize();
                        setDirection(direc);
                    }

                    // 4) Shoot Puck if they aren't switching players
                    if (thisman && this.canShoot())
                    {
                        // 4.1) Pass if past the middle and teammate can do the same
                        if ((this.isOnAwayTeam() && this.getCollistionRect().Left < -350) || (this.isOnHomeTeam() && this.getCollistionRect().Right > 350))
                        {
                            // angle of pass
                            Vector2 passDirection = teammateCenter - thisSkaterCenter;
                            passDirection.Normalize();
                            // A pass is made only when the teammate lies mostly straight above or
                            // below (|x| < .5 and |y| > .7). The switch timer must also exceed .4,
                            // and the teammate must be moving-controlled.
                            if (Math.Abs(passDirection.X) < .5 && Math.Abs(passDirection.Y) > .7 && canAIPassPuck() && teammate.isMovingControlled())
                            {
                                // The button delay keeps the next getAI call from clearing A
                                // before doAction reads it.
                                resetButtonDelay(true);
                                setButtonPressed(ButtonPressed.A);
                                this.resetShootTimer(true);
                            }
                            // 4.2) Shoot if  nobody can do anything
                            else
                            {
                                // puckToPost points from the post to the puck. Flipping Y and then
                                // forcing the X sign below turns it into an aim from the puck at
                                // the post.
                                Vector2 postOne = new Vector2(-650, 390);   // left post at top
                                if (this.isOnHomeTeam()) postOne.X = 650;   // right post if you are this team
                                Vector2 puckToPost = puckCenter - postOne;
                                Rectangle goalie = enemyGoalie.getCollistionRect();
                                // The shot goes to the post away from the goalie. A goalie
                                // centered above Y 500 moves the target from Y 390 to Y 610.
                                if (goalie.Center.Y < 500)  // if goalie is at top: aim at the lower post
                                {
                                    postOne.Y = 610;
                                    puckToPost = puckCenter - postOne;
                                }
                                puckToPost.Y *= (-1);   // for axis change
                                puckToPost.Normalize();
                                Random ran = new Random();
                                // The roll 0–9 sets both whether the aim is skewed and how much,
                                // through percentBonus.
                                int outOf10 = ran.Next(10);   // difficult where it is 
                                float percentBonus = 1f + ((1f + (outOf10 * 2f)) / 10f);
                                // Lower difficulties skew the aim more often but by smaller
                                // factors. Easy and Practice skew 70% of shots by x1.1 to 2.9. Normal
                                // skews 50% by x1.375 to 3.625. Hard skews 30% by x1.65 to 4.35.
                                // Stretching Y then renormalizing turns the shot away from the
                                // post line.
                                if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Easy || BlockeyGame.difficulty == BlockeyGame.Difficulty.Practice)
                                {
                                    if (outOf10 < 7)
                                    {
                                        puckToPost.Y *= (percentBonus);
                                    }
                                }
                                else if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Normal)
                                {
                                    if (outOf10 < 5)
                                    {
                                        puckToPost.Y *= (percentBonus * 1.25f);
                                    }
                                }
                                else if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Hard)
                                {
                                    if (outOf10 < 3)
                                    {
                                        puckToPost.Y *= (percentBonus * 1.5f);
                                    }
                                }

                                puckToPost.Normalize();
                                // After renormalizing, X is forced toward the opposing goal
                                // whatever its sign was. For example, a home puck at (400,500)
                                // aiming at (650,610) gives (-250,-110). After the Y flip that
                                // becomes (-250,110), which normalizes to (-0.915,0.403), and X is
                                // forced to +0.915.
                                if (this.isOnAwayTeam()) puckToPost.X = -Math.Abs(puckToPost.X);
                                else puckToPost.X = Math.Abs(puckToPost.X);
                                setDirection(puckToPost);
                                setButtonPressed(ButtonPressed.B);
                                resetButtonDelay(true);
                                this.resetShootTimer(true);
                            }                            
                            // Both skaters' switch timers restart, so neither can AI-pass for .4 s
                            // after this pass or shot.
                            this.resetSwitchTimer(true);
                            teammate.resetSwitchTimer(true);
                        }
                    }

                    // 5) Keep skater within bounds
                    if (thisman)
                    {
                        // A carrier with its center past ±625 shoots at once. Only past ±630 is X
                        // turned back toward center; between the two limits the current X
                        // direction is kept.
                        if (this.getCollistionRect().Center.X > 625 || this.getCollistionRect().Center.X < -625)
                        {
                            if (this.getCollistionRect().Center.X > 630)   setDirection(-1, this.getDirection().Y);
                            else if (this.getCollistionRect().Center.X < -630)   setDirection(1, this.getDirection().Y);
                            setButtonPressed(ButtonPressed.B);
                            resetShootTimer(true);
                        }
                    }
                }
            }
        }



        // Pressed Button
        private void doAction(Skater teammate, Puck puck, bool goalScored)
        {
            // Actions fire only on the frame a button goes down. Holding a button does nothing
            // more until it is released.
            if (getLastButtonPressed() == ButtonPressed.None)
            {
                switch (getButtonPressed())
                {
                    case ButtonPressed.None: break;

                    case ButtonPressed.A:
                        // After a goal, A does nothing, so passes and switches stop.
                        if (!goalScored)
                        {
                            if (puck.isOwnedByThisGuy(getID()))
                                passPuck(teammate, puck);
                            else
                                switchSkaters(teammate);
                        }
                        break;

                    case ButtonPressed.B:
                        // shootPuck checks ownership itself, so B with a puck someone else holds
                        // changes nothing.
                        if (puck.isControlled())
                            shootPuck(puck);
                        break;

                    case ButtonPressed.X:
                        if (!puck.isOwnedByThisGuy(getID()))   // if arent holding the puck
                            if (hitDelay > .3f) divingHit();           // hit
                        break;
                }
            }
        }
        private void shootPuck(Puck puck)
        {
            if (puck.isOwnedByThisGuy(this.getID()))
            {
                // An ID of -1 frees the puck. The shot then travels at 15 along the skater's
                // current direction.
                puck.setControllingSkaterID(-1);
                puck.setSpeed(15f);
                puck.setDirection(this.getDirection());
                resetShootTimer(true);
                // Stopping the cue that is playing first means only one sound plays from this
                // skater at a time.
                if (this.cue.IsPlaying == true)                    cue.Stop(AudioStopOptions.AsAuthored);
                this.blockeyBank.PlayCue("shot");
            }
        }
        private void passPuck(Skater teammate, Puck puck)
        {
            if (puck.isOwnedByThisGuy(this.getID()))
            {
                // Both positions are top-left corners with the same sprite size, so their
                // difference equals the difference of the centers.
                Vector2 passToTeammate = teammate.getPosition() - this.getPosition();
                passToTeammate.Normalize();
                puck.setDirection(passToTeammate);
                // Passes travel at 13, slower than the 15 of a shot.
                puck.setSpeed(13f);
                puck.setControllingSkaterID(-1);
                resetShootTimer(true);
                if (this.cue.IsPlaying == true)  cue.Stop(AudioStopOptions.AsAuthored);
                this.blockeyBank.PlayCue("pass");
            }
        }
        private void switchSkaters(Skater teammate)
        {
            // Control moves only from a human skater to an AI teammate, and only when this
            // skater's switch cooldown is over.
            if (this.isHuman() && teammate.isAI() && this.canSwitchPlayers())
            {
                // teammate gets "switched"
                teammate.setUser(this.getUser());
                // Both skaters get A as current and previous, so the held A counts as already
                // pressed and does not fire again on either skater.
                teammate.setButtonPressed(ButtonPressed.A);
                teammate.setPreviousButtonPressed(ButtonPressed.A);
                teammate.resetSwitchTimer(true);

                // this guy steps down
                this.setUser(UserControlled.AI);
                this.setButtonPressed(ButtonPressed.A);
                this.setPreviousButtonPressed(ButtonPressed.A);
                resetSwitchTimer(true);
            }
        }


        // When touches Goalie
        public void touchedGoalie(Rectangle goalieCollRect, Puck puck)
        {
            // Only the first statement that reverses the direction affects movement. The skater
            // bounces straight back at 13 and starts its ouch timer.
            if (this.isTouchingMoveable(goalieCollRect))
            {
                // bounce off the goalie
                Vector2 gAngle = this.getDirection();
                if (this.isOnHomeTeam()) gAngle.X = Math.Abs(gAngle.X);
                else gAngle.X = -Math.Abs(gAngle.X);
                gAngle.Y = gAngle.Y / 2;
                this.setDirection(-this.getDirection());
                this.setSpeed(13);
                this.resetOuchTimer(true);
                // change puck's position
                if (puck.isOwnedByThisGuy(this.getID()))
                {
                    // A carried puck is knocked loose along the bounce direction at three quarters
                    // of the skater's speed: 13 × .75 = 9.75.
                    puck.setDirection(this.getDirection());
                    puck.setSpeed(this.getSpeed() * .75f);
                    puck.setControllingSkaterID(-1);
                }
                if (this.cue.IsPlaying == true) this.cue.Stop(AudioStopOptions.AsAuthored);
                this.blockeyBank.PlayCue("thump");
            }
        }
        // When hit a ref
        public void touchedReff(Reff reff)
        {
            // A ref is knocked only by a skater that is hitting. The ref takes the skater's
            // direction at 1.5 times its speed.
            if (this.isTouchingMoveable(reff.getCollistionRect()) && this.isHitting())
            {
                reff.setDirection(this.getDirection());
                reff.setSpeed(this.getSpeed() * 1.5f);
                reff.resetOuchTimer(true);
                // Passing false sets the hit timer back with a non-zero reset, so one dive cannot
                // keep pushing the ref.
                this.resetHitTimer(false);
                if (this.cue.IsPlaying == true) this.cue.Stop(AudioStopOptions.AsAuthored);
                this.blockeyBank.PlayCue("thump");
            }
        }



        // Update methods
        private void updateSkaterTimer(GameTime gameTime)
        {
            // Timers count up in seconds. At 60 frames per second, a zeroed shootTimer passes .35
            // after about 21 frames.
            shootTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            switchTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            updatePersonTimers(gameTime);
        }
        // Update the skater with collisions
        public void updateSkater(GameTime gameTime, Skater mate, Puck puck, bool goalScored)
        {
            // Person state is updated first and the collision strip rebuilt next, so actions in
            // doAction see this frame's position.
            updatePerson();
            setCollisionRect();
            
            this.doAction(mate, puck, goalScored);

            // Timers advance after doAction, so a timer zeroed by this frame's action still counts
            // this frame's time.
            this.updateSkaterTimer(gameTime);
        }
        /// <summary>
        /// The collision box is a 40-high strip straddling the sprite's bottom edge, 30 wider than
        /// the sprite. Facing up or down, it overhangs 15 on each side. Facing left, the extra 30
        /// lies to the left. For all other facings, it lies to the right.
        /// </summary>
        public void setCollisionRect()
        {
            if(this.getFaceDirection() == FaceDirection.Up || this.getFaceDirection() == FaceDirection.Down)
            {
                setCollisionRect(
                    new Rectangle(((int)this.getPosition().X - 15), (int)this.getPosition().Y + getHeight() - 20, getWidth() + 30, 40));
            }
            else if(this.getFaceDirection() == FaceDirection.DownLeft || this.getFaceDirection() == FaceDirection.Left || this.getFaceDirection() == FaceDirection.UpLeft)
            {
                setCollisionRect(
                    new Rectangle(((int)this.getPosition().X - 30), (int)this.getPosition().Y + getHeight() - 20, getWidth() + 30, 40));
            }
            else
            {
                setCollisionRect(
                    new Rectangle(((int)this.getPosition().X), (int)this.getPosition().Y + getHeight() - 20, getWidth() + 30, 40));
            }
        }


        // Can things happen?
        public bool canPickUpPuck()
        {
            // Only the moving-controlled skater can take the puck. A skater who just shot or
            // passed cannot grab it back for .35 s.
            if (this.isMovingControlled() && this.canShoot()) return true;
            else return false;
        }
        public bool canShoot()
        {
            if (shootTimer > .35f) return true;
            else return false;
        }
        public bool canSwitchPlayers()
        {
            if (switchTimer > .2f) return true;
            else return false;
        }
        public bool canAIPassPuck()
        {
            if (switchTimer > .4f) return true;
            else return false;
        }
    }
}
