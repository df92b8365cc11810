using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Blockey.Tests
{
    /// <summary>
    /// Game1 in a real window, stepped frame by frame with a 1/60 s game time; keys are pressed
    /// through the list that MonoGame's Keyboard.GetState reads.
    /// </summary>
    class TestGame : Game1
    {
        static readonly TimeSpan Frame = TimeSpan.FromSeconds(1 / 60.0);
        static List<Keys> keys;
        TimeSpan total;

        public static TestGame Start()
        {
            TestGame game = new TestGame();
            keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            keys.Clear();
            OpenAudio();
            game.RunOneFrame();
            return game;
        }

        public Menu Menu { get { return Get<Menu>(this, "menu"); } }
        public BlockeyGame Match { get { return Get<BlockeyGame>(this, "blockeyGame"); } }
        public bool Playing { get { return Get<GameState>(this, "gameState") == GameState.Playing; } }
        public bool Exited { get { return Get<bool>(this, "_shouldExit"); } }

        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                total += Frame;
                GameTime time = new GameTime(total, Frame);
                Update(time);
                Draw(time);
            }
        }

        public void Seconds(double seconds)
        {
            Step((int)Math.Ceiling(seconds * 60));
        }

        /// <summary>Holds the keys for one frame, then releases them for a quarter second.</summary>
        public void Press(params Keys[] pressed)
        {
            keys.AddRange(pressed);
            Step();
            foreach (Keys key in pressed)
                keys.Remove(key);
            Step(15);
        }

        public void Hold(int frames, params Keys[] held)
        {
            keys.AddRange(held);
            Step(frames);
            foreach (Keys key in held)
                keys.Remove(key);
        }

        /// <summary>The sound bank Game1 hands to the skaters, read without a window.</summary>
        public static SoundBank BlockeyBank()
        {
            OpenAudio();
            AudioEngine engine = new AudioEngine(@"Content\Audio\BlockeySounds.xgs");
            new WaveBank(engine, @"Content\Audio\Game Bank.xwb");
            return new SoundBank(engine, @"Content\Audio\Blockey Bank.xsb");
        }

        /// <summary>A disposed game closes OpenAL; this opens it again.</summary>
        static void OpenAudio()
        {
            typeof(SoundEffect).GetMethod("PlatformInitialize", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        /// <summary>From a new game to the main menu's top section, signed in.</summary>
        public void ToMainMenu()
        {
            Seconds(6);
            while (Get<int>(Menu, "currentSection") != 0)
                Press(Keys.Enter);
        }

        /// <summary>Start Game with player 1 on the home side.</summary>
        public void StartMatch()
        {
            ToMainMenu();
            Press(Keys.F);
            Press(Keys.Left);
            Press(Keys.Enter);
        }

        /// <summary>A new match, on through the intro to play.</summary>
        public void ToPlay()
        {
            StartMatch();
            Seconds(12);
            Assert.Equal(BlockeyGame.BlockeyState.Playing, Match.blockeyState);
        }

        public Skater[] Skaters { get { return Get<Skater[]>(Match, "skater"); } }
        public Puck Puck { get { return Get<Puck>(Match, "puck"); } }

        /// <summary>Runs the clock out and steps one frame.</summary>
        public void EndPeriod()
        {
            Set(Match.stats, "minutes", 0f);
            Set(Match.stats, "seconds", 0.01f);
            Step(2);
        }

        protected override void Dispose(bool disposing)
        {
            keys.Clear();
            base.Dispose(disposing);
        }

        public static T Get<T>(object target, string name)
        {
            return (T)Field(target, name).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        static FieldInfo Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field;
            }
            throw new ArgumentException(name);
        }
    }
}
