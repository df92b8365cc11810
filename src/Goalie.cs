/*
 * Runs a goalie: a Person that slides up and down in front of its net and dives at a puck entering
 * a fixed diving strip. The constructor places it at the home or away net and moves the strip to
 * match. getAI picks the vertical direction and may start a dive. updateGoalie runs the base
 * update, rebuilds the collision box, sets the facing and advances the timers. The dive timer is
 * the shared state: divingSave sets it to 0, isDiving holds while it is under 0.8 s, and
 * updateGoalieTimers then parks it at 3 and sets the speed to 2.5.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Blockey
{
    class Goalie : Person
    {
        /// <summary>
        /// Seconds since the dive began; any value of 0.8 or more means not diving, so the start
        /// value of 1.5 means a new goalie isn't diving.
        /// </summary>
        float diveTimer = 1.5f;
        Rectangle divingArea;
        /// <summary>
        /// Puck.goalieCollision sets this while the puck touches this goalie's box and clears it
        /// otherwise, and Puck.goalCollision reads it.
        /// </summary>
        public bool isSavingPuck;

        public void resetDiveTimer(bool toZero)
        {
            if (toZero)
            {
                diveTimer = 0f;
            }
            else
            {
                // 2 is past the 0.8 threshold, so this ends a dive without starting one.
                diveTimer = 2f;
            }
        }

        public Rectangle getDivingArea()
        {
            return divingArea;
        }


        public Goalie(bool goalieIsHome)
        {
           
            setPlayerType(Person.PlayerType.Goalie);
            setSpeed(2); 
            setAcceleration(.3f);
            int hitBoxSize = 25;
            // The strip is 25 wide and spans Y 370–630 at X 625, in front of the away net; a home
            // goalie moves it to X -650.
            divingArea = new Rectangle(650 - hitBoxSize, 370, hitBoxSize, 260);
            if (goalieIsHome)
            {
                setPosition(-630, 400);
                setFaceDirection(Person.FaceDirection.Right);
                setStickSide(false);
                setID(0);
                divingArea.X = -650;
            }
            else
            {
                setPosition(580, 400); 
                setFaceDirection(Person.FaceDirection.Left);
                setStickSide(true);
                setID(1);
            }
            setHomeTeam(goalieIsHome);
            resetOuchTimer(false);
            
           
        }

        public void updateGoalie(GameTime gameTime)
        {
            // setCollisionRect reads the dive state before updateGoalieTimers advances it, so the
            // box uses the timer value from before this frame.
            updatePerson();
            setCollisionRect();
            setGoalieFaceDirection();
            updateGoalieTimers(gameTime);

        }

        private void updateGoalieTimers(GameTime gameTime)
        {
            updatePersonTimers(gameTime);

            diveTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Once past 0.8 the timer is parked at 3, so this branch runs on every non-diving
            // frame and keeps resetting the speed to 2.5 until the next dive sets the timer to 0.
            if ( diveTimer > .8f )
            {
                diveTimer = 3f;
                setSpeed(2.5f);
            }
            setHitTimer(diveTimer);

        }

        public void getAI(Puck puck)
        {
            // puckLevel is the vertical centre of the puck's box, and level is the goalie's feet,
            // which is its position plus its height.
            float puckLevel = puck.getPosition().Y + puck.getCollistionRect().Height/2;
            float level = getPosition().Y + getHeight();
            Vector2 direct = Vector2.Zero;
            setSpeed(2);

            // The feet are kept between Y 413 and 587, the posts at 400 and 600 moved in by 13;
            // beyond a further 5-unit margin the goalie heads straight back, so a level of 595 (>
            // 592) moves it up.
            int goalPointTop = 600 - 13;
            int goalPointBottom = 400 + 13;

            if (level > goalPointTop + 5)
            {
                direct.Y = -1;
            }
            else if (level < goalPointBottom - 5)
            {
                direct.Y = 1;
            }
            else 
            {
                // Inside the band it follows the puck only when the puck is more than 10 units
                // away vertically and one more step at the current speed stays inside the band;
                // otherwise it holds still.
                if (puckLevel - 10 > level && level + getSpeed() < goalPointTop)
                {
                    direct.Y = 1;
                }
                else if (puckLevel + 10 < level && level - getSpeed() > goalPointBottom)
                {
                    direct.Y = -1;
                }
                else
                {
                    direct.Y = 0;
                }
            }
            if ( isNotDiving() )
            {
                float distanceToPuck;
                // A dive needs the puck's box to overlap the strip and the puck's centre (position
                // + 20,20) to be more than 20 units from the point 25 right of the goalie's left
                // edge at foot level.
                if (puck.getCollistionRect().Intersects(divingArea))
                {
                    distanceToPuck = (puck.getPosition() + new Vector2(20,20) - new Vector2(getPosition().X+25, level)).Length();
                    if ( distanceToPuck > 20)
                    {
                        divingSave(distanceToPuck);
                        blockeyBank.PlayCue("whoosh");
                    }

                }
            }
            // Only Y is ever set, and it is set after any dive starts, so a dive moves vertically
            // along the direction chosen above.
            setDirection(direct);

        }

        public void divingSave(float distanceToPuck)
        {
            resetDiveTimer(true);
            // Dive speed depends on difficulty: 14 on Hard, 12.5 on Normal and 11 otherwise.
            if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Hard)
            {
                setSpeed(14f);
            }
            else if (BlockeyGame.difficulty == BlockeyGame.Difficulty.Normal)
            {
                setSpeed(12.5f);
            }
            else
            {
                setSpeed(11f);
            }
            // A puck more than 120 units away gives acceleration 0.5; a closer one gives 0.6.
            if (distanceToPuck > 120f)
            {
                setAcceleration(.5f);
            }
            else
            {
                setAcceleration(.6f);
            }

        }

        public void resetGoalie()
        {
            if (isOnHomeTeam())
            {
                setPosition(-630, 400);
                setFaceDirection(Person.FaceDirection.Right);
                setStickSide(false);
            }
            else
            {
                setPosition(580, 400);
                setFaceDirection(Person.FaceDirection.Left);
                setStickSide(true);
            }
            // Passing false sets the timer to 2, which cancels any dive in progress.
            resetDiveTimer(false);
            resetHitTimer(false);
            resetButtonDelay(false);

        }

        private void setGoalieFaceDirection()
        {
            if (isOnHomeTeam())
            {
                if (getDirection().Y < 0)
                    setFaceDirection(Person.FaceDirection.UpRight);
                else
                    setFaceDirection(Person.FaceDirection.Right);
            }
            else
            {
                if (getDirection().Y < 0)
                    setFaceDirection(Person.FaceDirection.UpLeft);
                else
                    setFaceDirection(Person.FaceDirection.Left);
            }
        }

        public void setCollisionRect()
        {
            // The box is 60 tall around the feet and reaches 30 past each side of the sprite;
            // during a dive it moves 30 up or down with the vertical direction.
            int posTop = (int)getPosition().Y + getHeight() - 30;
            if (isDiving())
            {
                if (getDirection().Y < 0)
                {
                    posTop -= 30;
                }
                if (getDirection().Y > 0)
                {
                    posTop += 30;
                }
            }
            setCollisionRect(new Rectangle((int)getPosition().X - 30, posTop, getWidth() + 60, 60));

        }

        public bool isDiving()
        {
            // isDiving and isNotDiving are exact complements at the 0.8 threshold.
            if (diveTimer < .8f)
                return true;
            return false;
        }

        public bool isNotDiving()
        {
            if (diveTimer >= .8f)
                return true;
            return false;
        }

        public bool isGoalieControlled()
        {
            // True only when the base class reports controlled movement and no dive is under way.
            if (isMovingControlled() && isNotDiving())
                return true;
            return false;
        }
    }

}
