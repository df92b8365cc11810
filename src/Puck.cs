/*
 * Runs the puck, a Moveable whose holder is tracked in controllingSkaterID: -1 means free and 0–3
 * means held. skaterCollision gives the puck to a skater who touches it and can pick it up, and
 * moveWithOwner then keeps it beside that skater's stick. A free puck moves through updatePuck.
 * goalCollision bounces it off a goal frame, and goalieCollision bounces it off a goalie.
 * goalieCollision also sets the goalie's isSavingPuck flag, which goalCollision reads, and records
 * saves in Stats.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blockey
{
    class Puck : Moveable
    {
        /// <summary>
        /// The value -1 means free and 0–3 means held; any other value counts as neither held nor
        /// free.
        /// </summary>
        private int controllingSkaterID;
        private int lastControllingSkaterID;
        /// <summary>
        /// Holds the home flag of the last skater to pick up the puck, passed to
        /// Stats.updateShotStat as the shooter's side; before any pickup it is false.
        /// </summary>
        bool lastSkaterHomeStatus;


        public int getControllingSkaterID()
        {
            return controllingSkaterID;
        }

        public void setControllingSkaterID(int newID)
        {
                controllingSkaterID = newID;
        }

        public int getLastControllingSkaterID()
        {
            return lastControllingSkaterID;
        }

        /// <summary>
        /// Stores the current holder as the last holder.
        /// </summary>
        public void setLastControllingSkaterID()
        {
            lastControllingSkaterID = controllingSkaterID;
        }


        public Puck()
        {
            setHeight(40);
            setWidth(40);
            setSpeed(0f);
            setAcceleration(.07f);
            setDirection(Vector2.Zero);
            // The centre spawn point; resetToCenter repeats these values, and the 40x40 size is
            // what the +20 centre offsets in Goalie and Reff assume.
            setPosition(-20, 480);
            setZPos(.1f);
            controllingSkaterID = -1;
        }

        public bool isControlled()
        {
            if (controllingSkaterID >= 0 && controllingSkaterID < 4)
                return true;
            return false;
        }

        public bool isFree()
        {
            if (controllingSkaterID == -1)
                return true;
            return false;
        }

        public bool isOwnedByThisGuy(int skaterID)
        {
            if (skaterID == controllingSkaterID)
                return true;
            return false;
        }

        public bool isInGoal(Immoveable goal)
        {
            if (goal.isContaining(getCollistionRect()))
                return true;
            return false;
        }

        public void resetToCenter()
        {
            setSpeed(0f);
            setDirection(Vector2.Zero);
            setPosition(-20, 480);
            controllingSkaterID = -1;
        }

        public void setCollisionRect()
        {
            setCollisionRect(new Rectangle((int)getPosition().X, (int)getPosition().Y, getWidth(), getHeight()));
        }

        public void moveWithOwner(Skater owner)
        {
            // Speed and direction are zeroed so the held puck has no motion of its own; the box is
            // built before the move, from the previous position.
            setSpeed(0f);
            setDirection(0f, 0f);
            setCollisionRect();
            if (owner.stickIsOnLeft())
            {
                // The puck is placed at the owner's bottom centre, 20 up; with a 40-wide puck, the
                // -60 offset puts its right edge 20 left of centre and the +20 offset puts its
                // left edge 20 right of it.
                setPosition(owner.getPosition() + new Vector2(owner.getWidth() / 2, owner.getHeight()) +
                                                new Vector2(-60, -20));
            }
            else
            {
                setPosition(owner.getPosition() + new Vector2(owner.getWidth() / 2, owner.getHeight()) +
                                                new Vector2(20, -20));
            }
        }

        public void goalCollision(Immoveable goal, Goalie goalie)
        {
            Rectangle puckRect = getCollistionRect();
            // Only a free puck bounces; a held puck passes through goal frames.
            if (goal.isTouching(puckRect) && isFree())
            {
                Vector2 newDirection = getDirection();
                Vector2 newGoalDirect = Vector2.Zero;
                // The new direction is built one component at a time, and a component left at 0
                // means keep the old value; touching the top forces negative Y and touching the
                // bottom forces positive Y.
                if (goal.isTouchingTop(puckRect))
                {
                    newGoalDirect.Y = -Math.Abs(newDirection.Y);
                }
                else if (goal.isTouchingBottom(puckRect))
                {
                    newGoalDirect.Y = Math.Abs(newDirection.Y);
                }
                // On the left side a home goal sets X positive, while an away goal sets it
                // negative only at a top or bottom corner; on the right side an away goal sets X
                // negative, while a home goal sets it positive only at a corner.
                if (goal.isTouchingLeft(puckRect))
                {
                    if (goal.getType() == Immoveable.ImmoveableType.HomeGoal)
                        newGoalDirect.X = Math.Abs(newDirection.X);

                    if (goal.getType() == Immoveable.ImmoveableType.AwayGoal)
                        if (goal.isTouchingTop(puckRect) || goal.isTouchingBottom(puckRect))
                            newGoalDirect.X = -Math.Abs(newDirection.X);
                }
                else if (goal.isTouchingRight(puckRect))
                {
                    if (goal.getType() == Immoveable.ImmoveableType.AwayGoal)
                        newGoalDirect.X = -Math.Abs(newDirection.X);

                    if (goal.getType() == Immoveable.ImmoveableType.HomeGoal)
                        if (goal.isTouchingTop(puckRect) || goal.isTouchingBottom(puckRect))
                            newGoalDirect.X = Math.Abs(newDirection.X);
                }
                // An inner zone 120x280 starts 10 below the goal's top and moves 20 left for goals
                // at positive X; inside it, with no save in progress, the inner top sends Y
                // positive and the inner bottom sends it negative.
                Rectangle topSide = new Rectangle((int)goal.getPosition().X, (int)goal.getPosition().Y + 10, 120, 280);

                if (goal.getPosition().X > 0)
                    topSide.X -= 20;

                if (topSide.Contains(puckRect) && !goalie.isSavingPuck)
                {
                        if (goal.isTouchingInsideTop(puckRect))
                            newGoalDirect.Y = Math.Abs(newDirection.Y);

                        if (goal.isTouchingInsideBottom(puckRect))
                            newGoalDirect.Y = -Math.Abs(newDirection.Y);
                }
                else if (goalie.isSavingPuck)
                {
                    // During a save the goalie's vertical motion sets the sign of Y, and X is sent
                    // away from that goalie's net, positive for home and negative for away,
                    // overriding the frame checks.
                    if (goalie.getDirection().Y > 0)
                        newGoalDirect.Y = Math.Abs(newDirection.Y);
                    if (goalie.getDirection().Y < 0)
                        newGoalDirect.Y = -Math.Abs(newDirection.Y);
                        
                    if (goalie.isOnHomeTeam())
                        newGoalDirect.X = Math.Abs(newDirection.X);
                    else
                        newGoalDirect.X = -Math.Abs(newDirection.X);
                }
                // Example: old (0.5, 0.7) touching the top gives (0, -0.7); moveObject is called
                // with that partial vector, and then X is refilled, giving (0.5, -0.7).
                if (newGoalDirect != newDirection)
                {
                    this.moveObject(newGoalDirect);
                    if (newGoalDirect.X == 0)
                        newGoalDirect.X = newDirection.X;
                    if (newGoalDirect.Y == 0)
                        newGoalDirect.Y = newDirection.Y;

                    setDirection(newGoalDirect);
                }

            }
        }
        /// <summary>
        /// Gives the same result as isFree.
        /// </summary>
        public bool isMovingFreely()
        {

            if ( isFree() )
            {
                return true;
            }
            return false;
        }

        public void skaterCollision(Skater skater)
        {
            // Any skater who touches the puck and can pick it up takes it, even from a current
            // holder; if several qualify in one frame, the last one checked keeps it.
            if (isTouchingMoveable(skater.getCollistionRect()) && skater.canPickUpPuck())
            {
                controllingSkaterID = skater.getID();
                lastControllingSkaterID = controllingSkaterID;
                lastSkaterHomeStatus = skater.isOnHomeTeam();
            }
        }

        public void goalieCollision(Goalie goalie, Stats stats, bool onSameTeam)
        {
            if (isTouchingMoveable(goalie.getCollistionRect()))
            {
                Vector2 newDirection = getDirection();
                // An X between -0.4 and 0.4 is raised to 0.8 so a near-vertical puck still leaves
                // sideways; the sign then points away from the goalie's own net.
                if (newDirection.X < .4f && newDirection.X > -.4f)
                {
                    newDirection.X = .8f;
                }
                if (goalie.isOnHomeTeam())
                {
                    newDirection.X = Math.Abs(newDirection.X);
                }
                else
                {
                    newDirection.X = -Math.Abs(newDirection.X);
                }
                setDirection(newDirection);
                // A puck slower than 5 is sent off at 7, and a faster one keeps its speed.
                if (getSpeed() < 5f)
                {
                    setSpeed(7f);
                }
                else
                {
                    setSpeed(getSpeed());
                }
                // A diving goalie sends the puck off harder, up or down with the dive.
                if (goalie.isDiving())
                {
                    // The X magnitude becomes π/2 ≈ 1.571 while Y keeps its magnitude, with the
                    // sign following the dive; a goalie with no vertical motion leaves Y as it
                    // was.
                    if (goalie.isOnHomeTeam())
                    {
                        newDirection.X = Math.Abs(MathHelper.PiOver2);
                    }
                    else
                    {
                        newDirection.X = -Math.Abs(MathHelper.PiOver2);
                    }
                    if (goalie.getDirection().Y < 0)
                    {
                        newDirection.Y = -Math.Abs(newDirection.Y);
                    }
                    else if (goalie.getDirection().Y > 0)
                    {
                        newDirection.Y = Math.Abs(newDirection.Y);
                    }
                    setDirection(newDirection);
                }
                // A save is counted only on the first frame of contact, while isSavingPuck is
                // still false, and only when the caller says the goalie is on the other team.
                if (!onSameTeam && !goalie.isSavingPuck)
                    stats.updateShotStat(lastSkaterHomeStatus, goalie.isOnAwayTeam());
                // The flag stays set for as long as contact lasts and clears on the first frame
                // without it.
                goalie.isSavingPuck = true;
            }
            else
                goalie.isSavingPuck = false;
        }

        public void updatePuck()
        {
            // The box is rebuilt after the move, so collision checks that follow see the new
            // position.
            acceleration();
            moveObject();
            setCollisionRect();
        }
    }


}
