/*
 * Holds the motion state of anything that moves: a direction, a speed that drops on each call to
 * acceleration, and a position advanced by direction times speed. The collision rectangle is
 * stored apart and changes only through setCollisionRect, so callers must refresh it after moving
 * for the tests to see the new place. rinkCollision pushes an object back into the rink, plays a
 * board sound once per contact and, for freely moving objects, bounces the direction. The public
 * sound bank must be assigned before a collision plays a cue.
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
    class Moveable {
        private Vector2 _direction;
        private float _speed;
        private Vector2 _velocity;
        private Vector2 _position;
        private float _zPosition;
        private int _height;
        private int _width;
        private float _acceleration;
        private Rectangle _collisionRect;
        public SoundBank blockeyBank;
        public Cue cue;
        private bool isTouchingRink;

        public Moveable() {
            _direction = Vector2.Zero;
            _speed = 0;
            _velocity = Vector2.Zero;
            _position = Vector2.Zero;
            _zPosition = 0;
            _height = 0;
            _width = 0;
            _collisionRect = new Rectangle(0, 0, 0, 0);
        }

        public void moveObject() {
            // Velocity is recomputed on every move, so it only records the last step; direction
            // (0.6, 0.8) at speed 5 moves the object by (3, 4).
            _velocity = _direction * _speed;
            _position += _velocity;
        }

        public void moveObject(Vector2 newDirection) {
            // Moves along the given vector without changing the stored direction, so collision
            // code can nudge the object while it keeps its heading.
            _velocity = newDirection * _speed;
            _position += _velocity;
        }

        public void acceleration() {
            // The acceleration value is subtracted, so it acts as friction: speed 5 with 0.5
            // reaches zero after ten calls and then stays clamped at zero.
            _speed -= _acceleration;
            if (_speed < 0) {
                _speed = 0;
            }
        }

        public void rinkCollision(Immoveable rink, bool movingFree) {
            if (!rink.isContaining(_collisionRect)) {
                Vector2 v = Vector2.Zero;

                // Each axis is handled on its own so a corner can flip both; top and left push
                // toward larger Y and X, bottom and right toward smaller, back into the rink.
                if (rink.isTouchingTop(_collisionRect)) {
                    v.Y = Math.Abs(_direction.Y);
                    // The flag lets the cue play once per contact and is cleared only when the
                    // object is fully inside again, so if two edges are crossed in one call only
                    // the first sound plays.
                    if (!isTouchingRink) {
                        blockeyBank.PlayCue("sideboards");
                        isTouchingRink = true;
                    }
                }
                else if (rink.isTouchingBottom(_collisionRect)) {
                    v.Y = -Math.Abs(_direction.Y);
                    if (!isTouchingRink) {
                        blockeyBank.PlayCue("sideboards");
                        isTouchingRink = true;
                    }
                }
                if (rink.isTouchingLeft(_collisionRect)) {
                    v.X = Math.Abs(_direction.X);
                    if (!isTouchingRink) {
                        blockeyBank.PlayCue("endboards");
                        isTouchingRink = true;
                    }
                }
                else if (rink.isTouchingRight(_collisionRect)) {
                    v.X = -Math.Abs(_direction.X);
                    if (!isTouchingRink) {
                        blockeyBank.PlayCue("endboards");
                        isTouchingRink = true;
                    }
                }
                // The push is scaled by the current speed, so an object whose speed has dropped to
                // zero is not moved back by this step.
                moveObject(v);

                if (movingFree) {
                    // Axes that hit no board keep their old component: direction (0.6, -0.8)
                    // crossing the top becomes (0.6, 0.8).
                    if (v.X == 0) {
                        v.X = _direction.X;
                    }
                    if (v.Y == 0) {
                        v.Y = _direction.Y;
                    }
                    setDirection(v);
                }
            }
            else {
                isTouchingRink = false;
            }
        }

        public bool isTouchingMoveable(Rectangle collisionRect) {
            if (_collisionRect.Intersects(collisionRect)) {
                return true;
            }
            return false;
        }

        public void setDirection(float x, float y) {
            _direction = new Vector2(x, y);
        }

        public void setDirection(Vector2 newDirection) {
            _direction = newDirection;
        }

        public void setSpeed(float newSpeed) {
            _speed = newSpeed;
        }

        public void setPosition(float x, float y) {
            _position = new Vector2(x,y);
        }

        public void setPosition(Vector2 newPosition) {
            _position = newPosition;
        }

        public void setHeight(int newHeight) {
            _height = newHeight;
        }

        public void setWidth(int newWidth) {
            _width = newWidth;
        }

        public void setZPos(float newPos) {
            _zPosition = newPos;
        }

        public void setCollisionRect(Rectangle rect) {
            _collisionRect = rect;
        }

        public void setAcceleration(float newAcc) {
            _acceleration = newAcc;
        }

        public Vector2 getDirection() {
            return _direction;
        }

        public Vector2 getPosition() {
            return _position;
        }

        public float getZPosition() {
            return _zPosition;
        }

        public int getHeight() {
            return _height;
        }

        public int getWidth() {
            return _width;
        }

        public float getSpeed() {
            return _speed;
        }

        public float getAcceleration() {
            return _acceleration;
        }

        public Rectangle getCollistionRect() {
            return _collisionRect;
        }
    }
}
