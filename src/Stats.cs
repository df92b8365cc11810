/*
 * Holds the match state shared across the game: team names and colours, score, a countdown clock,
 * the period, per-side saves and hits, and a cheer counter. In saves and hits, index 0 is home and
 * index 1 is away. updateStatTimers counts the clock down each frame. resetStats restores scores,
 * counts, clock and period, and resetTime restores only the clock; trial mode gives a later period
 * and a shorter clock. getTeamInfo maps team indexes 0–7 to a name and colour for each side.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;



namespace Blockey
{
    class Stats
    {
        public string homeName;
        public string awayName;
        public Color homeColor;
        public Color awayColor;

        public int lastGoal = -1;

        int homeScore;
        int awayScore;
        float minutes;
        float seconds;

        public int Period = 1;

        /// <summary>
        /// Index 0 is home and index 1 is away, as updateShotStat and updateHitStats assume.
        /// </summary>
        public int[] saves = new int[2];
        public int[] hits = new int[2];
        public int claps;
        /// <summary>
        /// Goals by either side cycle it 1→2→3→1; resetStats does not reset it.
        /// </summary>
        public int cheerNumber = 1;

        public float goalLights;

        public int getHomeScore()
        {
            return homeScore;
        }

        public void addHomePoint()
        {
            homeScore++;
            cheerNumber++;
            if (cheerNumber > 3)
                cheerNumber = 1;
        }

        public int getAwayScore()
        {
            return awayScore;
        }

        public void addAwayPoint()
        {
            awayScore++;
            cheerNumber++;
            if (cheerNumber > 3)
                cheerNumber = 1;
        }

        public float getMinutes()
        {
            return minutes;
        }

        public float getSeconds()
        {
            return seconds;
        }

        public Stats()
        {
            resetStats();
        }

        public void updateShotStat(bool shooterIsHome, bool goalieIsAway)
        {
            // The save goes to the goalie's side: a home shot on the away goalie adds to saves[1],
            // and an away shot on the home goalie adds to saves[0]; a shot at one's own goalie
            // counts nothing.
            if (shooterIsHome)
            {
                if (goalieIsAway)
                {
                    saves[1]++;
                }
                
            }
            if (!shooterIsHome)
            {
                if (!goalieIsAway)
                    saves[0]++;
            }
        }

        public void updateHitStats(bool hitterIsHome)
        {
            if (hitterIsHome)
            {
                hits[0]++;
            }
            else
            {
                hits[1]++;
            }


        }

        public void updateStatTimers(GameTime gameTime)
        {
            // On underflow a minute is borrowed and the seconds restart at 60, dropping the
            // overshoot; for example, 1 min 0.01 s minus a 0.02 s frame gives 0 min 60 s, and at
            // zero the clock holds at 0:00.
            seconds -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (seconds < 0)
            {
                if (minutes > 0)
                {
                    seconds = 60f;
                    minutes--;
                }
                else
                {
                    seconds = 0;
                    minutes = 0;
                }
            }
        }

        public void resetStats()
        {
            resetTime();

            // The scores are zeroed on every pass of the two-side loop, which has the same effect
            // as zeroing them once.
            for (int i = 0; i < 2; i++)
            {
                homeScore = 0;
                awayScore = 0;
                saves[i] = 0;
                hits[i] = 0;
            }
            Period = 1;
            // In trial mode (Guide.IsTrialMode from XNA GamerServices) play starts in period 3,
            // and resetTime gives 1 minute instead of 2.
            if (Guide.IsTrialMode)
            {
                Period = 3;
            }
        }

        public void resetTime()
        {
            seconds = 0;
            minutes = 2;
            if (Guide.IsTrialMode)
            {
                minutes = 1;
            }
           
        }

            public void getTeamInfo(int homeIndex, int awayIndex)
            { 
            // Indexes outside 0–7 leave the previous name and colour in place; index 0 uses
            // Firebrick here but Red in TeamSelect.getTeamColor.
            switch(homeIndex)
	        {
		        //"Red"
                case 0:
                    homeName = "Cranks";
                    homeColor = Color.Firebrick;
                    break;		
                //"Gold"
                case 1:
                                  
                    homeName = "EDubs";
                    homeColor = Color.Yellow;
                    break;
                //"Grey"
		        case 2:
                    
                    homeName = "Filters";
                    homeColor = new Color(220,220,220,255);
                    break;
                 //"Purple"
                case 3:
                    
                    homeName = "Pounders";
                    homeColor = Color.Violet;
                    break;
                //"Green"
		        case 4:
                    
                    homeName = "Spiders";
                    homeColor = Color.LimeGreen;
                    break;
                //"Blue"
		        case 5:
                    
                    homeName = "Weevils";
                    homeColor = new Color(103,107, 205);
                    break;
                case 6:
                    
                    homeName = "Wiggies";
                    homeColor = Color.LightBlue;
                    break;
                case 7:
                    
                    homeName = "Binkies";
                    homeColor = Color.Orange;
                    break;
		        default: 
			        break;
	        }
            

            // The away lookup is the same table, and nothing stops both sides from getting the
            // same index, name and colour.
            switch(awayIndex)
	        {
		        //"Red"
                case 0:
                    awayName = "Cranks";
                    awayColor = Color.Firebrick;
                    break;		
                //"Gold"
                case 1:
                    awayName = "EDubs";
                    awayColor = Color.Yellow;
                    break;
                //"Grey"
		        case 2:
                    awayName = "Filters";
                    awayColor = new Color(220,220,220,255);
                    break;
                 //"Purple"
                case 3:
                    awayName = "Pounders";
                    awayColor = Color.Violet;
                    break;
                //"Green"
		        case 4:
                    awayName = "Spiders";
                    awayColor = Color.LimeGreen;
                    break;
                //"Blue"
		        case 5:
                    awayName = "Weevils";
                    awayColor = new Color(103,107, 205);
                    break;
                case 6:
                    awayName = "Wiggies";
                    awayColor = Color.LightBlue;
                    break;
                case 7:
                    awayName = "Binkies";
                    awayColor = Color.Orange;
                    break;
		        default: 
			        break;
	        }

          

        }


    }
}
