/*
 * Holds the team-selection state. The constructor picks two different random teams. playerSide
 * records, for each of four controllers, which side that controller chose. setPlayers turns those
 * choices into activePlayers and homePlayers so that every slot gets a side. getTeamColor and
 * getTeamName map a team index from 0 to 7. The texture arrays are stored here for drawing but are
 * not loaded in this class.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blockey {
    class TeamSelect {
        /// <summary>
        /// For each controller, a negative value means home, a positive value means away, and 0
        /// means not joined, as setPlayers reads it.
        /// </summary>
        public int[] playerSide;
        public bool[] activePlayers;
        public bool[] homePlayers;
        public Texture2D[] logos;
        public Texture2D[] skaters;
        public Texture2D[] goalies;
        public Texture2D square;

        public int homeTeamIndex;
        public int prevHomeTeamIndex;

        /// <summary>
        /// The constructor always overwrites this initial 1.
        /// </summary>
        public int awayTeamIndex = 1;
        public int prevAwayTeamIndex;

        /// <summary>
        /// Random.Next(7) returns 0–6, so the constructor never picks index 7, although both
        /// lookups handle it.
        /// </summary>
        public int AMT_TEAMS = 7;


        public TeamSelect() {
            Random rand = new Random();

            // The loop rerolls until the two indexes differ; with 7 teams, each reroll succeeds
            // with a chance of 6/7.
            homeTeamIndex = rand.Next(AMT_TEAMS);
            awayTeamIndex = homeTeamIndex;
            while (awayTeamIndex == homeTeamIndex) {
                awayTeamIndex = rand.Next(AMT_TEAMS);
            }
            playerSide = new int[4];
            activePlayers = new bool[4];
            homePlayers = new bool[4];

            for (int i = 0; i < 4; i++) {
                playerSide[i] = 0;
                activePlayers[i] = false;
                homePlayers[i] = false;
            }
 
        }

        public void setPlayers() {
            int numHome = 0;
            int numAway = 0;
            for (int i = 0; i < 4; i++) {
                // The first pass marks joined controllers and counts each side; more than two can
                // choose the same side here.
                if (playerSide[i] != 0) {
                    activePlayers[i] = true;   
                }
                else {
                    activePlayers[i] = false;
                }
                if (playerSide[i] < 0) {
                    homePlayers[i] = true;
                    numHome++;
                }
                else if (playerSide[i] > 0) {
                    homePlayers[i] = false;
                    numAway++;
                }

            }
            // Unjoined slots fill home until it has two and then away until it has two; with four
            // slots, every unjoined slot gets a side, so sides [-1, 0, 0, 1] make slot 1 home and
            // slot 2 away.
            for (int i = 0; i < 4; i++) {
                if (!activePlayers[i]) {
                    if (numHome < 2) {
                        homePlayers[i] = true;
                        numHome++;
                    }
                    else if (numAway < 2) {
                        homePlayers[i] = false;
                        numAway++;
                    }
                    
                }
            }
        }


        public Color getTeamColor(int teamIndex) {
            // An index outside 0–7 returns White; index 0 gives Red here, not the Firebrick used
            // in Stats.
            Color color = Color.White;

            //"Red"
            if(teamIndex == 0)
                 color = Color.Red;

            //"Gold"
            if (teamIndex == 1)
                color = Color.Yellow;

            //"Grey"
            if (teamIndex == 2)
                color = new Color(220, 220, 220, 255);

            //"Purple"
            if (teamIndex == 3)
                color = Color.Violet;

            //"Green"
            if (teamIndex == 4)
                color = Color.LimeGreen;

            //"Blue"
            if (teamIndex == 5)
                color = new Color(103,107, 205);
            
            if (teamIndex == 6)
                color = Color.LightBlue;

            if (teamIndex == 7)
                color = Color.Orange;
            return color;
        }
        public string getTeamName(int teamIndex)
        {
            // An index outside 0–7 returns "Error"; the checks are separate ifs, so at most one of
            // them matches.
            string teamName = "Error";

            //"Red"
            if (teamIndex == 0)
                teamName = "Cranks";

            //"Gold"
            if (teamIndex == 1)
                teamName = "EDubs";

            //"Grey"
            if (teamIndex == 2)
                teamName = "Filters";

            //"Purple"
            if (teamIndex == 3)
                teamName = "Pounders";

            //"Green"
            if (teamIndex == 4)
                teamName = "Spiders";

            //"Blue"
            if (teamIndex == 5)
                teamName = "Weevils";

            if (teamIndex == 6)
                teamName = "Wiggies";

            if (teamIndex == 7)
                teamName = "Binkies";
            return teamName;
        }
    }
}
