/*
 * Extends the moving object with a hockey player's state: team, controller, facing, stick side and
 * timers that drive hits and knockdowns. updatePersonTimers adds elapsed seconds to each timer
 * every frame, and predicates such as isHitting, isOnGround and isMovingControlled read them, so a
 * dive or a hit passes the player through fixed time windows. updatePerson applies friction,
 * moves, then derives stick side, facing and depth in that order. The drawing helpers turn the
 * same state into sprite cells, offsets and rotations, and the sound calls need the inherited bank
 * and cue set first.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Blockey {
    class Person : Moveable{

        public enum PlayerType { Skater, Goalie, Reff };
        public enum UserControlled { One, Two, Three, Four, AI };
        public enum ButtonPressed { A, B, X, Y, None };
        public enum FaceDirection { Up, Down, Left, Right, UpLeft, UpRight, DownLeft, DownRight};
        private PlayerType playerType;
        private UserControlled userControlled = UserControlled.AI;
        private ButtonPressed currentButtonPressed = ButtonPressed.None;
        private ButtonPressed previousButtonPressed = ButtonPressed.None;
        private FaceDirection faceDirection;
        private int ID;
        private bool homeStatus;
        private bool hasStickOnLeft;

        /// <summary>
        /// Timers count up in seconds. The starting values put the player past every window:
        /// hitTimer 2.5 and ouchTimer 3 are above 2, so the player starts in control, and
        /// buttonDelay 3 is past its quarter second.
        /// </summary>
        private float hitTimer = 2.5f;
        private float ouchTimer = 3;
        private float buttonDelay = 3;
        /// <summary>
        /// hitDelay starts at 1, above the 0.75 that divingHit needs, so the first dive is allowed.
        /// </summary>
        public float hitDelay = 1;


        /// <summary>
        /// A size of 50 by 91 matches the sprite cells cut by getSpriteRectangle.
        /// </summary>
        public Person() {
            setAcceleration(0.5f);
            setSpeed(5f);
            setHeight(91);
            setWidth(50);
            setUser(UserControlled.AI);
        }

        public PlayerType getPlayerType() {
            return playerType;
        }

        public void setPlayerType(PlayerType pt) {
            playerType = pt;
        }

        public UserControlled getUser() {
            return userControlled;
        }

        public void setUser(UserControlled user) {
            userControlled = user;
        }

        public ButtonPressed getButtonPressed() {
            return currentButtonPressed;
        }

        public void setButtonPressed(ButtonPressed pushed) {
            currentButtonPressed = pushed;
        }

        public ButtonPressed getLastButtonPressed() {
            return previousButtonPressed;
        }

        public void setPreviousButtonPressed(ButtonPressed previous) {
            previousButtonPressed = previous;
        }

        public FaceDirection getFaceDirection() {
            return faceDirection;
        }

        public void setFaceDirection(FaceDirection newFace) {
            faceDirection = newFace;
        }

        public int getID() {
            return ID;
        }

        public void setID(int newID) {
            ID = newID;
        }

        public bool isAI() {
            if (userControlled == UserControlled.AI) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only during the first quarter second after resetButtonDelay(true) sets the timer to
        /// zero.
        /// </summary>
        public bool isButtonDelayed() {
            if (buttonDelay < 0.25f) {
                return true;
            }
            return false;
        }

        public bool isHuman() {
            if (!isAI()) {
                return true;
            }
            return false;
        }

        public bool isOnHomeTeam() {
            if (homeStatus) {
                return true;
            }
            return false;
        }

        public bool isOnAwayTeam() {
            if (!homeStatus) {
                return true;
            }
            return false;
        }

        public void setHomeTeam(bool Home) {
            homeStatus = Home;
        }

        public bool isMovingControlled() {
            // Both timers must exceed 2 seconds; a dive or a knockdown sets one to zero, so the
            // player counts as moving freely for two seconds afterwards.
            if (hitTimer > 2f && ouchTimer > 2f) {
                return true;
            }
            return false;
        }

        public bool isMovingFreely() {
            if (isMovingControlled()) {
                return false;
            }
            return true;
        }

        public bool isHitting() {
            // True during the first second of a dive, since divingHit sets hitTimer to zero.
            if (hitTimer <= 1f) {
                return true;
            }
            return false;
        }

        public bool isOnGround() {
            // A knocked-down player is on the ground for 1.6 seconds; a diver who did not connect
            // is on the ground from 1 to 1.6 seconds, right after the one second of hitting.
            if (ouchTimer < 1.6f || (hitTimer > 1 && hitTimer < 1.6f)) {
                return true;
            }
            return false;
        }

        public bool stickIsOnLeft() {
            return hasStickOnLeft;
        }

        public void setStickSide(bool stickSide) {
            hasStickOnLeft = stickSide;
        }

        public void divingHit() {
            // A dive needs the player in control and more than 0.75 seconds since a landed hit
            // last zeroed hitDelay.
            if (isMovingControlled() && hitDelay > 0.75f) {
                setSpeed(13);
                // Zeroing hitTimer opens the one-second hitting window and takes the player out of
                // control until it passes 2.
                resetHitTimer(true);

                // cue must already hold a cue here, because it is read before a new one is
                // assigned.
                if (cue.IsPlaying) {
                    cue.Stop(AudioStopOptions.AsAuthored);
                }
                cue = blockeyBank.GetCue("whoosh");
                cue.Play();
            }
        }

        public void resetHitTimer(bool toZero) {
            if (toZero) {
                hitTimer = 0;
                return;
            }
            hitTimer = 3;
        }

        public void setHitTimer(float newTime) {
            hitTimer = newTime;
        }

        public void resetOuchTimer(bool toZero) {
            if (toZero) {
                ouchTimer = 0;
                return;
            }
            ouchTimer = 3;
        }

        public void resetButtonDelay(bool toZero) {
            if (toZero) {
                buttonDelay = 0;
                return;
            }
            buttonDelay = 3;
        }

        public void resetHitDelayTimer(bool toZero) {
            if (toZero) {
                hitDelay = 0;
                return;
            }
            hitDelay = 3;
        }

        public void setHitDelayTimer(float newTime) {
            hitDelay = newTime;
        }

        public void personCollision(Person person, Puck puck, Stats stats) {
            // Only a player inside the hitting window can knock another down, and only one still
            // in control, so a player already down cannot be hit again.
            if (isTouchingMoveable(person.getCollistionRect()) && isHitting() && person.isMovingControlled()) {
                person.setDirection(getDirection());
                // The victim takes the hitter's heading at 1.5 times the hitter's speed: a diver
                // still at 13 sends them off at 19.5.
                person.setSpeed(getSpeed() * 1.5f);
                person.resetOuchTimer(true);

                // A puck held by the victim is knocked loose in the hitter's direction at three
                // quarters of the hitter's speed.
                if (puck.isOwnedByThisGuy(person.getID())) {
                    puck.setDirection(getDirection());
                    puck.setSpeed(getSpeed() * 0.75f);
                    puck.setControllingSkaterID(-1);
                }
                stats.updateHitStats(isOnHomeTeam());
                if (cue.IsPlaying){
                    cue.Stop(AudioStopOptions.AsAuthored);
                }
                blockeyBank.PlayCue("thump");
                // Setting hitTimer to 3 ends the hitter's dive at once, so they stay on their feet
                // and in control, while zeroing hitDelay blocks another dive for 0.75 seconds.
                resetHitTimer(false);
                resetHitDelayTimer(true);
            }
        }

        public void goalCollision(Immoveable goal) {
            Rectangle playerRect = getCollistionRect();
            if (goal.isTouching(playerRect)) {
                Vector2 playerDir = getDirection();
                Vector2 v = Vector2.Zero;

                // Unlike the rink, pushes go away from the goal: past its top the push is toward
                // smaller Y, past its bottom toward larger Y.
                if (goal.isTouchingTop(playerRect)) {
                    v.Y = -Math.Abs(playerDir.Y);
                }
                else if (goal.isTouchingBottom(playerRect)) {
                    v.Y = Math.Abs(playerDir.Y);
                }

                if (goal.isTouchingLeft(playerRect)) {
                    // Horizontally the push depends on which goal it is, not on which side was
                    // touched: the away goal pushes toward smaller X and the home goal toward
                    // larger X.
                    if (goal.getType() == Immoveable.ImmoveableType.AwayGoal) {
                        v.X = -Math.Abs(playerDir.X);
                    }
                    else if (goal.getType() == Immoveable.ImmoveableType.HomeGoal) {
                        v.X = Math.Abs(playerDir.X);
                    }
                }
                else if (goal.isTouchingRight(playerRect)) {
                    if (goal.getType() == Immoveable.ImmoveableType.AwayGoal) {
                        v.X = -Math.Abs(playerDir.X);
                    }
                    else if (goal.getType() == Immoveable.ImmoveableType.HomeGoal) {
                        v.X = Math.Abs(playerDir.X);
                    }
                }
                // For a freely moving player, an axis already heading the way of the push gets no
                // extra shove, so only motion into the goal is pushed back.
                if (isMovingFreely()) {
                    if (v.X == playerDir.X) {
                        v.X = 0;
                    }
                    if (v.Y == playerDir.Y) {
                        v.Y = 0;
                    }
                }
                moveObject(v);
                // A controlled player also has their heading turned to the push, with untouched
                // axes kept as they were.
                if (isMovingControlled()) {
                    if (v.X == 0) {
                        v.X = playerDir.X;
                    }
                    if (v.Y == 0) {
                        v.Y = playerDir.Y;
                    }
                    setDirection(v);
                }
            }
        }

        public bool isPushingThisButton(ButtonPressed button) {
            if (currentButtonPressed == button) {
                return true;
            }
            return false;
        }

        public void checkWhereStickIs() {
            // Up and Down leave the stick side unchanged, and because updatePerson calls this
            // before setFaceDirection, it follows the facing from the previous update.
            if (getFaceDirection() == FaceDirection.Left || getFaceDirection() == FaceDirection.UpLeft || getFaceDirection() == FaceDirection.DownLeft) {
                hasStickOnLeft = true;
            }
            else if (getFaceDirection() == FaceDirection.Right || getFaceDirection() == FaceDirection.UpRight || getFaceDirection() == FaceDirection.DownRight) {
                hasStickOnLeft = false;
            }
        }

        private void setFaceDirection() {
            Vector2 dir = getDirection();

            // Components within 0.3 of zero count as no movement on that axis: (-0.7, 0.7) gives
            // DownLeft, (-0.7, 0.1) gives Left, and with both within 0.3 the facing stays as it
            // was.
            if (dir.X < -0.3) {
                faceDirection = FaceDirection.Left;
                if (dir.Y >  0.3) {
                    faceDirection = FaceDirection.DownLeft;
                    return;
                }
                else if (dir.Y < -0.3) {
                    faceDirection = FaceDirection.UpLeft;
                    return;
                }
            }
            else if (dir.X > 0.3) { 
                faceDirection = FaceDirection.Right;
                if (dir.Y > 0.3) {
                    faceDirection = FaceDirection.DownRight;
                    return;
                }
                else if (dir.Y < -0.3) {
                    faceDirection = FaceDirection.UpRight;
                    return;
                }
            }
            else {
                if (dir.Y > 0.3) {
                    faceDirection = FaceDirection.Down;
                    return;
                }
                else if (dir.Y < -0.3) {
                    faceDirection = FaceDirection.Up;
                    return;
                }
            }
        }

        public void updatePerson() {
            // Friction is applied before moving, so each step uses the reduced speed: at speed 5
            // the player moves 4.5 times its direction.
            acceleration();
            moveObject();
            checkWhereStickIs();
            setFaceDirection();
            setZPosition();
        }

        public void updatePersonTimers(GameTime gameTime) {
            // Every timer gets the same elapsed seconds, so all the windows above are measured in
            // game time.
            hitTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            ouchTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            buttonDelay += (float)gameTime.ElapsedGameTime.TotalSeconds;
            hitDelay += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public void setZPosition() {
            // Depth grows with the rectangle's top: a top of 400 gives 0.5.
            float zPos = getCollistionRect().Top / 800f;
            setZPos(zPos);
        }

        public Rectangle getSpriteRectangle() {
            // Sprite cells are 50 by 91 on a grid with columns at 3, 54 and 105 and rows at 3 and
            // 97; Left and DownLeft fall through to the first cell.
            int rectX = 3;
            int rectY = 3;
            
            if (getFaceDirection() == FaceDirection.Down){
                rectX = 54;
            }
            else if (getFaceDirection() == FaceDirection.DownRight || getFaceDirection() == FaceDirection.Right)
            {
                rectX = 105;
            }
            else if (getFaceDirection() == FaceDirection.UpLeft) {
                rectY = 97;
            }
            else if (getFaceDirection() == FaceDirection.Up) {
                rectX = 54;
                rectY = 97;
            }
            else if (getFaceDirection() == FaceDirection.UpRight) {
                rectX = 105;
                rectY = 97;
            }
            return new Rectangle(rectX, rectY, 50, 91);
        }

        public Vector2 getDrawingPosition() {
            Vector2 drawPos = getPosition();
            // These offsets pair with the rotations that getDrawingRotation picks under the same
            // conditions, and differ by stick side and for goalies.
            if (isHitting())
            {
                if (hasStickOnLeft)
                {
                    if (hitTimer > 1f)
                    {
                        drawPos.Y += 90;
                    }
                    else
                    {
                        drawPos.Y += 30;
                        if (playerType == PlayerType.Goalie){
                            drawPos.X -= 30;
                        }
                    }
                }
                else
                {
                    if (hitTimer > 1) {
                        drawPos.Y += 40;
                        drawPos.X += 50;
                    }
                    else
                    {
                        drawPos.Y -= 5;
                        drawPos.X += 15;
                        if (playerType == PlayerType.Goalie) {
                            drawPos.X += 30;
                        }
                    }
                }
            }
            else if(isOnGround()){
                if (hasStickOnLeft) { 
                    drawPos.Y += 90;
                }
                else {
                    drawPos.Y += 40;
                    drawPos.X += 50;
                }
            }
            return drawPos;
        }

        public float getDrawingRotation() {
            float rotation = 0;
            // Angles are in radians; a stick-left player turns negative and a stick-right player
            // positive, an eighth turn while hitting and a quarter turn on the ground.
            if (isHitting()) {
                if (hasStickOnLeft) {
                    if (hitTimer > 1f) {
                        rotation = -MathHelper.PiOver2;
                    }
                    else {
                        rotation = -MathHelper.PiOver4;
                    }
                }
                else {
                    if (hitTimer > 1) {
                        rotation = MathHelper.PiOver2;
                    }
                    else {
                        rotation = MathHelper.PiOver4;
                    }
                }
            }
            else if(ouchTimer < 1.6f || (hitTimer > 1 && hitTimer <1.6f)){
                if (hasStickOnLeft) {
                    rotation = -MathHelper.PiOver2;
                }
                else {
                    rotation = MathHelper.PiOver2;
                }
            }
            return rotation;
        }

        public SpriteEffects getStickFlip() {
            if (stickIsOnLeft()) {
                return SpriteEffects.None;
            }
            else {
                return SpriteEffects.FlipHorizontally;
            }
        }

        public Vector2 getStickPosition(bool isCelebrating) {
            Vector2 pos = getPosition();

            // Celebrating raises the stick above the player, and holding A lifts it 25 more;
            // otherwise it sits beside the body, shifted by (11, -18) on the left side while A or
            // B is held.
            if(isCelebrating) {
                if (stickIsOnLeft()) {
                    pos = getPosition() + new Vector2(45, -30);
                }
                else {
                    pos = getPosition() + new Vector2(5, -5);
                }
                if(getButtonPressed() == ButtonPressed.A) {
                    pos.Y -= 25;
                }
            }
            else {
                if (stickIsOnLeft()) {
                    pos = getPosition() + new Vector2(-20, 35);

                    if (getButtonPressed() == Person.ButtonPressed.A || getButtonPressed() == Person.ButtonPressed.B) {
                        pos += new Vector2(11, -18);
                    }
                }
                else {
                    pos = getPosition() + new Vector2(45, 35);
                }
            }
            return pos;
        }

        public float getStickRotation(bool isCelebrating) {
            float rot = 0f;

            if(isCelebrating) {
                if (stickIsOnLeft()) {
                    rot = (float)(Math.PI/2);
                }
                else {
                    rot = (float)(-Math.PI/2);
                }
            }
            else {
                // While A or B is held the stick tilts by one radian, positive for a left stick
                // and negative for a right one.
                if (getButtonPressed() == Person.ButtonPressed.A || getButtonPressed() == Person.ButtonPressed.B) {
                    if (stickIsOnLeft()) {
                        rot = 1;
                    }
                    else {
                        rot = -1;
                    }
                }
            }
            return rot;
        }

        public Vector2 getIndicatorPosition() {
            Vector2 position = getPosition();
            position.X += 20;
            position.Y -= 20;

            return position;
        }

        public Rectangle getIndicatorSpriteRectangle() {    
            // AI players get an empty 0 by 0 rectangle; players One to Four pick 20 by 20 cells at
            // x 0, 20, 40 and 60.
            if (isAI() == true) {
                return new Rectangle(0, 0, 0, 0);
            }

            int rectX = 0;

            if (getUser() == UserControlled.One) {
                rectX = 0;
            }
            else if (getUser() == UserControlled.Two) {
                rectX = 20;
            }
            else if (getUser() == UserControlled.Three) {
                rectX = 40;
            }
            else if (getUser() == UserControlled.Four) {
                rectX = 60;
            }

            return new Rectangle(rectX, 0, 20, 20);
        }
    }
}
