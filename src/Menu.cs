/*
 * Runs the front end before a match. It shows a timed logo scene and a two-part intro fly-by, then
 * a paged menu, a team-select screen, a random-quote screen and a trial buy screen, switched by
 * menuState. UpdateMenu rolls the pad and keyboard snapshots, advances the clock for the current
 * state and acts on input. DrawMenu renders that state but also moves it on: the logo and intro
 * scenes change menuState there, and the fade overlay is stepped there. Both share the slide
 * timers and slider offsets that animate the side-panel figures, the single moveDelay that paces
 * held input, and the TeamSelect object holding team indexes and player sides.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blockey
{
    class Menu
    {
        /// <summary>
        /// The flow starts at BearScreen, then moves to OpeningScene and MainMenu from inside
        /// DrawMenu. TeamSelect, AskTheBear and BuySplash are reached by menu input. MainMenu also
        /// covers the Press Start, Options, Credits and Controls pages, which are told apart by
        /// currentSection.
        /// </summary>
        public enum MenuState { MainMenu, OpeningScene, BearScreen, TeamSelect, AskTheBear, BuySplash };
        public MenuState menuState = MenuState.BearScreen;

        /// <summary>
        /// menuBank plays the short interface cues and musicBank supplies the background music.
        /// Neither is checked for null here, so both must be assigned before the menu reaches a
        /// state that plays a sound.
        /// </summary>
        public SoundBank menuBank, musicBank;

        /// <summary>
        /// Per-pad snapshots: index 0–3 matches PlayerIndex One–Four. A button that is up in
        /// previousGPS and down in gps counts as a fresh press.
        /// </summary>
        GamePadState[] previousGPS;
        GamePadState[] gps;
        /// <summary>
        /// Keyboard snapshots, rolled one frame apart in UpdateMenu for the same fresh-press test.
        /// </summary>
        KeyboardState previousKBS;
        KeyboardState kbs;
        /// <summary>
        /// Seconds since the last accepted input, shared by all four pads and the keyboard. Held
        /// input repeats once it passes 0.2, and any accepted press resets it to 0. A negative
        /// value gives a longer lockout: −0.5 needs 0.7 s to reach 0.2. It only grows in states
        /// other than the two intro scenes.
        /// </summary>
        float moveDelay;
        /// <summary>
        /// Menu pages by index: 0 main, 1 options, 2 credits, 3 controls, 4 press start.
        /// </summary>
        MenuSection[] section;
        /// <summary>
        /// Index into section of the page shown while menuState is MainMenu. It starts on the Press
        /// Start page.
        /// </summary>
        int currentSection;
        /// <summary>
        /// Holds the home and away team indexes, their previous values used while the old figures
        /// slide out, each player's side (−1 home, 0 centre, +1 away) and the textures drawn here.
        /// </summary>
        public TeamSelect teamSelect;

        public SpriteFont font;
        /// <summary>
        /// Caption under the cycling button icon on team select. DrawMenu also reuses it for the
        /// difficulty label, and UpdateMenu rewrites it on every team-select update before the next
        /// draw.
        /// </summary>
        string buttonText = "Switch Sides";

        public Texture2D buttonTexture, titleTexture;
        Rectangle titleRect;
        /// <summary>
        /// titleRotate swings between about −π/10 and π/10 in steps of π/400 per update, and
        /// rotateUp holds the current direction. The Ask the Bear picture turns by half this angle.
        /// </summary>
        double titleRotate;
        bool rotateUp = true;

        public Texture2D controlsTexture;

        /// <summary>
        /// Counts quotes asked on the Ask the Bear screen. In trial mode, a count above two sends
        /// the player to the buy screen. This class never resets it.
        /// </summary>
        int numQuestionsAsked;

        /// <summary>
        /// Pad that last produced a press through the pad check in pushedKey. The buy screen opens
        /// the marketplace for that pad's gamer, and keyboard presses leave it unchanged.
        /// </summary>
        private PlayerIndex lastButton;

        public Texture2D trialTexture;
        /// <summary>
        /// Signals for the caller. This class sets them to true and never clears them: exitGame
        /// from the Exit entry, startGame when the team-select fade-out completes.
        /// </summary>
        public bool exitGame, startGame;

        string[] quotes;
        /// <summary>
        /// Index of the quote on show. Both the random start and the wrap in askTheBear keep it
        /// within 0 to quotes.Length − 1.
        /// </summary>
        int quoteIndex;

        int screenWidth, screenHeight;

        /// <summary>
        /// Drives the full-screen black overlay: In lowers fadeOut toward 0, Out raises it toward
        /// 255, Stopped leaves it alone.
        /// </summary>
        private BlockeyGame.FadingStatus fadingStatus = BlockeyGame.FadingStatus.Stopped;

        public Cue cue;

        /// <summary>
        /// While true, the next MainMenu or TeamSelect update creates and plays the music cue, then
        /// clears this flag. Setting it true again restarts the music.
        /// </summary>
        public bool startMusic = true;

        /// <summary>
        /// Overlay alpha, from 0 (clear) to 255 (solid black). It starts at 0.
        /// </summary>
        byte fadeOut;

        /// <summary>
        /// openingTimer counts seconds in OpeningScene. openingSpeed is pixels per draw frame and
        /// drops by openingAcc each frame. openingXPos is how far the intro skater has travelled in
        /// the current pass.
        /// </summary>
        float openingTimer;
        float openingSpeed = 40, openingAcc = 0.8f; 
        int openingXPos;

        /// <summary>
        /// Slider offsets in pixels: 500 puts the side-panel figures fully out to their side, 0 is
        /// the resting place. A slide timer below 0.5 moves them out, 0.5 to 1.0 moves them back
        /// in, and 1.0 or more holds them still. Starting at 500 and 0.5 means the first movement
        /// seen is a slide-in.
        /// </summary>
        int xHomePosSlider = 500, xAwayPosSlider = 500;
        float homeSlideTimer = 0.5f, awaySlideTimer = 0.5f;

        public Texture2D bearTexture;
        /// <summary>
        /// bearTimer counts seconds in BearScreen. patty is the patty's height above its resting
        /// spot in pixels, with pattySpeed as its per-frame change and pattyRotate as its spin.
        /// </summary>
        float bearTimer;
        float pattySpeed = 15.0f;
        int patty;
        float pattyRotate;

        /// <summary>
        /// Both pad arrays are seeded with the current state, so a button already held at start-up
        /// is not read as a fresh press on the first update. The keyboard snapshots start as
        /// default states with no keys down.
        /// </summary>
        public Menu(int width, int height)
        {
            previousGPS = new GamePadState[4];
            gps = new GamePadState[4];

            for (int j = 0; j < 4; j++)
            {
                previousGPS[j] = GamePad.GetState((PlayerIndex)j);
                gps[j] = GamePad.GetState((PlayerIndex)j);
            }

            screenHeight = height;
            screenWidth = width;

            // DrawMenu rotates the title about an origin of (250, 68), which is half this size.
            // That origin lands on (X, Y), so X = width / 2 centres the title horizontally.
            titleRect = new Rectangle(width / 2, 150, 500, 136);

            // Five pages. The Controls page gets no options and only shows an image.
            section = new MenuSection[5];
            teamSelect = new TeamSelect();

            //Main Menu
            section[0] = new MenuSection(0, "Main Menu");
            // The A handler in UpdateMenu maps selections 0–3 to team select, options, Ask the
            // Bear and exit. In trial mode a fifth buy entry is appended later.
            section[0].addOption("Start Game", "1-4 Player Blockoff");
            section[0].addOption("Options", "Improve your Block \nexperience");
            section[0].addOption("Ask The Bear", "Masterpiece of \nBrilliant Excellence");
            section[0].addOption("Exit", "No, wait!\nWe can talk about this!");

            //Options
            section[1] = new MenuSection(1, "Options");
            // Options page: 0 opens the controls page, 1 opens credits, 2 returns to the main
            // page.
            section[1].addOption("Controls", "");
            section[1].addOption("Credits", "");
            section[1].addOption("Back", "Back to Main Menu");

            //Credits
            section[2] = new MenuSection(2, "Credits");
            // For credits, the first string is the line shown in the list. The second is the
            // detail text drawn near the top of the screen while that line is selected. moveOption
            // maps each of these twelve positions to a fixed pair of team indexes.
            section[2].addOption("Basically Everything", "\n\nLou");
            section[2].addOption("No Seriously, Everything", "\n\nLou");
            section[2].addOption("Art", "\nLou\nPip\nTam");
            section[2].addOption("Sounds", "\nLou . Zed\nwww.FreeSound.org\n - Samplesmith");
            section[2].addOption("Music", "incompetech.com:\n - Malt Shop Bop\n - Rock On Chicago\n - Tech Talk");
            section[2].addOption("Fought the Bear and lost", "\n\nTam");
            section[2].addOption("Trumpet Punched", "\n\nZed");
            section[2].addOption("Make Up & Fluffer", "\n\nPip");
            section[2].addOption("Guy in the Penalty Box", "\n\nSieve");
            section[2].addOption("Devoted Boston Fan", "\n\nJayDoubleT");
            section[2].addOption("Special Thanks", "\n\nThe Bear");
            section[2].addOption("Really Special Thanks", "\n\nDonators");

            //Controls
            section[3] = new MenuSection(3, "Controls");

            //Press Start
            section[4] = new MenuSection(4, "Press Start");
            // A single entry on this page. A does nothing here and B is ignored, so only Start
            // leaves it.
            section[4].addOption("Press Start", "");
            currentSection = 4;

            Random rand = new Random();

            // All 132 slots are filled below, a few out of numeric order, so every index
            // quoteIndex can take refers to a string.
            quotes = new string[132];
            quotes[0] = "Press A to ask me ANYTHING";
            quotes[1] = "My favorite bassist...Melissa Auf Der Bear, of course.";
            quotes[2] = "We all want to please the bear!";
            quotes[3] = "Blockey been bear-y bear-y good to me.";
            quotes[4] = "What.";
            quotes[5] = "BEAR.";
            quotes[6] = "I just want to see maximum effort out there. Because there's only one thing worse than losing...and that's being disembowled by a furious bear.";
            quotes[7] = "Maybe you should score more goals.";
            quotes[8] = "Let me take the controls.";
            quotes[9] = "One word: TRAP.";
            quotes[10] = "I am the Bear, destroyer of hockey sticks.";
            quotes[11] = "If I put on Tom Landry's hat, they'd call me a doggone genius too.";
            quotes[12] = "If you want to win in this league, you gotta have blocks.";
            quotes[13] = "Two words: SHOT BLOCK.";
            quotes[14] = "Look, I've raised the block-shaped cup a few times, so pay attention!";
            quotes[15] = "Three tips: Shoot for the corners, anticipate passes and threaten to eat the refs.";
            quotes[16] = "A bear and his grill are not easily parted.";
            quotes[17] = "Pro tip: don't cross the sticks.";
            quotes[18] = "Pro tip: deke early, deke often.";
            quotes[19] = "Pro tip: don't stop believing.";
            quotes[20] = "Pro tip: block first, then block.";
            quotes[21] = "Let the block come to you.";
            quotes[22] = "Pretty blocks make graves.";
            quotes[23] = "These goalies are crafty. Don't let them get in your head, kid.";
            quotes[24] = "Nothing blocked can stay.";
            quotes[25] = "Take it from a bear, growl loud and watch the blockheads scatter.";
            quotes[26] = "You act like you've never seen a walking, talking bear before.";
            quotes[27] = "Just a small town bear... ...what, like you never sing during game pauses.";
            quotes[28] = "First things first: what's your goal dance look like? Ok. You can stop dancing now.";
            quotes[29] = "Am I the best Blockey coach ever? Yes, but just bear-ly.";
            quotes[30] = "I know what you're thinking and the answer is: \"Yes, bears do reproduce asexually.\"";
            quotes[31] = "GROWL. Pretty good, eh?";
            quotes[32] = "But how could they be blocking you if they didn't know you were...blocking.";
            quotes[33] = "One of the buttons shoots the puck.";
            quotes[34] = "Use the sticks to stick.";
            quotes[35] = "Use the blocks to block.";
            quotes[36] = "Try a slap-shot!";
            quotes[37] = "Try a laser-wrister!";
            quotes[38] = "Try a tape-to-tape pass!";
            quotes[39] = "Try a hip check!";
            quotes[40] = "Try a bear roll!";
            quotes[41] = "Passing is an art. Much like grilling the perfect burger, a light touch often yields the best results.";
            quotes[42] = "No stick, no shot, no bear.";
            quotes[43] = "Grill. GRILL. GRILL!!!";
            quotes[44] = "I like mine with BBQ sauce.";
            quotes[45] = "Don't overthink things. Get into position, stay calm and tell the female bear: \"Hey, what's up?\"";
            quotes[46] = "...or is the answer (D): Bear Bearinson?";
            quotes[47] = "Whoomp. Bear it is.";
            quotes[48] = "Fight the goalie and don't, don't believe the deke.";
            quotes[49] = "BLOCKEY.  FINALLY.";
            quotes[50] = "Raise your stick, you're the hero, gonna make the goal counter reset to zero!";
            quotes[51] = "This is the bear.  Do not be alarmed.";
            quotes[52] = "Ain't no blockey like PLAYOFF BLOCKEY.";
            quotes[53] = "Meet hot available bears at 1- 888- BEAR- BLOCKEY- CONNECTION!";
            quotes[54] = "It's like beeeee-ars on your wedding day!  A free bear when you're already a bear...";
            quotes[55] = "Nice save, Goldbear!";
            quotes[56] = "Beware Gunnar Bear.";
            quotes[57] = "We're ice bears!  We're nice bears!  We're...SLICE BEARS!";
            quotes[58] = "!BLOCKEY!";
            quotes[59] = "Stop, whoever is blocking now.";
            quotes[60] = "You will be headed to the Bear Lodge.";
            quotes[61] = "No bears unless it's a club.";
            quotes[62] = "Error, you have not paid the Bear enough respect.  Please hail the Bear and continue playing.";
            quotes[63] = "You truly belong with us among the blocks.";
            quotes[64] = "We must avenge the defeat of our eaten comrades, the Gummis!";
            quotes[65] = "I ain't afraid of no block.";
            quotes[66] = "Pro tip: Don't be afraid to block.";
            quotes[67] = "He shoots, he scores!  You have to kill the jellyfish!";
            quotes[68] = "He shoots, he scores!  You've got to be kidding, another fumble?!?";
            quotes[69] = "What the Block is a pod?";
            quotes[70] = "Once I escape this infernal menu, you're all in trouble.";
            quotes[71] = "Coming soon, Blockey 2!  Now with Space Gondolas!";
            quotes[72] = "To all my blocks and bears, I would just like to say ... ... ... ... ... ... ... ... thank you.";
            quotes[73] = "Where is the block button???!!!";
            quotes[74] = "Earth to gamer:  play more blockey.";
            quotes[75] = "Jeepers creepers, where'd you get those...blockers?  WHO WROTE THIS MATERIAL!?!?!";
            quotes[76] = "Team Bear vs Team Leno ... who ya got?";
            quotes[77] = "Say it: blockey bears ... ... that's wasn't so bad, was it?";
            quotes[78] = "Don't get the bear upset.";
            quotes[79] = "What's in with the kids?  Vampires, zombies?  Get some of those in the friggin game already.";
            quotes[80] = "You know what I could really go for?  Jessica Albear covered in honey.  YES.";
            quotes[81] = "Go play with your rain block.";
            quotes[82] = "You don't want to play?  FINE.  Tell them your tummy hurts.";
            quotes[83] = "What is my rank, player?";
            quotes[84] = "Release the blocks!";
            quotes[85] = "Maybe you should block more.";
            quotes[86] = "Try passing the puck.";
            quotes[87] = "Pro tip: the PIPS will spur you to score more";
            quotes[88] = "Pro tip: you must get jiggy with the ZEDS";
            quotes[89] = "Pro tip: the POUNDERS agression cannot be stopped ... unless you punch 'em in the trumpet!";
            quotes[90] = "Pro tip: find the rarest weevil before using the WEEVILS";
            quotes[91] = "Pro tip: if you got hit in the back...it was probably the SIEVES";
            quotes[92] = "Pro tip: the JayDubs always think it is a nice night for a walk";
            quotes[93] = "Pro tip: don't let the puck get behind the CRANKS";
            quotes[94] = "Pro tip: the SPIDERS are powerful, but easy distracted by food.  Use this information wisely.";
            quotes[95] = "I am the walrus. ... ... ...  Man, I need to get some more of this stuff.";
            quotes[96] = "Punch the blocks for bear's sake!";
            quotes[97] = "BONK!";
            quotes[98] = "Now Block it out - East side block it out - West Side Block it out";
            quotes[99] = "Who dat say they gonna block that bear!";
            quotes[100] = "Who should crank that blockey bear ... maybe YOUUUUUUUUUU.";
            quotes[101] = "Trouble scoring?  Maybe reverse the polarity on the deflector dish.  And use tachyon blocks.";
            quotes[102] = "I'll be in my block bunk.";
            quotes[103] = "How big a block?";
            quotes[104] = "Lost a game, huh?  Forget about it.  Don't think about it.  It will shock you how much it never happened.";
            quotes[105] = "Yes, I remember.  Blue for the bear.";
            quotes[106] = "NO TALKING!";
            quotes[107] = "You're a block!";
            quotes[108] = "Mr. Bear, that's my name! That name again is Mr. Bear...";
            quotes[109] = "The Bear will become RICH with this.";
            quotes[110] = "Using the latest in Bear-ology, scientists have created the ultimate bear! Sorry, I was just reading my birth certificate out loud again.";
            quotes[111] = "Win and bear it!";
            quotes[112] = "Did you know my great granduncle was the infamous pirate Ursus Graybear?";
            quotes[113] = "If you ask me to put on that yellow raincoat again, I will end you.";
            quotes[114] = "BUBBLES! TIME TO FROLIC.";
            quotes[115] = "Bears got the beat that bounce!";
            quotes[116] = "Bears...now with 50% more ROAR.";
            quotes[117] = "Trouble scoring? Just don't pick a side and let the CPU play! Everyone wins!";
            quotes[118] = "Ref abuse is not a crime...thank goodness.";
            quotes[130] = "Penalty box? What's that?";
            quotes[131] = "Don't forget to pass...nobody likes a blockhog.";
            quotes[119] = "Consider it approved by the Bear.";
            quotes[120] = "If you score on a shot that banks off the boards, feel free to gloat";
            quotes[121] = "Board passes are a great way to confuse your opponent while looking cool";
            quotes[122] = "For all you lady bears out there...rooooooar";
            quotes[123] = "Available soon...BLOCK JAMS, Vol. 1. Featuring hits like BLOCK YOU LIKE A HURRICANE. YES";
            quotes[124] = "1-1, 0-2, 2-0...so many formation options";
            quotes[125] = "I've owned this team for 22 years, so I think I know a thing or two about the Block'n'roll play";
            quotes[126] = "BLOQUE! BLOQUE! BLOOOOOOOQUE";
            quotes[127] = "I'm sorry, the Be the Bear mode was cut. I find it creepy";
            quotes[128] = "Score some goals";
            quotes[129] = "Defense, defense, defense! We're all sick and tired of seeing defense!";
            // Next's upper bound is exclusive, so the first quote is one of 0–131.
            quoteIndex = rand.Next(quotes.Length);
        }

        /// <summary>
        /// Per-frame input and timer step. The buy-entry and music checks run first, then the pad
        /// and keyboard snapshots roll forward, then the clocks advance. Only after that does the
        /// handler for the current state read input, so every press test this frame compares
        /// against the new snapshots. slideBlockies runs last, whatever the state.
        /// </summary>
        public void UpdateMenu(GameTime gameTime)
        {
            // In trial mode a fifth 'Buy Game!' entry is added once. TotalGameTime.Seconds is the
            // seconds part of the time (0–59), not the total, so the test passes from second 11 to
            // 59 of any minute. After the add, optionLength is no longer 4, so the entry is not
            // added again.
            if (section[0].optionLength == 4 && Guide.IsTrialMode)
            {
                if(gameTime.TotalGameTime.Seconds > 10)
                {
                    section[0].addOption("Buy Game!", "");
                }
            }
            // Once the game stops being a trial, the count drops back to four. The option loop in
            // DrawMenu and the wrap in moveOption then both end at Exit.
            if (section[0].optionLength != 4 && !Guide.IsTrialMode)
            {
                section[0].optionLength = 4;
            }

            // Music starts on the first update in either of these states, and startMusic keeps it
            // from restarting every frame.
            if (menuState == MenuState.MainMenu || menuState == MenuState.TeamSelect)
            {
                if (startMusic)
                {
                   cue = musicBank.GetCue("MaltShopBop");
                    cue.Play();
                    startMusic = false;
                }
            }

            // The snapshots roll before any press test, so previousGPS holds last frame and gps
            // holds this frame.
            for (int j = 0; j < 4; j++)
            {
                previousGPS[j] = gps[j];
                gps[j] = GamePad.GetState((PlayerIndex)j);
            }
                previousKBS = kbs;

                // Only one group of clocks advances per state. The logo and intro scenes run their
                // own timers, which DrawMenu reads to change state. All other states advance the
                // input delay and both slide timers.
                if (menuState == MenuState.OpeningScene)
                {
                    openingTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else if (menuState == MenuState.BearScreen)
                {
                    bearTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    moveDelay += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    homeSlideTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    awaySlideTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // On the credits page, once both slide timers pass 1.5, this subtracts exactly
                    // the time just added, which freezes them. Held just above 1.5, they can never
                    // reach the 6 s mark in slideBlockies, so the random team swap cannot replace
                    // the pair chosen for the selected credit.
                    if(currentSection == 2 && homeSlideTimer > 1.5f && awaySlideTimer > 1.5f)
                    {
                        homeSlideTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        awaySlideTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }
                // Read after the clocks but before the handlers, so previousKBS and kbs differ by
                // exactly one frame when the handlers test keys.
                kbs = Keyboard.GetState();
            if (menuState == MenuState.TeamSelect)
            {
                // Cycles from 0 to 4.5 s: under 1.5 shows the switch-sides hint, under 3 start
                // game, then main menu. DrawMenu picks the matching icon from the same ranges.
                buttonSwitchTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Per-pad movement runs before the shared checks below. Any move resets moveDelay,
                // so in that same frame a held Start, B or Y only counts if it is a fresh press.
                moveTSOption();
                if (pushedKey(Buttons.Start, Keys.Enter))
                {
                    // Holds off held input for 0.7 s while the fade-out runs.
                    moveDelay = -0.5f;
                    teamSelect.setPlayers();
                    // DrawMenu raises startGame once this fade reaches full black while menuState
                    // is still TeamSelect.
                    fadingStatus = BlockeyGame.FadingStatus.Out;
                    menuBank.PlayCue("menuSel");
                    // cue is set by now: TeamSelect is only entered from a MainMenu update, and
                    // that update creates the cue first while startMusic is still true.
                    if (cue.IsPlaying)
                    {
                        cue.Pause();
                    }
                }

                else if (pushedKey(Buttons.B, Keys.D))
                {
                    // Back to the main page. All sides are cleared to centre, and both slide
                    // timers are set to 0.5, so the current teams slide in without sliding out
                    // first.
                    menuState = MenuState.MainMenu;
                    for (int j = 0; j < 4; j++)
                    {
                        teamSelect.playerSide[j] = 0;
                    }
                    setSlideTimer(false, true);
                    setSlideTimer(false, false);
                   
                    buttonSwitchTimer = 0;

                    menuBank.PlayCue("menuDec");
                }
                else if (pushedKey(Buttons.Y, Keys.Y))
                {
                    // In trial mode Y opens the buy screen instead of changing difficulty.
                    if (Guide.IsTrialMode)
                    {
                        menuState = MenuState.BuySplash;
                    }
                    else
                    {
                        moveDelay = -0.5f;
                        // The enum is stepped as an integer, and any value past 3 wraps back to
                        // Practice. The −0.5 delay above stops a held Y from cycling quickly.
                        BlockeyGame.difficulty++;
                        if ((int)BlockeyGame.difficulty > 3)
                        {
                            BlockeyGame.difficulty = BlockeyGame.Difficulty.Practice;
                        }
                    }
                    menuBank.PlayCue("squeek");
                }

                if (buttonSwitchTimer > 4.5)
                {
                    buttonSwitchTimer = 0;
                }
                if (buttonSwitchTimer < 1.5)
                {
                    buttonText = "Switch Sides";
                }
                else if (buttonSwitchTimer < 3)
                {
                    buttonText = "Start Game";
                }
                else
                {
                    buttonText = "Main Menu";
                }
            }
            else if (menuState == MenuState.AskTheBear)
            {
                // After the third question numQuestionsAsked is 3, so in trial mode the next
                // update switches to the buy screen.
                if (numQuestionsAsked > 2 && Guide.IsTrialMode)
                {
                    menuState = MenuState.BuySplash;
                }

                // Wobble: at π/400 per update, the title takes 40 updates to get from level to the
                // ±π/10 edge, and then the direction flips.
                if (rotateUp)
                {
                    titleRotate += Math.PI / 400.0;
                }
                else
                {
                    titleRotate -= Math.PI / 400.0;
                }

                if (titleRotate > Math.PI / 10)
                {
                    rotateUp = false;
                }
                if (titleRotate < -Math.PI / 10)
                {
                    rotateUp = true;
                }

                // Each A press moves on to another quote. The count is kept even outside trial
                // mode, where it has no effect.
                if (pushedKey(Buttons.A, Keys.F))
                {
                    askTheBear();
                    menuBank.PlayCue("squeek");
                    numQuestionsAsked++;
                }
                else if (pushedKey(Buttons.B, Keys.D))
                {
                    // Leaves the same way as B on team select: sides reset and both teams slide
                    // in.
                    menuState = MenuState.MainMenu;
                    for (int j = 0; j < 4; j++)
                    {
                        teamSelect.playerSide[j] = 0;
                    }
                    setSlideTimer(false, true);
                    setSlideTimer(false, false);

                    buttonSwitchTimer = 0;

                    menuBank.PlayCue("menuDec");
                }
            }
            else if (menuState == MenuState.BuySplash)
            {
                // If the game stops being a trial while this screen is up, the next update returns
                // to the menu.
                if (!Guide.IsTrialMode)
                {
                    menuState = MenuState.MainMenu;
                }
                else
                {
                    if (pushedKey(Buttons.X, Keys.X))
                    {
                        // The marketplace opens only when the guide isn't already on screen and
                        // lastButton's pad has a signed-in gamer who may buy content; otherwise X
                        // does nothing. A keyboard X uses whichever pad last pressed through
                        // pushedKey.
                        if (!Guide.IsVisible)
                        {
                            SignedInGamer gamer = Gamer.SignedInGamers[lastButton];
                            if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                            {
                                Guide.ShowMarketplace(lastButton);
                            }
                        }
                    }
                    else if (pushedKey(Buttons.B, Keys.D))
                    {
                        // B returns to the main page, whichever screen opened the splash.
                        menuState = MenuState.MainMenu;
                        currentSection = 0;
                    }
                }
            }
            else
            {
                // Same title wobble as on the Ask the Bear screen.
                if (rotateUp)
                {
                    titleRotate += Math.PI / 400.0;
                }
                else
                {
                    titleRotate -= Math.PI / 400.0;
                }

                if (titleRotate > Math.PI / 10)
                {
                    rotateUp = false;
                }
                if (titleRotate < -Math.PI / 10)
                {
                    rotateUp = true;
                }

                moveOption();

                // Start jumps to the main page from any page, including Press Start.
                if (pushedKey(Buttons.Start, Keys.Enter))
                {
                    currentSection = 0;
                }

                else if (pushedKey(Buttons.A, Keys.F))
                {
                    // Main page actions. Only one of these tests can match, since the selection
                    // holds a single value.
                    if (currentSection == 0)
                    {
                        if (section[0].currentSelection == 0)
                        {
                            menuState = MenuState.TeamSelect;
                        }
                        if (section[0].currentSelection == 1)
                        {
                            currentSection = 1;
                        }
                        if (section[0].currentSelection == 2)
                        {
                            menuState = MenuState.AskTheBear;
                        }
                        if (section[0].currentSelection == 3)
                        {
                            exitGame = true;
                        }
                        // This entry only exists while UpdateMenu has appended it, which it only
                        // does in trial mode.
                        if (section[0].currentSelection == 4 && Guide.IsTrialMode)
                        {
                            menuState = MenuState.BuySplash;
                        }
                        
                        // The confirm cue plays for any A press on this page.
                        menuBank.PlayCue("menuInc");
                    }
                    else if (currentSection == 1)
                    {
                        // Options page actions; A does nothing on the Press Start, Credits or
                        // Controls pages.
                        if (section[1].currentSelection == 0)
                        {
                            currentSection = 3;
                        }
                        if (section[1].currentSelection == 1)
                        {
                            currentSection = 2;
                        }
                        if (section[1].currentSelection == 2)
                        {
                            // currentSection is still 1 here, so this resets the options cursor
                            // before going back.
                            section[currentSection].currentSelection = 0;
                            currentSection = 0;
                        }

                        menuBank.PlayCue("menuInc");
                    }
                }
                else if (pushedKey(Buttons.B, Keys.D) && currentSection != 4)
                {
                    // pushedKey runs before the page test, so a B on Press Start still consumes
                    // the input delay but changes nothing. Going back resets the page's cursor.
                    // The main and options pages return to main, and credits and controls return
                    // to options.
                    section[currentSection].currentSelection = 0;
                    if (currentSection == 1 || currentSection == 0)
                    {
                        currentSection = 0;
                    }
                    else
                    {
                        currentSection = 1;
                    }
                    menuBank.PlayCue("menuDec");
                }
            }
            // Runs in every state. slideBlockies itself holds the sliders still during the intro.
            slideBlockies();
        }


        /// <summary>
        /// Seconds into the team-select hint cycle, reset past 4.5 s and on leaving team select.
        /// </summary>
        float buttonSwitchTimer;
        /// <summary>
        /// Draws the current state and also advances scene logic. bearScene and openingScene change
        /// menuState, the intro fade-out is triggered here, the sign-in prompt can send the menu
        /// back to Press Start, and the fade overlay is stepped once per call. The overlay is drawn
        /// last, over the whole screen, whatever the state.
        /// </summary>
        public void DrawMenu(SpriteBatch sb)
        {


            // MainMenu and TeamSelect share this branch. Team-select content comes first, then the
            // side panels and centre panel, then the option list for MainMenu.
            if (menuState != MenuState.OpeningScene && menuState != MenuState.BearScreen && menuState != MenuState.AskTheBear && menuState != MenuState.BuySplash)
            {
                if (menuState == MenuState.TeamSelect)
                {
                    // A slate band framed by a taller black band behind the logos and names.
                    Color color = Color.DarkSlateGray;
                    sb.Draw(teamSelect.square, new Rectangle(0, 60, screenWidth, 320), null, color, 0, Vector2.Zero, SpriteEffects.None, 0.8f);
                    sb.Draw(teamSelect.square, new Rectangle(0, 50, screenWidth, 340), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.7f);
                    // Home logo 100 px from the left edge, away logo 100 px from the right, each
                    // 300 px square.
                    sb.Draw(teamSelect.logos[teamSelect.homeTeamIndex], new Rectangle(100, 70, 300, 300), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
                    sb.Draw(teamSelect.logos[teamSelect.awayTeamIndex], new Rectangle(screenWidth - 400, 70, 300, 300), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);

                    // The home name is left-aligned at x 420. The away name is right-aligned by
                    // subtracting its measured width from screenWidth − 420.
                    sb.Draw(teamSelect.square, new Rectangle(410, 70, screenWidth - 820, 100), null, teamSelect.getTeamColor(teamSelect.homeTeamIndex), 0, Vector2.Zero, SpriteEffects.None, 0.82f);
                    sb.DrawString(font, teamSelect.getTeamName(teamSelect.homeTeamIndex), new Vector2(420, 77), Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.98f);
                    Vector2 stringSize = font.MeasureString(teamSelect.getTeamName(teamSelect.awayTeamIndex));
                    sb.Draw(teamSelect.square, new Rectangle(410, 270, screenWidth - 820, 100), null, teamSelect.getTeamColor(teamSelect.awayTeamIndex), 0, Vector2.Zero, SpriteEffects.None, 0.82f);
                    sb.DrawString(font, teamSelect.getTeamName(teamSelect.awayTeamIndex), new Vector2(screenWidth - 420 - stringSize.X, 277), Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.98f);

                    // The hints sit 100 px either side of the screen centre: the cycling hint to
                    // the right, then xPos moves 200 left for the difficulty hint.
                    int xPos = (screenWidth / 2) + 100;
                    // Each source region on the button sheet matches the caption UpdateMenu chose
                    // for the same timer range.
                    if (buttonSwitchTimer < 1.5)
                    {
                        sb.Draw(buttonTexture, new Rectangle(xPos - 25, 180, 50, 46), new Rectangle(217, 0, 70, 70), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.82f);
                    }
                    else if (buttonSwitchTimer < 3)
                    {
                        sb.Draw(buttonTexture, new Rectangle(xPos - 25, 180, 50, 46), new Rectangle(0, 0, 80, 70), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.82f);
                    }
                    else
                    {
                        sb.Draw(buttonTexture, new Rectangle(xPos - 25, 180, 50, 46), new Rectangle(148, 0, 70, 70), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.82f);
                    }
                    // Text is drawn at scale 0.5, so half of half its measured width centres it on
                    // xPos. For example, a 200 px string is drawn 100 px wide, starting at xPos −
                    // 50.
                    sb.DrawString(font, buttonText, new Vector2(xPos - (font.MeasureString(buttonText).X / 2 * 0.5f), 225), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0.98f);
                    xPos -= 200;
                    sb.Draw(buttonTexture, new Rectangle(xPos - 25, 180, 50, 46), new Rectangle(286, 0, 70, 70), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.82f);
                    // buttonText is borrowed for the difficulty name, and UpdateMenu resets it
                    // before the next team-select draw.
                    buttonText = "" + BlockeyGame.difficulty;
                    sb.DrawString(font, buttonText, new Vector2(xPos - (font.MeasureString(buttonText).X / 2 * 0.5f), 225), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0.98f);

                    // playerIndex walks One–Four in step with p for the connection check.
                    PlayerIndex playerIndex = PlayerIndex.One;
                    for (int p = 0; p < 4; p++)
                    {
                        // Each player row sits 60 px below the last. The side shifts the skater
                        // 150 px left for home or 140 px right for away, and a player on 0 shows
                        // no skater.
                        Vector2 skaterPos = new Vector2(screenWidth / 2 - 30, p * 60);
                        if (teamSelect.playerSide[p] < 0)
                        {
                            skaterPos.X -= 150;
                        }
                        else if (teamSelect.playerSide[p] > 0)
                        {
                            skaterPos.X += 140;

                        }
                        // Each player's label colour is fixed by slot: red, blue, green, orange.
                        color = Color.White;

                        switch (p)
                        {
                            case 0:
                                color = Color.Red;
                                break;
                            case 1:
                                color = Color.Blue;
                                break;
                            case 2:
                                color = Color.Green;
                                break;
                            case 3:
                                color = Color.Orange;
                                break;
                        }

                        // Front and back frames from the skater sheet.
                        Rectangle rectFront = new Rectangle(3, 3, 36, 36);
                        Rectangle rectBack = new Rectangle(117, 3, 36, 36);

                        // Away players show their team's front frame and home players the back
                        // frame. They are drawn at screenHeight − 292 + p·60, for example 428,
                        // 488, 548 and 608 on a 720 px screen.
                        if (teamSelect.playerSide[p] > 0)
                        {
                            sb.Draw(teamSelect.skaters[teamSelect.awayTeamIndex], skaterPos + new Vector2(0, screenHeight - 292), rectFront, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.6f);
                        }
                        else if (teamSelect.playerSide[p] < 0)
                        {
                            sb.Draw(teamSelect.skaters[teamSelect.homeTeamIndex], skaterPos + new Vector2(0, screenHeight - 292), rectBack, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.6f);
                        }
                        // Row background strip, 400 px in from each edge.
                        sb.Draw(teamSelect.square, new Rectangle(400, 420 + (int)skaterPos.Y, screenWidth - 800, 50), null, Color.AntiqueWhite, 0, Vector2.Zero, SpriteEffects.None, 0.5f);

                        // Labels for pads that aren't connected get alpha 100.
                        if (!GamePad.GetCapabilities(playerIndex).IsConnected)
                        {
                            color.A = 100;
                        }
                        sb.DrawString(font, "P" + (p + 1).ToString(), new Vector2(screenWidth / 2 - 30, 417 + (int)skaterPos.Y), color, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 0.6f);


                        playerIndex++;
                    }
                }
                else if (currentSection != 2)
                {
                    // The title is hidden on the credits page, where the detail text uses the top
                    // of the screen.
                    sb.Draw(titleTexture, titleRect, null, Color.White, (float)titleRotate, new Vector2(titleRect.Width / 2, titleRect.Height / 2), SpriteEffects.None, 0.6f);
                }


                // Outside Press Start, with nobody signed in, the sign-in guide is requested and
                // the menu is sent back to Press Start in MainMenu state. The loop repeats until a
                // gamer is signed in or the guide reports it is visible.
                if (currentSection != 4)
                {
                    while (Gamer.SignedInGamers.Count == 0 && !Guide.IsVisible)
                    {
                        Guide.ShowSignIn(4, true);
                        currentSection = 4;
                        menuState = MenuState.MainMenu;
                    }
                }
                // The side panels take the current team colours, 400 px wide on each side.
                sb.Draw(teamSelect.square, new Rectangle(0, 0, 400, screenHeight), null, teamSelect.getTeamColor(teamSelect.homeTeamIndex), 0, Vector2.Zero, SpriteEffects.None, 0);
                sb.Draw(teamSelect.square, new Rectangle(screenWidth - 400, 0, 400, screenHeight), null, teamSelect.getTeamColor(teamSelect.awayTeamIndex), 0, Vector2.Zero, SpriteEffects.None, 0);

                // The same two sheet regions serve goalies and skaters.
                Rectangle rectFrontGoalie = new Rectangle(105, 3, 50, 91);
                Rectangle rectBackGoalie = new Rectangle(3, 3, 50, 91);

                int sizeX = 250;
                int sizeY = 455;

                // For the first half second of a slide the previous team is drawn, so the old
                // figures slide out and the new ones slide back in.
                int teamIndex = teamSelect.homeTeamIndex;
                if (homeSlideTimer < 0.5)
                {
                    teamIndex = teamSelect.prevHomeTeamIndex;
                }
                // x = 200 − xHomePosSlider, so a slider of 500 gives −300 and 0 gives 200. Each
                // figure is rotated π/4 about its top-left corner, and the three are stacked down
                // the panel.
                sb.Draw(teamSelect.goalies[teamIndex], new Rectangle(200 - xHomePosSlider, 3, sizeX, sizeY), rectFrontGoalie, Color.White, (float)(Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.1f);
                sb.Draw(teamSelect.skaters[teamIndex], new Rectangle(200 - xHomePosSlider, 233, sizeX, sizeY), rectFrontGoalie, Color.White, (float)(Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.12f);
                sb.Draw(teamSelect.skaters[teamIndex], new Rectangle(200 - xHomePosSlider, 403, sizeX, sizeY), rectFrontGoalie, Color.White, (float)(Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.14f);

                teamIndex = teamSelect.awayTeamIndex;
                if (awaySlideTimer < 0.5)
                {
                    teamIndex = teamSelect.prevAwayTeamIndex;
                }
                // Away x = screenWidth − 375 + xAwayPosSlider. On a 1280 px screen that is 905 at
                // rest and 1405 fully out. The figures are rotated −π/4.
                sb.Draw(teamSelect.goalies[teamIndex], new Rectangle(screenWidth - 125 - sizeX + xAwayPosSlider, 180, sizeX, sizeY), rectBackGoalie, Color.White, (float)(-Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.1f);
                sb.Draw(teamSelect.skaters[teamIndex], new Rectangle(screenWidth - 125 - sizeX + xAwayPosSlider, 410, sizeX, sizeY), rectBackGoalie, Color.White, (float)(-Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.12f);
                sb.Draw(teamSelect.skaters[teamIndex], new Rectangle(screenWidth - 125 - sizeX + xAwayPosSlider, 580, sizeX, sizeY), rectBackGoalie, Color.White, (float)(-Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.14f);


                // The centre panel spans the gap between the two 400 px side panels.
                sb.Draw(teamSelect.square, new Rectangle(400, 0, screenWidth - 800, 800), null, Color.DarkSlateGray, 0, Vector2.Zero, SpriteEffects.None, 0.2f);

                if (menuState == MenuState.MainMenu)
                {
                    // The loop runs to optionLength, so the trial buy entry appears and disappears
                    // with the count.
                    for (int o = 0; o < section[currentSection].optionLength; o++)
                    {
                        Color color = Color.White;
                        if (section[currentSection].currentSelection == o)
                        {
                            color = Color.LightGreen;
                        }
                        // Options are 75 px apart starting at y 270. Credits use a smaller scale
                        // with 38 px spacing from y 220, so the twelfth line sits at 638.
                        float scale = 0.7f;
                        Vector2 position = new Vector2(450, 270 + (o * 75));
                        if (currentSection == 2)
                        {
                            scale = 0.5f;
                            position.X = 430;
                            position.Y = 220 + (o * 38);
                        }
                        // A black copy offset 5 px behind the text acts as a shadow.
                        sb.DrawString(font, section[currentSection].options[o], position + new Vector2(5), Color.Black, 0, Vector2.Zero, scale, SpriteEffects.None, 0.96f);
                        sb.DrawString(font, section[currentSection].options[o], position, color, 0, Vector2.Zero, scale, SpriteEffects.None, 0.98f);

                        if (currentSection == 1 && section[currentSection].currentSelection == 1 && o == 1)
                        {
                            position.X += 300;
                        }
                        // Only the selected credit shows its detail text, at the top of the centre
                        // panel.
                        if (currentSection == 2 && section[currentSection].currentSelection == o)
                        {
                            scale = 0.6f;
                            position.X = 430;
                            position.Y = 25;
                            sb.DrawString(font, section[currentSection].optionsDetail[o], position + new Vector2(5), Color.Black, 0, Vector2.Zero, scale, SpriteEffects.None, 0.96f);
                            sb.DrawString(font, section[currentSection].optionsDetail[o], position, color, 0, Vector2.Zero, scale, SpriteEffects.None, 0.98f);
                        }
                    }

                    // An 800 × 400 image centred horizontally, with its top at half the screen
                    // height minus 100.
                    if (currentSection == 3)
                    {
                        sb.Draw(controlsTexture, new Rectangle((screenWidth / 2) - 400, (screenHeight / 2) - 100, 800, 400), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.99f);
                    }
                }
            }
            else if (menuState == MenuState.BuySplash)
            {
                // A fixed 1280 × 720 rectangle, whatever screenWidth and screenHeight are.
                sb.Draw(trialTexture, new Rectangle(0, 0, 1280, 720), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1.0f);
            }
            else if (menuState == MenuState.AskTheBear)
            {
                // A copy of titleRect moved 200 px left, so titleRect itself is unchanged.
                Rectangle rectAskTheBear = titleRect;
                rectAskTheBear.X -= 200;
                sb.Draw(titleTexture, rectAskTheBear, null, Color.White, (float)titleRotate, new Vector2(titleRect.Width / 2, titleRect.Height / 2), SpriteEffects.None, 0.6f);
                sb.Draw(buttonTexture, new Rectangle(350, titleRect.Bottom - 30, 50, 46), new Rectangle(79, 0, 70, 70), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.82f);
                sb.DrawString(font, "Ask", new Vector2(415, titleRect.Bottom - 30), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0.98f);
                // The bear pivots at (286, 143) in its source region, the middle of its right
                // edge, and turns at half the title's angle.
                sb.Draw(bearTexture, new Rectangle(rectAskTheBear.X + (screenWidth / 2), 160, 286, 286), new Rectangle(460, 4, 286, 286), Color.White, (float)titleRotate / 2, new Vector2(286, 143), SpriteEffects.None, 0);


                // With titleRect at y 150 and height 136, the band starts at 336. Black 20 px
                // strips frame the 300 px band above and below.
                int quoteY = rectAskTheBear.Bottom + 50;
                int quoteHeight = 300;
                int lineHeight = 20;

                sb.Draw(teamSelect.square, new Rectangle(0, quoteY - lineHeight, screenWidth, lineHeight), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
                sb.Draw(teamSelect.square, new Rectangle(0, quoteY + quoteHeight, screenWidth, lineHeight), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.5f);

                Color quoteColor = Color.White;
                // The white band is drawn at alpha 150.
                quoteColor.A = 150;
                sb.Draw(teamSelect.square, new Rectangle(0, quoteY, screenWidth, quoteHeight), null, quoteColor, 0, Vector2.Zero, SpriteEffects.None, 0.6f);

                float quoteScale = 0.75f;
                string output = quotes[quoteIndex];
                // Size of the whole quote at scale 0.75. Y is replaced by the centred top edge,
                // and X is kept as the width for the one-line case.
                Vector2 position = font.MeasureString(quotes[quoteIndex]) * quoteScale;
                position.Y = quoteY + (quoteHeight / 2) - (position.Y / 2) + 5;
                string[] lines = new string[1];
                // This is a margin, not a line width: lines may take screenWidth − 500, for
                // example 780 px on a 1280 px screen.
                int maxLineWidth = 500;

                // Only quotes wider than that space are split into lines.
                if (position.X > screenWidth - maxLineWidth)
                {
                    float measureString = position.X;
                    int count = 0;
                    int lineCount = 0;
                    while (measureString > screenWidth - maxLineWidth)
                    {
                        // Each pass copies lines into an array one slot longer and fills the new
                        // slot.
                        string[] copyArray = lines;
                        lines = new string[lineCount + 1];
                        for (int l = 0; l < copyArray.Length; l++)
                        {
                            lines[l] = copyArray[l];
                        }
                        string line = "";
                        // count carries on from where the previous line stopped. Width is measured
                        // only after a space, and the line closes at the first space where it
                        // passes the limit. A line therefore keeps the word that pushed it over
                        // and ends with that space.
                        for (; count < output.Length; count++)
                        {
                            line = line + output.ToCharArray()[count];
                            if (output.ToCharArray()[count].Equals(' '))
                            {
                                measureString = font.MeasureString(line).X * quoteScale;
                                if (measureString > screenWidth - maxLineWidth)
                                {
                                    break;
                                }
                            }
                        }
                        lines[lineCount] = line;
                        lineCount++;
                    }
                    // The block is centred on the band using the single-string height times the
                    // line count, and the lines below are stepped 60 px apart.
                    position.Y = quoteY + (quoteHeight / 2) - (font.MeasureString(output).Y * quoteScale / 2 * lines.Length) + 5;
                    for (int l = 0; l < lines.Length; l++)
                    {
                        float stringMeasure = font.MeasureString(lines[l]).X * quoteScale;
                        // Each line is centred on its own measured width.
                        position.X = screenWidth / 2 - (stringMeasure / 2);
                        sb.DrawString(font, lines[l], position, Color.Black, 0, Vector2.Zero, quoteScale, SpriteEffects.None, 0.96f);
                        position.Y += 60;
                    }
                }
                else
                {
                    // A one-line quote is centred using the measured width kept in position.X.
                    position.X = (screenWidth / 2) - (position.X / 2);
                    sb.DrawString(font, output, position, Color.Black, 0, Vector2.Zero, quoteScale, SpriteEffects.None, 0.96f);
                }
            }
            else if (menuState == MenuState.OpeningScene)
            {
                openingScene(sb);
                // Fade-out starts in the 2.25–2.35 s window, a few frames wide, before
                // openingScene switches to MainMenu at 3 s.
                if (openingTimer > 2.25 && openingTimer < 2.35)
                {
                    fadingStatus = BlockeyGame.FadingStatus.Out;
                }
            }
            else if (menuState == MenuState.BearScreen)
            {
                bearScene(sb);
            }
            // Fade-in drops by 10 per draw: from 255 it goes 245 … 25, 15, and 15 < 25 snaps to 0,
            // so the byte stays at or above zero.
            if (fadingStatus == BlockeyGame.FadingStatus.In)
            {
                fadeOut -= 10;
                if (fadeOut < 25)
                {
                    fadeOut = 0;
                    fadingStatus = BlockeyGame.FadingStatus.Stopped;
                }
            }
            // Fade-out adds 10 (15 in the intro) only while fadeOut is at most 230, so the sum
            // stays at or below 245 and fits in a byte. Above 230 it snaps to 255. From 0 at 10
            // per draw, that is 24 steps to 240 and a 25th to 255.
            if (fadingStatus == BlockeyGame.FadingStatus.Out)
            {
                if (fadeOut > 230)
                {
                    fadeOut = 255;
                    fadingStatus = BlockeyGame.FadingStatus.Stopped;
                    // A finished fade-out in team select raises startGame and immediately turns
                    // the fade back in.
                    if (menuState == MenuState.TeamSelect)
                    {
                        startGame = true;
                        fadingStatus = BlockeyGame.FadingStatus.In;
                    }
                }
                else
                {
                    if (menuState == MenuState.OpeningScene)
                    {
                        fadeOut += 15;
                    }
                    else
                    {
                        fadeOut += 10;
                    }
                }
            }
            // The overlay is drawn at depth 1 over the whole screen, even when fully clear.
            Color fadeCoor = Color.Black;
            fadeCoor.A = fadeOut;
            sb.Draw(teamSelect.square, new Rectangle(0, 0, screenWidth, screenHeight), null, fadeCoor, 0, Vector2.Zero, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Moves the cursor on the current page one step per accepted press and wraps it. On the
        /// credits page it also starts a slide of both side panels and picks the team pair tied to
        /// the new selection.
        /// </summary>
        public void moveOption()
        {
            bool pushed = false;
            // Down on the D-pad, the down arrow key or the left stick moves the cursor down a
            // line.
            if (pushedKey(Buttons.DPadDown, Keys.Down) || pushedStick(false, true, false, false))
            {
                section[currentSection].currentSelection++;
                menuBank.PlayCue("click");
                if(currentSection == 2)
                {
                    homeSlideTimer = 0;
                    awaySlideTimer = 0;
                    pushed = true;
                }
            }
            else if (pushedKey(Buttons.DPadUp, Keys.Up) || pushedStick(true, false, false, false))
            {
                section[currentSection].currentSelection--;
                menuBank.PlayCue("click");
                if (currentSection == 2)
                {
                    homeSlideTimer = 0;
                    awaySlideTimer = 0;
                    pushed = true;
                }
            }
            // The switch reads the selection before the wrap below. Stepping past either end gives
            // 12 or −1, which matches no case, so the same teams slide out and back in.
            if(pushed)
            {
                teamSelect.prevAwayTeamIndex = teamSelect.awayTeamIndex;
                teamSelect.prevHomeTeamIndex = teamSelect.homeTeamIndex;

                switch(section[currentSection].currentSelection)
                {
                    case 0:
                        teamSelect.homeTeamIndex = 3;
                        teamSelect.awayTeamIndex = 3;
                        break;
                    case 1:
                        teamSelect.homeTeamIndex = 3;
                        teamSelect.awayTeamIndex = 3;
                        break;
                    case 2:
                        teamSelect.homeTeamIndex = 7;
                        teamSelect.awayTeamIndex = 4;
                        break;
                    case 3:
                        teamSelect.homeTeamIndex = 3;
                        teamSelect.awayTeamIndex = 6;
                        break;
                    case 4:
                        teamSelect.homeTeamIndex = 3;
                        teamSelect.awayTeamIndex = 3;
                        break;
                    case 5:
                        teamSelect.homeTeamIndex = 4;
                        teamSelect.awayTeamIndex = 4;
                        break;
                    case 6:
                        teamSelect.homeTeamIndex = 6;
                        teamSelect.awayTeamIndex = 6;
                        break;
                    case 7:
                        teamSelect.homeTeamIndex = 7;
                        teamSelect.awayTeamIndex = 7;
                        break;
                    case 8:
                        teamSelect.homeTeamIndex = 2;
                        teamSelect.awayTeamIndex = 2;
                        break;
                    case 9:
                        teamSelect.homeTeamIndex = 1;
                        teamSelect.awayTeamIndex = 1;
                        break;
                    case 10:
                        teamSelect.homeTeamIndex = 3;
                        teamSelect.awayTeamIndex = 3;
                        break;
                    case 11:
                        teamSelect.homeTeamIndex = 1;
                        teamSelect.awayTeamIndex = 2;
                        break;
                }
            }
            // Wraps both ways: −1 goes to the last option, and optionLength goes to 0.
            if (section[currentSection].currentSelection < 0)
            {
                section[currentSection].currentSelection = section[currentSection].optionLength - 1;
            }
            else if (section[currentSection].currentSelection > section[currentSection].optionLength - 1)
            {
                section[currentSection].currentSelection = 0;
            }

        }

        /// <summary>
        /// Handles each pad on its own, so each player moves their own marker and, when on a side,
        /// changes that side's team. It uses the held-after-delay overloads. With the shared
        /// moveDelay, one accepted move by anyone blocks every player for 0.2 s. The keyboard is
        /// tested along with pad One first, so it acts for player one.
        /// </summary>
        public void moveTSOption()
        {
            for (int j = 0; j < 4; j++)
            {
                GamePadState aGPS = new GamePadState();
                // A fresh keyboard read on each pass, separate from the kbs field.
                KeyboardState kbs = Keyboard.GetState();
                if (j == 0)
                {
                    aGPS = GamePad.GetState(PlayerIndex.One);
                }
                else if (j == 1)
                {
                    aGPS = GamePad.GetState(PlayerIndex.Two);
                }
                else if (j == 2)
                {
                    aGPS = GamePad.GetState(PlayerIndex.Three);
                }
                else if (j == 3)
                {
                    aGPS = GamePad.GetState(PlayerIndex.Four);
                }

                // Down steps the team index lower and up steps it higher, for whichever side
                // player j is on. A player on 0 changes nothing but still uses up the delay.
                if (pushedKey(Buttons.DPadDown, aGPS, Keys.Down, kbs) || pushedStick(false, true, false, false, aGPS))
                {
                    if (teamSelect.playerSide[j] < 0)
                    {
                        teamSelect.prevHomeTeamIndex = teamSelect.homeTeamIndex;
                        teamSelect.homeTeamIndex--;
                        setSlideTimer(true, true);
                        
                        menuBank.PlayCue("menuDec");
                    }
                    if (teamSelect.playerSide[j] > 0)
                    {
                        teamSelect.prevAwayTeamIndex = teamSelect.awayTeamIndex;
                        teamSelect.awayTeamIndex--;
                        setSlideTimer(true, false);

                        menuBank.PlayCue("menuDec");
                    }
                    // Team indexes run from 0 to AMT_TEAMS inclusive: below 0 wraps to AMT_TEAMS,
                    // above it wraps to 0. Both sides are checked whoever moved.
                    if (teamSelect.awayTeamIndex < 0)
                    {
                        teamSelect.awayTeamIndex = teamSelect.AMT_TEAMS;
                    }
                    if (teamSelect.homeTeamIndex < 0)
                    {
                        teamSelect.homeTeamIndex = teamSelect.AMT_TEAMS;
                    }
                    moveDelay = 0;
                }
                else if (pushedKey(Buttons.DPadUp, aGPS, Keys.Up, kbs) || pushedStick(true, false, false, false, aGPS))
                {
                    if (teamSelect.playerSide[j] < 0)
                    {
                        teamSelect.prevHomeTeamIndex = teamSelect.homeTeamIndex;
                        teamSelect.homeTeamIndex++;
                        setSlideTimer(true, true);

                        menuBank.PlayCue("menuInc");
                    }
                    if (teamSelect.playerSide[j] > 0)
                    {
                        teamSelect.prevAwayTeamIndex = teamSelect.awayTeamIndex;
                        teamSelect.awayTeamIndex++;
                        setSlideTimer(true, false);

                        menuBank.PlayCue("menuInc");
                    }
                    if (teamSelect.awayTeamIndex > teamSelect.AMT_TEAMS)
                    {
                        teamSelect.awayTeamIndex = 0;
                    }
                    if (teamSelect.homeTeamIndex > teamSelect.AMT_TEAMS)
                    {
                        teamSelect.homeTeamIndex = 0;
                    }
                    moveDelay = 0;
                }
                if (pushedKey(Buttons.DPadLeft, aGPS, Keys.Left, kbs) || pushedStick(false, false, true, false, aGPS))
                {
                    // At most two players per side. The count includes player j, so with two
                    // already on the left, either of them pressing left again, or anyone else
                    // pressing left, ends up at centre (0).
                    int blueCount = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        if (teamSelect.playerSide[i] < 0)
                        {
                            blueCount++;
                        }
                    }
                    if (blueCount < 2)
                    {
                        teamSelect.playerSide[j]--;
                        // Clamps at −1, so pressing left twice cannot go past the home side.
                        if (teamSelect.playerSide[j] < -1)
                        {
                            teamSelect.playerSide[j] = -1;
                        }
                    }
                    else
                    {
                        teamSelect.playerSide[j] = 0;
                    }
                    moveDelay = 0;

                    menuBank.PlayCue("click");
                }
                else if (pushedKey(Buttons.DPadRight, aGPS, Keys.Right, kbs) || pushedStick(false, false, false, true, aGPS))
                {
                    // Mirror of the left case: at most two players at +1.
                    int redCount = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        if (teamSelect.playerSide[i] > 0)
                        {
                            redCount++;
                        }
                    }
                    if (redCount < 2)
                    {
                        teamSelect.playerSide[j]++;
                        if (teamSelect.playerSide[j] > 1)
                        {
                            teamSelect.playerSide[j] = 1;
                        }
                    }
                    else
                    {
                        teamSelect.playerSide[j] = 0;
                    }
                    moveDelay = 0;

                    menuBank.PlayCue("click");
                }
            }
        }

        /// <summary>
        /// Runs every update. On the main menu, each side whose slide timer has passed 6 s is given
        /// a random new team. Then each slider moves 20 px per update, outward or inward depending
        /// on its timer.
        /// </summary>
        private void slideBlockies()
        {
            if (menuState == MenuState.MainMenu)
            {
                if (homeSlideTimer > 6)
                {
                    setSlideTimer(true, true);
                    teamSelect.prevHomeTeamIndex = teamSelect.homeTeamIndex;
                    Random rand = new Random();
                    // Home picks from 0..AMT_TEAMS−2 and away from 0..AMT_TEAMS, since Next's
                    // bound is exclusive. Each retries until it differs from the other side and
                    // from its own previous team.
                    teamSelect.homeTeamIndex = rand.Next(teamSelect.AMT_TEAMS - 1);
                    while (teamSelect.awayTeamIndex == teamSelect.homeTeamIndex || teamSelect.homeTeamIndex == teamSelect.prevHomeTeamIndex)
                    {
                        teamSelect.homeTeamIndex = rand.Next(teamSelect.AMT_TEAMS - 1);
                    }
                }
                if (awaySlideTimer > 6)
                {
                    setSlideTimer(true, false);
                    teamSelect.prevAwayTeamIndex = teamSelect.awayTeamIndex;
                    Random rand = new Random();
                    teamSelect.awayTeamIndex = rand.Next(teamSelect.AMT_TEAMS + 1);
                    while (teamSelect.awayTeamIndex == teamSelect.homeTeamIndex || teamSelect.awayTeamIndex == teamSelect.prevAwayTeamIndex)
                    {
                        teamSelect.awayTeamIndex = rand.Next(teamSelect.AMT_TEAMS + 1);
                    }
                }
            }

            // The sliders stay frozen during the intro. At 60 updates per second, 0.5 s is 30
            // steps of 20 px, which is more than the 500 px range, so each half of a slide reaches
            // its clamp.
            if (menuState != MenuState.OpeningScene)
            {
                if (homeIsSliding())
                {
                    if (homeSlideTimer < 0.5)
                    {
                        xHomePosSlider += 20;
                    }
                    else
                    {
                        xHomePosSlider -= 20;
                    }
                    if (xHomePosSlider > 500)
                    {
                        xHomePosSlider = 500;
                    }
                    if (xHomePosSlider < 0)
                    {
                        xHomePosSlider = 0;
                    }
                }

                if (awayIsSliding())
                {
                    if (awaySlideTimer < 0.5)
                    {
                        xAwayPosSlider += 20;
                    }
                    else
                    {
                        xAwayPosSlider -= 20;
                    }
                    if (xAwayPosSlider > 500)
                    {
                        xAwayPosSlider = 500;
                    }
                    if (xAwayPosSlider < 0)
                    {
                        xAwayPosSlider = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Detects if any corresponding buttons or keys are pressed even if they aren't associated with the same gamer
        /// </summary>
        /// <param name="button">Controller button</param>
        /// <param name="key">Keyboard key</param>
        /// <returns>TRUE if even one corresponding button or key has been pressed</returns>
        private bool pushedKey(Buttons button, Keys key)
        {
            // Pads are tested in order One–Four, and the first match wins. A press counts when the
            // button went down this frame, or is still down once moveDelay passes 0.2, which gives
            // auto-repeat for held input.
            int i = 0;
            for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
            {
                if ((previousGPS[i].IsButtonUp(button) && gps[i].IsButtonDown(button)) || (gps[i].IsButtonDown(button) && moveDelay > 0.2))
                {
                    moveDelay = 0f;
                    // Remembered so the buy screen knows which pad's gamer to open the marketplace
                    // for.
                    lastButton = playerIndex;
                    return true;
                }
                // The keyboard test sits inside the loop, so it runs straight after pad One. A
                // keyboard hit returns without changing lastButton.
                if ((previousKBS.IsKeyUp(key) && kbs.IsKeyDown(key)) || (kbs.IsKeyDown(key) && moveDelay > 0.2))
                {
                    moveDelay = 0f;
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// Detects if a spcific gamer has pressed a button or key
        /// </summary>
        /// <param name="button">Controller button</param>
        /// <param name="newGPS">Controller of gamer</param>
        /// <param name="key">Keyboard key</param>
        /// <param name="newKBS">Keyboard of gamer</param>
        /// <returns>True if any button has been pressed</returns>
        private bool pushedKey(Buttons button, GamePadState newGPS, Keys key, KeyboardState newKBS)
        {
            // There is no fresh-press test here. A press registers only while moveDelay is already
            // past 0.2 and the button or key is down.
            if ((newGPS.IsButtonDown(button) && moveDelay > 0.2) || (newKBS.IsKeyDown(key) && moveDelay > 0.2))
            {
                moveDelay = 0f;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Treats the left stick as a digital direction. For up or down, the Y axis must be beyond
        /// 0.7, either crossing that point this frame or held past the 0.2 s delay, and its sign
        /// then has to match the requested direction.
        /// </summary>
        private bool pushedStick(bool up, bool down, bool left, bool right)
        {
            int i = 0;
            for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
            {
                if (up || down)
                {
                    GamePadThumbSticks ps = previousGPS[i].ThumbSticks;
                    if (((Math.Abs(ps.Left.Y) <= 0.7f && Math.Abs(gps[i].ThumbSticks.Left.Y) > 0.7f) || (Math.Abs(gps[i].ThumbSticks.Left.Y) > 0.7f && moveDelay > 0.2)))
                    {
                        if ((up && gps[i].ThumbSticks.Left.Y > 0f) || down && gps[i].ThumbSticks.Left.Y < 0f)
                        {
                            moveDelay = 0;
                            return true;
                        }
                    }
                }
                else
                {
                    GamePadThumbSticks bs = previousGPS[i].ThumbSticks;
                    if ((Math.Abs(bs.Left.X) <= 0.7f && Math.Abs(gps[i].ThumbSticks.Left.X) > 0.7f) || (Math.Abs(gps[i].ThumbSticks.Left.X) > 0.7f && moveDelay > 0.2))
                    {
                        if ((up && gps[i].ThumbSticks.Left.X > 0f) || (down && gps[i].ThumbSticks.Left.X < 0f))
                        {
                            moveDelay = 0f;
                            return true;
                        }
                    }
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// Loops four times but tests only newGPS, so the first pass decides the result.
        /// </summary>
        private bool pushedStick(bool up, bool down, bool left, bool right, GamePadState newGPS)
        {
            int i = 0;
            for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
            {
                if(up || down)
                {
                    GamePadThumbSticks zs = newGPS.ThumbSticks;
                    // Like the button overload, this only reacts to a held stick after the 0.2 s
                    // delay. The direction sign is read from the same pad.
                    if ((Math.Abs(zs.Left.Y) > 0.7f && moveDelay > 0.2) && ((up && zs.Left.Y > 0f) || down && zs.Left.Y < 0f))
                    {
                            moveDelay = 0;
                            return true;
                    }
                }
                else
                {
                    GamePadThumbSticks zs = newGPS.ThumbSticks;
                    if ((Math.Abs(zs.Left.X) > 0.7f && moveDelay > 0.2) && ((right && zs.Left.X > 0f) || (left && zs.Left.X < 0f)))
                    {
                            moveDelay = 0f;
                            return true;
                    }
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// toZero starts a full slide, out then in. Otherwise the timer is set to 0.5, so only the
        /// slide-in runs, still showing the current team.
        /// </summary>
        public void setSlideTimer(bool toZero, bool isHome)
        {
            if (toZero)
            {
                if (isHome)
                {
                    homeSlideTimer = 0f;
                }
                else
                {
                    awaySlideTimer = 0;
                }
            }
            else
            {
                if (isHome)
                {
                    homeSlideTimer = 0.5f;
                }
                else
                {
                    awaySlideTimer = 0.5f;
                }
            }
        }

        /// <summary>
        /// True for the full first second of a slide, covering both the outward and inward halves.
        /// </summary>
        private bool homeIsSliding()
        {
            return homeSlideTimer < 1.0;
        }

        private bool awayIsSliding()
        {
            return awaySlideTimer < 1.0;
        }

        /// <summary>
        /// A two-part fly-by timed by openingTimer: the home skater crosses from the left, then the
        /// away skater from the right, each trailed by eight black streaks. The speed falls by 0.8
        /// per draw, so each pass runs about 50 frames from 40 px per frame to rest.
        /// </summary>
        private void openingScene(SpriteBatch sb)
        {
            // openingSpeed is exactly 40 only on the first frame and right after the reset below,
            // so the whoosh plays once per pass.
            if(openingSpeed == 40)
            {
                menuBank.PlayCue("whoosh");
            }
            Rectangle rectFrontGoalie = new Rectangle(105, 3, 50, 91);
            Rectangle rectBackGoalie = new Rectangle(3, 3, 50, 91);

            int sizeX = 400;
            int sizeY = 728;

            openingSpeed -= openingAcc;
            if (openingSpeed < 0)
            {
                openingSpeed = 0;
            }
            // The speed is truncated to whole pixels before it is added to the position.
            openingXPos += (int)openingSpeed;

            if (openingTimer < 1.25)
            {
                int teamIndex = teamSelect.homeTeamIndex;
                sb.Draw(teamSelect.skaters[teamIndex], new Rectangle(openingXPos, -65, sizeX, sizeY), rectFrontGoalie, Color.White, (float)(Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.9f);

                // The streaks start 550 px behind the skater, and each one sits 50 px further back
                // and 50 px lower.
                for (int i = 0; i < 8; i++)
                {
                    sb.Draw(teamSelect.square, new Rectangle(openingXPos - 550 - (i * 50), 50 + (i * 50), 400, 15), rectFrontGoalie, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.8f);
                }
                // When the first pass stops, the timer jumps to 2.5 − t. Since t < 1.25, the
                // result is above 1.25, so the away pass starts at once. For example, stopping at
                // 0.9 s gives 1.6 s, leaving 1.4 s before the 3 s switch.
                if (openingSpeed <= 0)
                {
                    openingSpeed = 40;
                    openingXPos = 0;
                    openingTimer = 2.5f - openingTimer;
                }
            }
            else if (openingTimer < 3.0)
            {
                int teamIndex = teamSelect.awayTeamIndex;
                // The away skater enters from the right edge, moving left as openingXPos grows.
                sb.Draw(teamSelect.skaters[teamIndex], new Rectangle(screenWidth - openingXPos - 280, 220, sizeX, sizeY), rectBackGoalie, Color.White, (float)(-Math.PI / 4), Vector2.Zero, SpriteEffects.None, 0.9f);

                for (int i = 0; i < 8; i++)
                {
                    sb.Draw(teamSelect.square, new Rectangle(screenWidth - openingXPos + 150 + (i * 50), 50 + (i * 50), 400, 15), rectFrontGoalie, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.8f);
                }
            }
            else
            {
                // Past 3 s: switch to the menu, fade in, and set both slide timers to 0.5 so the
                // side panels slide in.
                menuState = MenuState.MainMenu;
                fadingStatus = BlockeyGame.FadingStatus.In;
                homeSlideTimer = 0.5f;
                awaySlideTimer = 0.5f;
            }
        }

        /// <summary>
        /// Logo scene for the first 3 s of BearScreen, timed by bearTimer from UpdateMenu, then it
        /// hands over to OpeningScene. Between 0.75 and 2 s the bear uses the sheet's first frame
        /// and the patty is flipped.
        /// </summary>
        private void bearScene(SpriteBatch sb)
        {
            if (bearTimer < 3)
            {
                int xPos = screenWidth - 600;
                int yPos = 325;
                Rectangle bearAni = new Rectangle(0, 0, 169, 269);
                int pattyX = xPos + 160;
                int pattyY = yPos + 170;
                // Outside 0.75–2 s, the second frame (171 px along the sheet) is used, and the
                // anchor for the small rectangles moves 30 px left and 20 px down.
                if (bearTimer < 0.75 || bearTimer > 2)
                {
                    bearAni.X += 171;
                    pattyX -= 30;
                    pattyY += 20;
                }
                else
                {
                    // The patty spins π/30 per frame and rises while bearTimer < 1.25, with speed
                    // falling 0.3 per frame. Then it falls with speed rising. Dropping below 0
                    // resets its height and spin.
                    pattyRotate += (float)Math.PI / 30;
                    if (bearTimer < 1.25)
                    {
                        patty += (int)pattySpeed;
                        pattySpeed -= 0.3f;
                    }
                    else
                    {
                        patty -= (int)pattySpeed;
                        pattySpeed += 0.3f;
                    }
                    if (patty < 0)
                    {
                        patty = 0;
                        pattyRotate = 0;
                    }
                }
                // Sky above yPos + 150 and ground below it, filling the screen behind the scene.
                sb.Draw(teamSelect.square, new Rectangle(0, 0, screenWidth, yPos + 150), null, Color.SkyBlue, 0, Vector2.Zero, SpriteEffects.None, 0.22f);
                sb.Draw(teamSelect.square, new Rectangle(0, yPos + 150, screenWidth, screenHeight - (yPos + 150)), null, Color.ForestGreen, 0, Vector2.Zero, SpriteEffects.None, 0.2f);
                sb.Draw(teamSelect.square, new Rectangle(xPos + 250, yPos - 125, 150, 300), null, Color.Brown, 0, Vector2.Zero, SpriteEffects.None, 0.23f);
                sb.Draw(teamSelect.square, new Rectangle(xPos + 230, yPos + 175, 190, 50), null, Color.Brown, 0, Vector2.Zero, SpriteEffects.None, 0.24f);

                sb.Draw(teamSelect.square, new Rectangle(xPos + 155, 100, 300, 300), null, Color.Green, 0, Vector2.Zero, SpriteEffects.None, 0.27f);
                sb.Draw(teamSelect.square, new Rectangle(xPos + 355, 50, 300, 300), null, Color.DarkGreen, (float)Math.PI / 3, Vector2.Zero, SpriteEffects.None, 0.263f);
                sb.Draw(teamSelect.square, new Rectangle(xPos + 505, 190, 300, 300), null, Color.LimeGreen, (float)Math.PI * 2 / 3, Vector2.Zero, SpriteEffects.None, 0.266f);
                sb.Draw(bearTexture, new Rectangle(xPos, yPos, 169, 269), bearAni, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
                sb.Draw(bearTexture, new Rectangle(xPos + 140, yPos + 180, 108, 105), new Rectangle(342, 0, 108, 105), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);


                sb.Draw(teamSelect.square, new Rectangle(pattyX, pattyY, 40, 5), null, Color.DarkGray, (float)-Math.PI / 4, Vector2.Zero, SpriteEffects.None, 0.7f);
                sb.Draw(teamSelect.square, new Rectangle(pattyX + 32, pattyY - 28, 40, 5), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.72f);
                // The patty is raised by patty pixels above its resting spot and turned by
                // pattyRotate.
                sb.Draw(teamSelect.square, new Rectangle(pattyX + 35, pattyY - 33 - patty, 30, 5), null, Color.DarkOrange, pattyRotate, Vector2.Zero, SpriteEffects.None, 0.72f);


                String gameName = "Walking Talking\nGrilling Bear\nProduction";
                Vector2 stringSize = font.MeasureString(gameName);
                sb.DrawString(font, gameName, new Vector2(120, 100), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                Color backColor = Color.DarkSlateGray;
                backColor.A = 200;
                // The box is the measured text plus 20 px, starting 10 px up and left of the text.
                // The four black 15 px strips then frame it on every side.
                Rectangle recter = new Rectangle(110, 90, (int)stringSize.X + 20, (int)stringSize.Y + 20);
                sb.Draw(teamSelect.square, recter, null, backColor, 0, Vector2.Zero, SpriteEffects.None, 0.96f);
                sb.Draw(teamSelect.square, new Rectangle(recter.X - 15, recter.Y - 15, recter.Width + 15, 15), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.98f);
                sb.Draw(teamSelect.square, new Rectangle(recter.X - 15, recter.Y - 15, 15, recter.Height + 15), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.98f);
                sb.Draw(teamSelect.square, new Rectangle(recter.X + recter.Width, recter.Y - 15, 15, recter.Height + 30), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.98f);
                sb.Draw(teamSelect.square, new Rectangle(recter.X - 15, recter.Y + recter.Height, recter.Width + 30, 15), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.98f);
            }
            else
            {
                // After 3 s the scene switches on the next draw. bearTimer is left as it is.
                menuState = MenuState.OpeningScene;
            }
        }

        /// <summary>
        /// Steps forward 5–14 quotes, since Next(5, 15) excludes 15. One subtraction is enough to
        /// wrap, because the step is far below 132. For example, 128 + 10 = 138 wraps to 6.
        /// </summary>
        private void askTheBear()
        {
            Random rand = new Random();
            quoteIndex += rand.Next(5, 15);
            if (quoteIndex >= quotes.Length)
            {
                quoteIndex -= quotes.Length;
            }
        }
    }
}
