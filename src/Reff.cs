/*
 * Runs the referee, a Person who walks back into a fixed strip and then follows the puck sideways
 * within it. ID_playerAngryAt marks a player he is angry at; values 0–3 count as angry, and while
 * angry getAI leaves his direction at zero. Each frame, getAI sets the direction and speed, and
 * updateReff runs the base update, rebuilds the collision box and advances the base timers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Blockey
{
    class Reff : Person
    {
        public Rectangle reffArea;
        /// <summary>
        /// The value -1 means not angry; only 0–3 count as angry, so 4 or higher, or any other
        /// negative, counts as calm.
        /// </summary>
        private int ID_playerAngryAt = -1;

        public int getPlayerAngryAt()
        {
            return ID_playerAngryAt;
        }

        public void setPlayerAngryAt(int ID)
        {
            ID_playerAngryAt = ID;
        }
      
        
        public Reff()
        {
            setPlayerType(Person.PlayerType.Reff);
            setSpeed(2);
            setAcceleration(.35f);
            setPosition(-25, 230);
            setUser(UserControlled.AI);
            setID(8);
            setHomeTeam(false);
            setStickSide(false);
            setZPos(0f);
            setButtonPressed(Person.ButtonPressed.None);
            setPreviousButtonPressed(Person.ButtonPressed.None);
            // The strip covers X -200 to 200 and Y 230 to 250; it is tested against a point 25
            // right of the referee's left edge, at his feet.
            reffArea = new Rectangle(-200, 230, 400, 20);

        }

        public bool isAngry()
        {
            if (ID_playerAngryAt >= 0 && ID_playerAngryAt < 4)
                return true;
            return false;

        }

        public bool isNotAngry()
        {
            if (ID_playerAngryAt >= 0 && ID_playerAngryAt < 4)
                return false;
            return true;

        }
        
        public bool isInPosition()
        {
            // Rectangle.Contains excludes the right and bottom edges, so feet at Y 250 count as
            // outside.
            Point refPoint = new Point((int)getPosition().X+25, (int)getPosition().Y + getHeight());
            if ( reffArea.Contains(refPoint) )
            {
                return true;
            }
            return false;
        }

        public void getAI(Puck puck, Vector2 skaterPositionAngryAt)
        {
            Vector2 puckPosition = puck.getPosition();
            puckPosition += new Vector2(20, 20);

            Point position = new Point((int)getPosition().X+25,(int)getPosition().Y+getHeight());
            Vector2 direct = Vector2.Zero;
            setSpeed(2.5f);
            if (isNotAngry())
            {
                // Outside the strip each axis heads back on its own; for example, feet at (250,
                // 260) give direction (-1, -1).
                if (!reffArea.Contains(position))
                {
                    if (position.Y >= reffArea.Bottom)
                        direct.Y = -1;
                    else if (position.Y <= reffArea.Top)
                        direct.Y = 1;
                    else
                    {
                        direct.Y = 0;
                    }

                    if (position.X >= reffArea.Right)
                        direct.X = -1;
                    else if (position.X <= reffArea.Left)
                        direct.X = 1;
                    else
                    {
                        direct.X = 0;
                    }
                }
                else
                {
                    // Within 25 of either end, with the puck farther out on that side, speed drops
                    // to 0 so he stops at the end instead of following.
                    if (position.X < (reffArea.Left + 25) &&  puck.getCollistionRect().Left < position.X
                        || position.X > (reffArea.Right - 25) && puck.getCollistionRect().Right > position.X)
                        setSpeed(0f);
                    if (position.X > puck.getCollistionRect().Right)
                        direct.X = -1;
                    else if (position.X < puck.getCollistionRect().Left)
                        direct.X = 1;

                    // When the reference point lies within the puck's horizontal span, he stands
                    // still, with zero speed and direction (0, 1).
                    if (direct == Vector2.Zero)
                    {
                        direct = new Vector2(0, 1);
                        setSpeed(0f);
                    }
                }
            }
                                                        
            // While angry, direct is never changed, so he is given a zero direction.
            setDirection(direct);

            
        }

        public void setCollisionRect()
        {
            // The box is 60 tall around the feet and reaches 30 past each side of the sprite, the
            // same shape as a non-diving goalie's box.
            setCollisionRect(new Rectangle((int)getPosition().X - 30, (int)getPosition().Y + getHeight() - 30, getWidth() + 60, 60));

        }

        public void updateReff(GameTime gameTime)
        {
            updatePerson();

            setCollisionRect();

            updatePersonTimers(gameTime);
        }

    }

}
