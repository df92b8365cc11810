/*
 * Keeps a 2D camera's top-left corner in world coordinates so drawing code can map world positions
 * to the screen. The constructor reads the viewport size once from the graphics device. reset
 * places the view centred on a fixed world point. Update eases the corner toward a target centred
 * in the viewport, then clamps it to a fixed box. Transform subtracts the corner from points or
 * rectangles, and IsObjectVisible tests an already transformed position against the stored
 * viewport size.
 */
using System;
using Xna = Microsoft.Xna.Framework;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Blockey
{

    public class Camera2D 
    {
        #region Fields

        /// <summary>
        /// The viewport size is read once in the constructor, so reset, Update and IsObjectVisible
        /// never see a later resize.
        /// </summary>
        float _viewportWidth;
        float _viewportHeight;
        Vector2 _position = Vector2.Zero;
        /// <summary>
        /// This is the Lerp factor per second; at 60 frames per second it gives 1.5 × 1/60 = 0.025,
        /// so each frame closes 2.5% of the remaining gap.
        /// </summary>
        float _moveSpeed = 1.5f;

        #endregion

        #region Constructors

        public Camera2D(GraphicsDeviceManager graphics, Vector2 position)            
        {
            _viewportWidth = graphics.GraphicsDevice.Viewport.Width;
            _viewportHeight = graphics.GraphicsDevice.Viewport.Height;

            _position = position;
            
           
        }

        #endregion



        #region Methods

        public void reset()
        {
            // Centres the view on world point (0, 400); for example, an 800x600 viewport gives a
            // corner of (-400, 100).
            _position = new Vector2(0,400);
            _position.X -= (_viewportWidth/2.0f);
            _position.Y -= (_viewportHeight/2.0f);

        }

        public void reset(int xShift, int yShift)
        {
            // The same as reset(), but the centred point is shifted to (xShift, 400 + yShift).
            _position = new Vector2(xShift, 400+yShift);
            _position.X -= (_viewportWidth/2.0f);
            _position.Y -= (_viewportHeight/2.0f);
        }

        public void Update(GameTime gameTime, Vector2 position)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The caller passes the point to keep centred, and subtracting half the viewport turns
            // it into the matching top-left corner.
            position.X -= (_viewportWidth / 2.0f);
            position.Y -= (_viewportHeight / 2.0f);
            _position = Vector2.Lerp(_position, position, _moveSpeed * elapsed);
            _position.Y -= 1;


            // The clamps run after the easing step and override it, so X stays within [-800, -400]
            // and Y within [-50, 150] whatever the target.
            if (_position.X < -800)
            {
                _position.X = -800;
            }
            if (_position.X > -400)
            {
                _position.X = -400;
            }
            if (_position.Y < -50)
            {
                _position.Y = -50;
            }
            if (_position.Y > 150)
            {
                _position.Y = 150;
            }
        }

        /// <summary>
        /// Convert from world to screen coordinates.
        /// </summary>
        public Vector2 Transform(Vector2 point)
        {
            // Screen equals world minus the camera corner; for example, with the corner at (-400,
            // 100), world (0, 400) maps to (400, 300).
            return new Vector2(point.X - _position.X, point.Y - _position.Y); 
        }

        /// <summary>
        /// Convert from world to screen coordinates.
        /// </summary>
        public Rectangle Transform(Rectangle rect)
        {
            // The int casts truncate the fractional camera offset, and width and height pass
            // through unchanged.
            return new Rectangle((int)(rect.X - _position.X), (int)(rect.Y - _position.Y),rect.Width,rect.Height );
        }

        public bool IsObjectVisible(Vector2 position, Texture2D obj)
        {

            // Expects screen coordinates, such as Transform output, and sizes the object by its
            // texture; it is hidden only when it lies wholly past an edge, so touching an edge
            // still counts as visible.
            if (position.X > _viewportWidth || position.X + obj.Width < 0)
            {
                return false;
            }

            if (position.Y > _viewportHeight || position.Y + obj.Height < 0)
            {
                return false;
            }

            return true;
        }

        #endregion
    }

}
