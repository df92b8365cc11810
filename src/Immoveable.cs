/*
 * Models a fixed rectangle on the playfield, either the rink boundary or a goal, and answers
 * collision questions about a moving object's rectangle. The rectangle is built once in the
 * constructor from position and size, and nothing shown changes it afterwards. isTouching picks
 * its test by type, while each edge test compares a single side so callers can choose which way to
 * push the object back.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Blockey {
    class Immoveable {
        private Vector2 _position;
        private float _zPosition;
        private int _height;
        private int _width;
        private Rectangle _collisionRect;
        public enum ImmoveableType { Rink, HomeGoal, AwayGoal };
        ImmoveableType _type;

        public Immoveable(Vector2 position, int height, int width, float zPosition, ImmoveableType type) {
            _position = position;
            _height = height;
            _width = width;
            _zPosition = zPosition;
            // Position is truncated to whole pixels here; for example, (10.7, 20.2) gives a
            // rectangle starting at (10, 20).
            _collisionRect = new Rectangle((int)position.X, (int)position.Y, width, height);
            _type = type;
        }

        public bool isTouching(Rectangle moveableCollisionRect) {
            // The rink is a boundary to stay inside, so it reports touching as soon as the object
            // pokes out anywhere; goals are obstacles, so any overlap counts.
            if (_type == ImmoveableType.Rink) {
                if (!(_collisionRect.Contains(moveableCollisionRect))) {
                    return true;
                }
            }
            else {
                if (_collisionRect.Intersects(moveableCollisionRect)) {
                    return true;
                }
            }
            return false;
        }

        public bool isTouchingTop(Rectangle moveableCollisionRect) {
            // Each edge test checks one side only and also holds when the object lies wholly past
            // that edge; an object top of 90 against a top of 100 returns true.
            if (moveableCollisionRect.Top < _collisionRect.Top) {
                return true;
            }
            return false;
        }

        public bool isTouchingBottom(Rectangle moveableCollisionRect) {
            if (moveableCollisionRect.Bottom > _collisionRect.Bottom) {
                return true;
            }
            return false;
        }

        public bool isTouchingLeft(Rectangle moveableCollisionRect) {
            if (moveableCollisionRect.Left < _collisionRect.Left) {
                return true;
            }
            return false;
        }

        public bool isTouchingRight(Rectangle moveableCollisionRect) {
            if (moveableCollisionRect.Right > _collisionRect.Right) {
                return true;
            }
            return false;
        }

        public bool isContaining(Rectangle moveableCollisionRect) {
            if (_collisionRect.Contains(moveableCollisionRect)) {
                return true;
            }
            return false;
        }

        public bool isTouchingInsideTop(Rectangle moveableCollisionRect) {
            Rectangle inflateRect = _collisionRect;
            // Inflate(80, 0) widens the rectangle by 80 on each side but leaves Top and Bottom as
            // they were, so only the vertical test matters; with a top of 100, any object top
            // under 120 returns true.
            inflateRect.Inflate(80, 0);
            if (moveableCollisionRect.Top < inflateRect.Top + 20) {
                return true;
            }
            return false;
        }

        public bool isTouchingInsideBottom(Rectangle moveableCollisionRect) {
            Rectangle inflateRect = _collisionRect;
            inflateRect.Inflate(80, 0);
            if (moveableCollisionRect.Bottom > inflateRect.Bottom - 20) {
                return true;
            }
            return false;
        }

        public Vector2 getPosition() {
            return _position;
        }

        public float getZPosition() {
            return _zPosition;
        }

        public int getWidth() {
            return _width;
        }

        public int getHeight() {
            return _height;
        }

        public ImmoveableType getType() {
            return _type;
        }
    }
}
