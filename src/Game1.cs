/*
 * Runs the game loop and switches between a menu and a Blockey match. The constructor sets a
 * 1280x720 back buffer and registers the gamer services component. Initialize creates the match
 * object and the XACT audio banks, and LoadContent loads art for eight teams and builds the Menu.
 * Update and Draw then dispatch on gameState. The menu's home and away team indices choose which
 * textures each new match uses. When the match's blockeyState drops back to None, control returns
 * to the menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blockey
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        AudioEngine engine;
        WaveBank   gameWaveBank;
        WaveBank   menuWaveBank;
        SoundBank soundBank;

 
        /// <summary>
        /// Created in Initialize before base.Initialize, because LoadContent (called from there)
        /// already sets its textures and camera.
        /// </summary>
        BlockeyGame blockeyGame;

        /// <summary>
        /// Created in LoadContent, not in the constructor or Initialize, so it is null until
        /// base.Initialize has run.
        /// </summary>
        Menu menu;

        public enum GameState { Playing, Menu };


        /// <summary>
        /// Each array holds one entry per team, indexed 0 to 7 in the order of the folder switch in
        /// LoadContent.
        /// </summary>
        Texture2D[] skaterTextures, goalieTextures, logoTextures;

        /// <summary>
        /// Starts in Menu, so the first frames run the menu, not a match.
        /// </summary>
        GameState gameState = GameState.Menu;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";

            // Sized 8 to match the loop bound in LoadContent; a team index of 8 or more would
            // throw when Update selects textures.
            skaterTextures = new Texture2D[8];
            goalieTextures = new Texture2D[8];
            logoTextures = new Texture2D[8];

            // Create the Guide class.  This is the manager for the 
            // community features.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));

        }

        protected override void Initialize()
        {
            blockeyGame = new BlockeyGame(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            
            // XNA's base.Initialize calls LoadContent, which creates menu. The menu bank
            // assignments below must stay after this call or menu is still null.
            base.Initialize();

            engine = new AudioEngine(@"Content\Audio\BlockeySounds.xgs");
            gameWaveBank = new WaveBank(engine, @"Content\Audio\Game Bank.xwb");

            soundBank = new SoundBank(engine, @"Content\Audio\Music Bank.xsb");
            // One music SoundBank instance is shared by the menu and the match.
            menu.musicBank   = soundBank;
            blockeyGame.musicBank = soundBank;

            blockeyGame.setSounds(new SoundBank(engine, @"Content\Audio\Blockey Bank.xsb"));

            blockeyGame.gameBank = new SoundBank(engine, @"Content\Audio\Game Bank.xsb");

            menu.menuBank = new SoundBank(engine, @"Content\Audio\Menu Bank.xsb");

        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Each index picks one team folder, and each folder must contain Skater, Goalie and
            // Logo assets or Content.Load throws.
            for (int i = 0; i < 8; i++)
            {
                string folder = "Raccoons";
                switch (i)
                {
                    case 0:
                        folder = "Cranks";
                        break;

                    case 1:
                        folder = "EDubs";
                        break;

                    case 2:
                        folder = "Filters";
                        break;

                    case 3:
                        folder = "Pounders";
                        break;

                    case 4:
                        folder = "Spiders";
                        break;

                    case 5:
                        folder = "Weevils";
                        break;

                    case 6:
                        folder = "Wiggies";
                        break;

                    case 7:
                        folder = "Binkies";
                        break;
                }

               skaterTextures[i] = Content.Load<Texture2D>("Teams\\" + folder + "\\Skater");
               goalieTextures[i] = Content.Load<Texture2D>("Teams\\" + folder + "\\Goalie");
               logoTextures[i]   = Content.Load<Texture2D>("Teams\\" + folder + "\\Logo");
            }

            // Teams 0 and 1 are only the initial skater and goalie textures; Update replaces them
            // with the selected teams through setSkaterTextures whenever a match starts.
            blockeyGame.setTextures(skaterTextures[0], goalieTextures[0],
                                    skaterTextures[1], goalieTextures[1], 
                                    Content.Load<Texture2D>("Teams\\Reff"), 
                                    Content.Load<Texture2D>("Rink\\Rink"),
                                    Content.Load<Texture2D>("Rink\\Boards"),
                                    Content.Load<Texture2D>("Rink\\Goal"),
                                    Content.Load<Texture2D>("Rink\\Puck"), 
                                    Content.Load<Texture2D>("Rink\\Indicator"),
                                    Content.Load<SpriteFont>("Arial"),
                                    Content.Load<Texture2D>("Rink\\blackSquare"));



            blockeyGame.camera = new Camera2D(graphics, new Vector2(-600, 0));

            menu = new Menu(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);

            menu.font = Content.Load<SpriteFont>("Arial");

            blockeyGame.scoreboardFont = Content.Load<SpriteFont>("scoreFont");

            // The menu gets the same arrays, so its team indices refer to the same teams as the
            // textures Update passes to the match.
            menu.teamSelect.logos = logoTextures;
            menu.teamSelect.skaters = skaterTextures;
            menu.teamSelect.goalies = goalieTextures;
            menu.teamSelect.square = Content.Load<Texture2D>("Rink\\blackSquare"); 
            
            menu.buttonTexture   = Content.Load<Texture2D>("buttons");
            blockeyGame.buttonTexture = Content.Load<Texture2D>("buttons");
            menu.titleTexture    = Content.Load<Texture2D>("Title");

            menu.bearTexture = Content.Load<Texture2D>("theBear");

            menu.trialTexture    = Content.Load<Texture2D>("buyscreen");

            // The chained assignment gives the menu and the match the same loaded controls
            // texture.
            menu.controlsTexture = blockeyGame.controlsTexture = Content.Load<Texture2D>("controls");
        }

        protected override void UnloadContent()
        {
        }



        protected override void Update(GameTime gameTime)
        {
            // The XACT engine is updated every frame before any state logic so cues keep playing
            // in both states.
            engine.Update();

            switch (gameState)
            {

                case GameState.Playing:
                    // While the Guide overlay is visible the match is not advanced, but the
                    // end-of-match check below still runs.
                    if (!Guide.IsVisible)
                    {
                        blockeyGame.updateBlockey(gameTime);
                    }

                    // BlockeyState.None marks the match as finished, and the next frame is handled
                    // by the menu.
                    if (blockeyGame.blockeyState == BlockeyGame.BlockeyState.None)
                    {
                        gameState = GameState.Menu;

                        // In trial mode the menu reopens on the buy screen instead of its previous
                        // screen.
                        if (Guide.IsTrialMode)
                        {
                            menu.menuState = Menu.MenuState.BuySplash;
                        }
                        menu.startMusic = true;
                    }                  

                    break;

                case GameState.Menu:
                    menu.UpdateMenu(gameTime);

                    if (menu.startGame)
                    {
                        // The flag is cleared at once so one request starts exactly one match
                        // rather than a new one every frame.
                        menu.startGame = false;

                        blockeyGame.createNewGame(menu.teamSelect.activePlayers, menu.teamSelect.homePlayers);

                        // Home and away indices from team select pick the textures, so team 2 home
                        // against team 5 away uses skaterTextures[2] and skaterTextures[5].
                        blockeyGame.setSkaterTextures(skaterTextures[menu.teamSelect.homeTeamIndex], goalieTextures[menu.teamSelect.homeTeamIndex],
                                                      skaterTextures[menu.teamSelect.awayTeamIndex], goalieTextures[menu.teamSelect.awayTeamIndex]);

                        blockeyGame.stats.resetStats();
                        blockeyGame.stats.Period = 1;

                        if (Guide.IsTrialMode)
                        {
                            // Trial mode overwrites the period set just above, so a trial match
                            // starts at period 3 instead of 1.
                            blockeyGame.stats.Period = 3;
                        }

                        // Team info is read only after the stats reset, so the reset cannot clear
                        // it.
                        blockeyGame.stats.getTeamInfo(menu.teamSelect.homeTeamIndex, menu.teamSelect.awayTeamIndex);

                        gameState = GameState.Playing;
                    }

                    else if (menu.exitGame)
                    {
                      
                        // Exit is reached only when startGame was false this frame, so a start
                        // request wins over an exit request.
                        Exit();
                    }

                    break;
            }

            base.Update(gameTime);
        }

   
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkSlateGray);

            // With FrontToBack sorting, each sprite's layerDepth decides what draws on top, not
            // the order of the draw calls. The textures are not premultiplied, so NonPremultiplied
            // blends them as alpha blending.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);


            // Only one screen is drawn per frame, and it is the one that gameState selected during
            // Update.
            switch (gameState)
            {
                case GameState.Playing:
                    blockeyGame.drawBlockey(spriteBatch);
                    break;

                case GameState.Menu:
                    menu.DrawMenu(spriteBatch);
                    break;

            }

            // End flushes the sorted sprites; every draw call for the frame must happen between
            // Begin and End.
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
