/*
 * Runs a six-horse dice race betting game over nine races on one phone page. A start clock
 * launches race 1 about nine seconds after the page opens. Each race draws random starting
 * squares, runs 198 simulated races from them to price each horse, then shows the horses and waits
 * for a horse and a stake. Choosing a stake clears boolGameOver, so a one-second race timer rolls
 * a die on each tick and moves that horse one square until a horse reaches square 9. PostRace then
 * settles the bet against a bankroll that starts at 1,000, and either ends the game or shows Next,
 * which starts the next race through Race2_9.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace HR
{
    public partial class Page1 : PhoneApplicationPage
    {
        /// <summary>
        /// One Random feeds the starting-square draws, the simulated races and the live die rolls,
        /// so all three come from one sequence.
        /// </summary>
        private Random rn= new Random();
        /// <summary>
        /// Race number, 1 to 9. Race1 sets it to 1 and Race2_9 adds one. PostRace ends the game
        /// once it is 9, and the stake handlers use it so that the race timer is created only
        /// during race 1.
        /// </summary>
        public int iRace = 0;

        /// <summary>
        /// The player's money. Race1 sets it to 1,000 and only PostRace changes it after that. It
        /// decides which stakes ShowRadioButtonsBets offers and whether the game goes on.
        /// </summary>
        public int iBankroll = 0;
        /// <summary>
        /// The chosen horse, numbered 1 to 6, which is one more than the array index used
        /// elsewhere. PostRace compares it with iWinner + 1, and RunRace compares it directly with
        /// the die face.
        /// </summary>
        public int iHorseSelected = 0;
        /// <summary>
        /// Stake of the current race: 100, 250, 500, 1,000 or 2,500, set by the stake handlers.
        /// </summary>
        public int iAmountBet = 0;
        /// <summary>
        /// Last die face, 1 to 6, written by both RunRace and RunOneRaceSim. Face n moves the horse
        /// at index n - 1.
        /// </summary>
        public int iDie = 0;

        /// <summary>
        /// Per-horse squares, indexed 0 to 5. StartingPositionsSim draws starts from 0 to 4, and a
        /// horse wins on reaching square 9, which is also the last image drawn for it.
        /// </summary>
        public int[] iStartingPosition = new int[] { 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Live race positions, which RunRace advances and ShowHorses draws.
        /// </summary>
        public int[] iCurrentPosition = new int[] { 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Simulated wins per horse in the current batch of 198 runs. RunOneRaceSim only adds to
        /// these counts, so they must be zero before each new batch.
        /// </summary>
        public int[] iWins = new int[] { 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// Odds text for each horse in the current race, picked from sOdds by RunRaceSim and shown
        /// in the six odds labels.
        /// </summary>
        public string[] sOddsHorses = new string[] { "", "", "", "", "", "" };
        /// <summary>
        /// Each horse's pay, picked from dPays. PostRace multiplies the winner's value by the
        /// stake.
        /// </summary>
        public decimal[] dPaysHorses = new decimal[] { 0,0,0,0,0,0 };
        /// <summary>
        /// The same pays as text, used in the message board after the race.
        /// </summary>
        public string[] sPaysHorses = new string[] { "", "", "", "", "", "" };

        /// <summary>
        /// Payout of the current race: PostRace fills the decimal value, then the whole-number
        /// value, then the formatted text.
        /// </summary>
        public decimal dPaysTotal = 0;
        public int iPaysTotal = 0;
        public string sPaysTotal = "";

        /// <summary>
        /// Odds table indexed by half of a horse's simulated win count. Index 0 (0 or 1 win out of
        /// 198) holds the longest odds, and the entries shorten toward 1-5 at the highest indexes.
        /// Repeated entries let neighbouring win counts share one price.
        /// </summary>
        public string[] sOdds = new string[]  {"99-1","94-1","47-1","31-1","23-1","18-1","15-1","13-1","11-1","10-1","9-1","8-1","7-1","6-1","6-1","5-1","5-1","5-1","9-2","4-1","4-1","7-2","7-2","3-1","3-1","3-1","5-2","5-2","5-2","5-2","2-1","2-1","2-1","2-1","9-5","9-5","8-5","3-2","3-2","7-5","7-5","7-5","6-5","6-5","6-5","6-5","1-1","1-1","1-1","1-1","1-1","4-5","4-5","4-5","4-5","4-5","3-5","3-5","3-5","3-5","3-5","3-5","3-5","3-5","2-5","2-5","2-5","2-5","2-5","2-5","2-5","2-5","2-5","2-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5","1-5"};

        /// <summary>
        /// The pay for a stake of 2 at the same index as sOdds, which is twice the odds plus one.
        /// For example, 9-2 pays 11.00 and 9-5 pays 5.60. PostRace divides by 2 to scale this to
        /// the real stake.
        /// </summary>
        public decimal[] dPays = new decimal[] { 200.0M,190.0M,96.0M,64.0M,48.0M,38.0M,32.0M,28.0M,24.0M,22.0M,20.0M,18.0M,16.0M,14.0M,14.0M,12.0M,12.0M,12.0M,11.0M,10.0M,10.0M,9.0M,9.0M,8.0M,8.0M,8.0M,7.0M,7.0M,7.0M,7.0M,6.0M,6.0M,6.0M,6.0M,5.6M,5.6M,5.2M,5.0M,5.0M,4.8M,4.8M,4.8M,4.4M,4.4M,4.4M,4.4M,4.0M,4.0M,4.0M,4.0M,4.0M,3.6M,3.6M,3.6M,3.6M,3.6M,3.2M,3.2M,3.2M,3.2M,3.2M,3.2M,3.2M,3.2M,2.8M,2.8M,2.8M,2.8M,2.8M,2.8M,2.8M,2.8M,2.8M,2.8M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M,2.4M };
        /// <summary>
        /// Text form of dPays with two decimals, kept in step with it by index.
        /// </summary>
        public string[] sPays = new string[] { "200.00", "190.00", "96.00", "64.00", "48.00", "38.00", "32.00", "28.00", "24.00", "22.00", "20.00", "18.00", "16.00", "14.00", "14.00", "12.00", "12.00", "12.00", "11.00", "10.00", "10.00", "9.00", "9.00", "8.00", "8.00", "8.00", "7.00", "7.00", "7.00", "7.00", "6.00", "6.00", "6.00", "6.00", "5.60", "5.60", "5.20", "5.00", "5.00", "4.80", "4.80", "4.80", "4.40", "4.40", "4.40", "4.40", "4.00", "4.00", "4.00", "4.00", "4.00", "3.60", "3.60", "3.60", "3.60", "3.60", "3.20", "3.20", "3.20", "3.20", "3.20", "3.20", "3.20", "3.20", "2.80", "2.80", "2.80", "2.80", "2.80", "2.80", "2.80", "2.80", "2.80", "2.80", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40", "2.40" };

        /// <summary>
        /// Starting squares drawn for the simulation. StartingPositions copies them, so the race on
        /// screen begins where all 198 simulated runs began.
        /// </summary>
        public int[] iStartingPositionSim = new int[] { 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Working positions for one simulated race, reset from iStartingPositionSim before each
        /// run.
        /// </summary>
        public int[] iCurrentPositionSim = new int[] { 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Index of the horse that won the most recent simulated race.
        /// </summary>
        public int iWinnerSim = 0;
        /// <summary>
        /// Index, 0 to 5, of the horse that won the live race, set by PostRace.
        /// </summary>
        public int iWinner = 0;
        /// <summary>
        /// Lookup position into sOdds, dPays and sPays, reused for each horse in turn by
        /// RunRaceSim.
        /// </summary>
        public int index = 0;

        /// <summary>
        /// Pauses the race timer. It is true from the tick on which a horse reaches square 9 until
        /// the next stake is chosen, so OnTimerTick does nothing while the player picks a horse and
        /// a stake.
        /// </summary>
        public bool boolGameOver = false;

        public bool boolRaceStarted = false;    // to prevent the timer from running twice when there is a timeout

        /// <summary>
        /// Start-clock ticks counted by delay. Race 1 begins when this count reaches 9.
        /// </summary>
        public int iDelayCounter = 0;

        public Page1()
        {
            InitializeComponent();

            Microsoft.Advertising.Mobile.UI.AdControl.TestMode = false;

            // Everything starts hidden and blank, so nothing can be tapped during the wait before
            // Race1.
            HideAll();

            // Only the start clock is created here. The race timer is created later, by the first
            // stake.
            StartClock();   //used to start game

            // XNA sound played from a Silverlight page needs FrameworkDispatcher.Update before
            // playing, and every sound in this class is preceded by this call.
            FrameworkDispatcher.Update();
            // A sound loaded from the app package, played once while the page waits for race 1.
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("call.wav"));
            se.Play();
        }


        /// <summary>
        /// Counts the one-second ticks of the start timer and starts race 1 on the ninth, about
        /// nine seconds after the page opens. Setting boolRaceStarted first keeps later ticks from
        /// calling Race1 again.
        /// </summary>
        public void delay()
        {

             iDelayCounter ++;
             if (iDelayCounter == 9)
                {
                boolRaceStarted = true;
                Race1();
                }
        
        }

        /// <summary>
        /// Resets the board to blank. Race1 and Race2_9 call this first, and RunRaceSim then
        /// refills the odds labels that it clears.
        /// </summary>
        public void HideAll()
        {
            HideHorses();
            HideRadioButtonsHorses();
            HideRadioButtonsBets();
            HideNextButton();
            HideText();
        }

        /// <summary>
        /// Horse 1 is drawn by ten images, im10 to im19, one for each square from 0 to 9. Hiding
        /// all ten lets ShowHorse1 turn on only the image for the current square.
        /// </summary>
        public void HideHorse1()
        {
            im10.Opacity = 0;
            im11.Opacity = 0;
            im12.Opacity = 0;
            im13.Opacity = 0;
            im14.Opacity = 0;
            im15.Opacity = 0;
            im16.Opacity = 0;
            im17.Opacity = 0;
            im18.Opacity = 0;
            im19.Opacity = 0;
        }

        /// <summary>
        /// Same pattern for horse 2, images im20 to im29. The other horses follow the same pattern
        /// with their own image numbers.
        /// </summary>
        public void HideHorse2()
        {
            im20.Opacity = 0;
            im21.Opacity = 0;
            im22.Opacity = 0;
            im23.Opacity = 0;
            im24.Opacity = 0;
            im25.Opacity = 0;
            im26.Opacity = 0;
            im27.Opacity = 0;
            im28.Opacity = 0;
            im29.Opacity = 0;
        }

        public void HideHorse3()
        {
            im30.Opacity = 0;
            im31.Opacity = 0;
            im32.Opacity = 0;
            im33.Opacity = 0;
            im34.Opacity = 0;
            im35.Opacity = 0;
            im36.Opacity = 0;
            im37.Opacity = 0;
            im38.Opacity = 0;
            im39.Opacity = 0;
        }

        public void HideHorse4()
        {
            im40.Opacity = 0;
            im41.Opacity = 0;
            im42.Opacity = 0;
            im43.Opacity = 0;
            im44.Opacity = 0;
            im45.Opacity = 0;
            im46.Opacity = 0;
            im47.Opacity = 0;
            im48.Opacity = 0;
            im49.Opacity = 0;
        }

        public void HideHorse5()
        {
            im50.Opacity = 0;
            im51.Opacity = 0;
            im52.Opacity = 0;
            im53.Opacity = 0;
            im54.Opacity = 0;
            im55.Opacity = 0;
            im56.Opacity = 0;
            im57.Opacity = 0;
            im58.Opacity = 0;
            im59.Opacity = 0;
        }

        public void HideHorse6()
        {
            im60.Opacity = 0;
            im61.Opacity = 0;
            im62.Opacity = 0;
            im63.Opacity = 0;
            im64.Opacity = 0;
            im65.Opacity = 0;
            im66.Opacity = 0;
            im67.Opacity = 0;
            im68.Opacity = 0;
            im69.Opacity = 0;
        }

        /// <summary>
        /// RunRace calls this before ShowHorses, so the image for a horse's old square is gone
        /// before the image for its new square appears.
        /// </summary>
        public void HideHorses()
        {
            HideHorse1();
            HideHorse2();
            HideHorse3();
            HideHorse4();
            HideHorse5();
            HideHorse6();
        }

        /// <summary>
        /// The button is disabled as well as hidden, because a control with zero opacity can still
        /// receive taps. This keeps Race2_9 from running before PostRace has settled the race.
        /// </summary>
        public void HideNextButton()
        {
            bNext.Opacity = 0;
            bNext.IsEnabled = false;
        }

        /// <summary>
        /// PostRace's choices depend on a single settled stake. Hiding and disabling these buttons
        /// as soon as one is chosen keeps a second stake from changing a race that is already
        /// running.
        /// </summary>
        public void HideRadioButtonsBets()
        {
            rbBet1.Opacity = 0;
            rbBet2.Opacity = 0;
            rbBet3.Opacity = 0;
            rbBet4.Opacity = 0;
            rbBet5.Opacity = 0;

            rbBet1.IsEnabled = false;
            rbBet2.IsEnabled = false;
            rbBet3.IsEnabled = false;
            rbBet4.IsEnabled = false;
            rbBet5.IsEnabled = false;
      
            // Unchecked too, so that picking the same stake in the next race fires Checked again.
            rbBet1.IsChecked = false;
            rbBet2.IsChecked = false;
            rbBet3.IsChecked = false;
            rbBet4.IsChecked = false;
            rbBet5.IsChecked = false;
        }

        /// <summary>
        /// As with the Next button, these are both hidden and disabled, so an invisible radio
        /// button cannot fire its Checked handler. They are unchecked as well, so that tapping the
        /// same horse in the next race fires Checked again.
        /// </summary>
        public void HideRadioButtonsHorses()
        {
            rbHorse1.Opacity = 0;
            rbHorse2.Opacity = 0;
            rbHorse3.Opacity = 0;
            rbHorse4.Opacity = 0;
            rbHorse5.Opacity = 0;
            rbHorse6.Opacity = 0;

            rbHorse1.IsEnabled = false;
            rbHorse2.IsEnabled = false;
            rbHorse3.IsEnabled = false;
            rbHorse4.IsEnabled = false;
            rbHorse5.IsEnabled = false;
            rbHorse6.IsEnabled = false;

            rbHorse1.IsChecked = false;
            rbHorse2.IsChecked = false;
            rbHorse3.IsChecked = false;
            rbHorse4.IsChecked = false;
            rbHorse5.IsChecked = false;
            rbHorse6.IsChecked = false;
        }

        /// <summary>
        /// Blanks every label, including the six odds labels. tGameOver is not cleared here.
        /// </summary>
        public void HideText()
        {
            tRace.Text = "";
            tBankroll.Text = "";
            tHorseSelected.Text = "";
            tAmountBet.Text = "";
            tDie.Text = "";
            tMessageBoard.Text = "";

            tOddsHorse1.Text = "";
            tOddsHorse2.Text = "";
            tOddsHorse3.Text = "";
            tOddsHorse4.Text = "";
            tOddsHorse5.Text = "";
            tOddsHorse6.Text = "";
        }

        /// <summary>
        /// Places the live horses on their starting squares. Each race setup must call this after
        /// StartingPositions, or the horses would keep the previous race's squares.
        /// </summary>
        public void InitializeCurrentPositions()
        {
            iCurrentPosition[0] = iStartingPosition[0];
            iCurrentPosition[1] = iStartingPosition[1];
            iCurrentPosition[2] = iStartingPosition[2];
            iCurrentPosition[3] = iStartingPosition[3];
            iCurrentPosition[4] = iStartingPosition[4];
            iCurrentPosition[5] = iStartingPosition[5];
        }

        /// <summary>
        /// Runs before each of the 198 simulated races. Without it, a run would begin where the
        /// last one ended, with a horse already on 9, and the loop in RunOneRaceSim would exit at
        /// once.
        /// </summary>
        public void InitializeCurrentPositionsSim()
        {
            iCurrentPositionSim[0] = iStartingPositionSim[0];
            iCurrentPositionSim[1] = iStartingPositionSim[1];
            iCurrentPositionSim[2] = iStartingPositionSim[2];
            iCurrentPositionSim[3] = iStartingPositionSim[3];
            iCurrentPositionSim[4] = iStartingPositionSim[4];
            iCurrentPositionSim[5] = iStartingPositionSim[5];
        }

        /// <summary>
        /// Settles the race that RunRace has just ended. Only one horse moves per roll, so exactly
        /// one position equals 9 when this runs.
        /// </summary>
        public void PostRace()         
        {
            if (iCurrentPosition[0] == 9) iWinner = 0;
            if (iCurrentPosition[1] == 9) iWinner = 1;
            if (iCurrentPosition[2] == 9) iWinner = 2;
            if (iCurrentPosition[3] == 9) iWinner = 3;
            if (iCurrentPosition[4] == 9) iWinner = 4;
            if (iCurrentPosition[5] == 9) iWinner = 5;

            // Example: a winner paying 4.00 with a stake of 250 gives 4 × 250 / 2 = 500. Every pay
            // has at most one decimal place and every stake is a multiple of 50, so this product
            // is already a whole number before Convert.ToInt32.
            dPaysTotal = dPaysHorses[iWinner] * iAmountBet / 2;
            iPaysTotal = Convert.ToInt32(dPaysTotal);
            sPaysTotal = iPaysTotal.ToString("#,##0");

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("applause.wav"));
         
            se.Play();
         
            // iHorseSelected counts from 1 and iWinner counts from 0, hence the + 1.
            if (iHorseSelected == iWinner + 1)
            {
                tMessageBoard.Text = "Horse " + (iWinner + 1) + " wins and pays " + sPaysHorses[iWinner] + ". Your bet paid $" + sPaysTotal;
                // The payout includes the stake, so the bankroll gains only the payout minus the
                // stake. In the example above, the bankroll rises by 500 − 250 = 250.
                iBankroll = iBankroll + iPaysTotal - iAmountBet;
                tBankroll.Text = iBankroll.ToString("#,##0");
            }
            else
            {
                tMessageBoard.Text = "Horse " + (iWinner + 1) + " wins and pays " + sPaysHorses[iWinner] + ". You lost $" + iAmountBet;
                iBankroll = iBankroll - iAmountBet;
                tBankroll.Text = iBankroll.ToString("#,##0");
            }

            // Below 100 no stake button would be offered, so the game ends there. After race 9 the
            // game always ends, with congratulations only if the bankroll is above the starting
            // 1,000. Otherwise Next appears and waits for the player.
            if (iBankroll < 100 || (iRace == 9 && iBankroll <= 1000))
                tGameOver.Text = "Game Over. Try Again!";
            else if (iRace == 9 && iBankroll > 1000)
                tGameOver.Text = "Game Over. CONGRATULATIONS!";
            else
               ShowNextButton();

        }


        /// <summary>
        /// Starts the game by resetting the race number and the bankroll. The setup order matters:
        /// RunRaceSim draws new starting squares and prices the horses, then StartingPositions and
        /// InitializeCurrentPositions put the live horses on those same squares before ShowHorses
        /// draws them.
        /// </summary>
        public void Race1()         
        {
            HideAll();
         
            iRace = 1;
            tRace.Text = "1";
            iBankroll = 1000;
            tBankroll.Text = "1,000";

            // Must run before StartingPositions, which copies the starting squares drawn inside
            // it.
            RunRaceSim();
       
            StartingPositions();
            InitializeCurrentPositions();

            ShowHorses();

            tMessageBoard.Text = "Select horse";
            
            ShowRadioButtonsHorses();

        }

        /// <summary>
        /// Setup for races 2 to 9, reached only through Next. The bankroll carries over from
        /// PostRace, and iRace never passes 9 because PostRace shows no Next after race 9.
        /// </summary>
        public void Race2_9()         
        {
            HideAll();

            // RunRaceSim only adds to the win counts, so the previous race's counts are cleared
            // here. Race 1 relies on the counts starting at zero.
            ResetWins();

            iRace++;
            tRace.Text = iRace.ToString();
            tBankroll.Text = iBankroll.ToString("#,##0");

            RunRaceSim();
            
            StartingPositions();
            InitializeCurrentPositions();

            ShowHorses();

            tMessageBoard.Text = "Select horse";
          
            ShowRadioButtonsHorses();
        }

        public void ResetWins()
        {
            iWins[0] = 0;
            iWins[1] = 0;
            iWins[2] = 0;
            iWins[3] = 0;
            iWins[4] = 0;
            iWins[5] = 0;
        }

        /// <summary>
        /// Rolls until some horse reaches square 9. Only one counter moves per roll, so the loop
        /// stops with exactly one horse on 9, and only that horse's win count goes up. The
        /// non-short-circuit &amp; gives the same result as &amp;&amp; here.
        /// </summary>
        public void RunOneRaceSim()
        {
            while (iCurrentPositionSim[0]<9 & iCurrentPositionSim[1] < 9 & iCurrentPositionSim[2] < 9 & iCurrentPositionSim[3] < 9 & iCurrentPositionSim[4] < 9 & iCurrentPositionSim[5] < 9)
            {
            
                iDie = rn.Next(1, 7);

                iCurrentPositionSim[iDie - 1]++;
            }

            if (iCurrentPositionSim[0] == 9) {iWinnerSim = 0;iWins[0]++;}
            if (iCurrentPositionSim[1] == 9) {iWinnerSim = 1;iWins[1]++;}
            if (iCurrentPositionSim[2] == 9) {iWinnerSim = 2;iWins[2]++;}
            if (iCurrentPositionSim[3] == 9) {iWinnerSim = 3;iWins[3]++;}
            if (iCurrentPositionSim[4] == 9) {iWinnerSim = 4;iWins[4]++;}
            if (iCurrentPositionSim[5] == 9) {iWinnerSim = 5;iWins[5]++;}


        }

        /// <summary>
        /// One step of the live race, run on each tick of the race timer while boolGameOver is
        /// false.
        /// </summary>
        public void RunRace()         
        {
           
            HideHorses();

            // The upper bound of Next is exclusive, so this gives 1 to 6, one face for each horse.
            iDie = rn.Next(1, 7);
            tDie.Text = iDie.ToString();

            iCurrentPosition[iDie - 1]++;

            ShowHorses();

            // A chime plays when the player's own horse moved, and a click plays otherwise.
            if (iDie == iHorseSelected)
            {
                FrameworkDispatcher.Update();

                SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("chime.wav"));
                
                se.Play();
                FrameworkDispatcher.Update();
            }
           
            else
            {
                FrameworkDispatcher.Update();
                SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("click.wav"));
             
                se.Play();

            }

            // Only the horse that just moved can be on 9. Setting boolGameOver first stops later
            // ticks from moving horses after PostRace has settled the race.
            if (iCurrentPosition[0] == 9 || iCurrentPosition[1] == 9|| iCurrentPosition[2] == 9 || iCurrentPosition[3] == 9 || iCurrentPosition[4] == 9 || iCurrentPosition[5] == 9)
            {
                boolGameOver = true;

                PostRace();
            }

        }

        public void RunRaceSim()        // runs the race 198 times to get the odds and the pays for each horse
        {
            StartingPositionsSim();
            
            // 198 runs make index = wins / 2 map 0 to 198 wins onto table positions 0 to 99.
            for (int i = 0; i < 198; i++)
            {

                InitializeCurrentPositionsSim();

                RunOneRaceSim();

            }

            // Every run starts from the same squares, so horses that start nearer square 9 win
            // more often and get shorter odds. For example, 33 wins gives index 16, which is odds
            // of 5-1 paying 12.00.
            index = iWins[0] / 2;

            sOddsHorses[0] = sOdds[index];
            dPaysHorses[0] = dPays[index];
            sPaysHorses[0] = sPays[index];

            index = iWins[1] / 2;

            sOddsHorses[1] = sOdds[index];
            dPaysHorses[1] = dPays[index];
            sPaysHorses[1] = sPays[index];

            index = iWins[2] / 2;

            sOddsHorses[2] = sOdds[index];
            dPaysHorses[2] = dPays[index];
            sPaysHorses[2] = sPays[index];

            index = iWins[3] / 2;

            sOddsHorses[3] = sOdds[index];
            dPaysHorses[3] = dPays[index];
            sPaysHorses[3] = sPays[index];

            index = iWins[4] / 2;

            sOddsHorses[4] = sOdds[index];
            dPaysHorses[4] = dPays[index];
            sPaysHorses[4] = sPays[index];

            index = iWins[5] / 2;

            sOddsHorses[5] = sOdds[index];
            dPaysHorses[5] = dPays[index];
            sPaysHorses[5] = sPays[index];

            
            // Label n shows the odds of the horse at index n - 1.
            tOddsHorse1.Text = sOddsHorses[0];
            tOddsHorse2.Text = sOddsHorses[1];
            tOddsHorse3.Text = sOddsHorses[2];
            tOddsHorse4.Text = sOddsHorses[3];
            tOddsHorse5.Text = sOddsHorses[4];
            tOddsHorse6.Text = sOddsHorses[5];

        }

        /// <summary>
        /// Makes only the image for horse 1's current square visible. A position outside 0 to 9
        /// would show nothing.
        /// </summary>
        public void ShowHorse1()
        {
            if (iCurrentPosition[0] == 0) im10.Opacity = 1;
            if (iCurrentPosition[0] == 1) im11.Opacity = 1;
            if (iCurrentPosition[0] == 2) im12.Opacity = 1;
            if (iCurrentPosition[0] == 3) im13.Opacity = 1;
            if (iCurrentPosition[0] == 4) im14.Opacity = 1;
            if (iCurrentPosition[0] == 5) im15.Opacity = 1;
            if (iCurrentPosition[0] == 6) im16.Opacity = 1;
            if (iCurrentPosition[0] == 7) im17.Opacity = 1;
            if (iCurrentPosition[0] == 8) im18.Opacity = 1;
            if (iCurrentPosition[0] == 9) im19.Opacity = 1;
        }

        public void ShowHorse2()
        {
            if (iCurrentPosition[1] == 0) im20.Opacity = 1;
            if (iCurrentPosition[1] == 1) im21.Opacity = 1;
            if (iCurrentPosition[1] == 2) im22.Opacity = 1;
            if (iCurrentPosition[1] == 3) im23.Opacity = 1;
            if (iCurrentPosition[1] == 4) im24.Opacity = 1;
            if (iCurrentPosition[1] == 5) im25.Opacity = 1;
            if (iCurrentPosition[1] == 6) im26.Opacity = 1;
            if (iCurrentPosition[1] == 7) im27.Opacity = 1;
            if (iCurrentPosition[1] == 8) im28.Opacity = 1;
            if (iCurrentPosition[1] == 9) im29.Opacity = 1;
        }

        public void ShowHorse3()
        {
            if (iCurrentPosition[2] == 0) im30.Opacity = 1;
            if (iCurrentPosition[2] == 1) im31.Opacity = 1;
            if (iCurrentPosition[2] == 2) im32.Opacity = 1;
            if (iCurrentPosition[2] == 3) im33.Opacity = 1;
            if (iCurrentPosition[2] == 4) im34.Opacity = 1;
            if (iCurrentPosition[2] == 5) im35.Opacity = 1;
            if (iCurrentPosition[2] == 6) im36.Opacity = 1;
            if (iCurrentPosition[2] == 7) im37.Opacity = 1;
            if (iCurrentPosition[2] == 8) im38.Opacity = 1;
            if (iCurrentPosition[2] == 9) im39.Opacity = 1;
        }

        public void ShowHorse4()
        {
            if (iCurrentPosition[3] == 0) im40.Opacity = 1;
            if (iCurrentPosition[3] == 1) im41.Opacity = 1;
            if (iCurrentPosition[3] == 2) im42.Opacity = 1;
            if (iCurrentPosition[3] == 3) im43.Opacity = 1;
            if (iCurrentPosition[3] == 4) im44.Opacity = 1;
            if (iCurrentPosition[3] == 5) im45.Opacity = 1;
            if (iCurrentPosition[3] == 6) im46.Opacity = 1;
            if (iCurrentPosition[3] == 7) im47.Opacity = 1;
            if (iCurrentPosition[3] == 8) im48.Opacity = 1;
            if (iCurrentPosition[3] == 9) im49.Opacity = 1;
        }

        public void ShowHorse5()
        {
            if (iCurrentPosition[4] == 0) im50.Opacity = 1;
            if (iCurrentPosition[4] == 1) im51.Opacity = 1;
            if (iCurrentPosition[4] == 2) im52.Opacity = 1;
            if (iCurrentPosition[4] == 3) im53.Opacity = 1;
            if (iCurrentPosition[4] == 4) im54.Opacity = 1;
            if (iCurrentPosition[4] == 5) im55.Opacity = 1;
            if (iCurrentPosition[4] == 6) im56.Opacity = 1;
            if (iCurrentPosition[4] == 7) im57.Opacity = 1;
            if (iCurrentPosition[4] == 8) im58.Opacity = 1;
            if (iCurrentPosition[4] == 9) im59.Opacity = 1;
        }

        public void ShowHorse6()
        {
            if (iCurrentPosition[5] == 0) im60.Opacity = 1;
            if (iCurrentPosition[5] == 1) im61.Opacity = 1;
            if (iCurrentPosition[5] == 2) im62.Opacity = 1;
            if (iCurrentPosition[5] == 3) im63.Opacity = 1;
            if (iCurrentPosition[5] == 4) im64.Opacity = 1;
            if (iCurrentPosition[5] == 5) im65.Opacity = 1;
            if (iCurrentPosition[5] == 6) im66.Opacity = 1;
            if (iCurrentPosition[5] == 7) im67.Opacity = 1;
            if (iCurrentPosition[5] == 8) im68.Opacity = 1;
            if (iCurrentPosition[5] == 9) im69.Opacity = 1;
        }

        public void ShowHorses()
        {
            ShowHorse1();
            ShowHorse2();
            ShowHorse3();
            ShowHorse4();
            ShowHorse5();
            ShowHorse6();
        }

        /// <summary>
        /// Only PostRace calls this, and only when the game goes on.
        /// </summary>
        public void ShowNextButton()
        {
            bNext.Opacity = 1;
            bNext.IsEnabled = true;
        }

        /// <summary>
        /// Offers only stakes that are no larger than the bankroll, since each threshold equals its
        /// stake. For example, a bankroll of 600 shows 100, 250 and 500. PostRace shows Next only
        /// when the bankroll is at least 100, so the 100 stake is always offered.
        /// </summary>
        public void ShowRadioButtonsBets()
        {
            if (iBankroll >= 100)
            {
                rbBet1.IsEnabled = true;
                rbBet1.Opacity = 1;
            }
           
            if (iBankroll >= 250)
            {
                rbBet2.IsEnabled = true;
                rbBet2.Opacity = 1;
            }

            if (iBankroll >= 500)
            {
                rbBet3.IsEnabled = true;
                rbBet3.Opacity = 1;
            }

            if (iBankroll >= 1000)
            {
                rbBet4.IsEnabled = true;
                rbBet4.Opacity = 1;
            }

            if (iBankroll >= 2500)
            {
                rbBet5.IsEnabled = true;
                rbBet5.Opacity = 1;
            }
        }

        /// <summary>
        /// All six horses are offered in every race.
        /// </summary>
        public void ShowRadioButtonsHorses()
        {          
            rbHorse1.IsEnabled = true;
            rbHorse2.IsEnabled = true;
            rbHorse3.IsEnabled = true;
            rbHorse4.IsEnabled = true;
            rbHorse5.IsEnabled = true;
            rbHorse6.IsEnabled = true;

            rbHorse1.Opacity = 1;
            rbHorse2.Opacity = 1;
            rbHorse3.Opacity = 1;
            rbHorse4.Opacity = 1;
            rbHorse5.Opacity = 1;
            rbHorse6.Opacity = 1;
        }

        public void StartingPositions()          // moves the starting positions from
                                                 // StartingPositionsSim() to StartingPositions()
                                                 // so that the race that all show should
                                                 // reflect them in RunRaceSim()
        {
      
            iStartingPosition[0] = iStartingPositionSim[0];
            iStartingPosition[1] = iStartingPositionSim[1];
            iStartingPosition[2] = iStartingPositionSim[2];
            iStartingPosition[3] = iStartingPositionSim[3];
            iStartingPosition[4] = iStartingPositionSim[4];
            iStartingPosition[5] = iStartingPositionSim[5];
        }

        /// <summary>
        /// The upper bound is exclusive, so each horse starts on square 0 to 4 and needs 5 to 9
        /// steps to win.
        /// </summary>
        public void StartingPositionsSim()
        {
            iStartingPositionSim[0] = rn.Next(0, 5);
            iStartingPositionSim[1] = rn.Next(0, 5);
            iStartingPositionSim[2] = rn.Next(0, 5);
            iStartingPositionSim[3] = rn.Next(0, 5);
            iStartingPositionSim[4] = rn.Next(0, 5);
            iStartingPositionSim[5] = rn.Next(0, 5);
        }


        /// <summary>
        /// Creates a one-second timer that is never stopped. Later races reuse it by clearing
        /// boolGameOver, which is why the stake handlers call this only in race 1: a second timer
        /// would double the pace.
        /// </summary>
        public void RaceTimer()
        {
            System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            dispatcherTimer.Tick += new EventHandler(OnTimerTick);
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Ticks between the end of a race and the next stake do nothing.
        /// </summary>
        private void OnTimerTick(object sender, System.EventArgs args)
        {
            if (boolGameOver == false)
            
                RunRace();
            
        }
        /// <summary>
        /// Startup clock: ticks once a second and drives delay until boolRaceStarted is set.
        /// </summary>
        public void StartClock()
        {
            System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            dispatcherTimer.Tick += new EventHandler(OnStartClockTick);
            dispatcherTimer.Start();
        }
        /// <summary>
        /// After delay sets boolRaceStarted, this clock keeps ticking but does nothing.
        /// </summary>
        public void OnStartClockTick(object sender, System.EventArgs args)
        {
            if ( boolRaceStarted == false) delay();
        }

        /// <summary>
        /// Starts the next race. The button is enabled only after PostRace has settled the current
        /// one.
        /// </summary>
        private void bNext_Click(object sender, RoutedEventArgs e)
        {
            Race2_9();           
        }

        /// <summary>
        /// The five stake handlers differ only in the amount. Each records the stake, hides the
        /// stake buttons so the choice is fixed, plays the sounds, then clears boolGameOver so the
        /// race timer starts moving horses.
        /// </summary>
        private void rbBet1_Checked(object sender, RoutedEventArgs e)
        {
            iAmountBet = 100;
            tAmountBet.Text = "100";
            HideRadioButtonsBets();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("cashregister.wav"));

            se.Play();

            tMessageBoard.Text = "";

            FrameworkDispatcher.Update();
            SoundEffect se1 = SoundEffect.FromStream(TitleContainer.OpenStream("off.wav"));

            se1.Play();

            // boolGameOver is cleared only here, once both a horse and a stake have been chosen.
            boolGameOver = false;

            // In race 1 the race timer is created here. In later races the timer already exists
            // and simply resumes.
            if (iRace == 1) RaceTimer();
        }

        /// <summary>
        /// Same as the 100 stake, with 250. It is shown only when the bankroll is at least 250.
        /// </summary>
        private void rbBet2_Checked(object sender, RoutedEventArgs e)
        {
            iAmountBet = 250;
            tAmountBet.Text = "250";
            HideRadioButtonsBets();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("cashregister.wav"));

            se.Play();

            tMessageBoard.Text = "";

            FrameworkDispatcher.Update();
            SoundEffect se1 = SoundEffect.FromStream(TitleContainer.OpenStream("off.wav"));

            se1.Play();

            boolGameOver = false;

            if (iRace == 1) RaceTimer();
        }

        /// <summary>
        /// Same as the 100 stake, with 500.
        /// </summary>
        private void rbBet3_Checked(object sender, RoutedEventArgs e)
        {
            iAmountBet = 500;
            tAmountBet.Text = "500";
            HideRadioButtonsBets();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("cashregister.wav"));

            se.Play();

            tMessageBoard.Text = "";

            FrameworkDispatcher.Update();
            SoundEffect se1 = SoundEffect.FromStream(TitleContainer.OpenStream("off.wav"));

            se1.Play();

            boolGameOver = false;

            if (iRace == 1) RaceTimer();
        }

        /// <summary>
        /// Same as the 100 stake, with 1,000.
        /// </summary>
        private void rbBet4_Checked(object sender, RoutedEventArgs e)
        {
            iAmountBet = 1000;
            tAmountBet.Text = "1,000";
            HideRadioButtonsBets();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("cashregister.wav"));

            se.Play();

            tMessageBoard.Text = "";

            FrameworkDispatcher.Update();
            SoundEffect se1 = SoundEffect.FromStream(TitleContainer.OpenStream("off.wav"));

            se1.Play();

            boolGameOver = false;

            if (iRace == 1) RaceTimer();
        }

        /// <summary>
        /// Same as the 100 stake, with 2,500, the largest stake offered.
        /// </summary>
        private void rbBet5_Checked(object sender, RoutedEventArgs e)
        {
            iAmountBet = 2500;
            tAmountBet.Text = "2,500";
            HideRadioButtonsBets();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("cashregister.wav"));

            se.Play();

            tMessageBoard.Text = "";

            FrameworkDispatcher.Update();
            SoundEffect se1 = SoundEffect.FromStream(TitleContainer.OpenStream("off.wav"));

            se1.Play();

            boolGameOver = false;

            if (iRace == 1) RaceTimer();
        }

        /// <summary>
        /// The six horse handlers differ only in the number. Each records the horse counting from
        /// 1, hides the horse buttons so the choice cannot change, then offers the stakes the
        /// bankroll allows.
        /// </summary>
        private void rbHorse1_Checked(object sender, RoutedEventArgs e)
        {
            iHorseSelected = 1;
            tHorseSelected.Text = "1";

            HideRadioButtonsHorses();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("tick.wav"));

            se.Play();

            tMessageBoard.Text = "Select amount of bet";
            ShowRadioButtonsBets();
        }

        /// <summary>
        /// Same as horse 1, with 2.
        /// </summary>
        private void rbHorse2_Checked(object sender, RoutedEventArgs e)
        {
            iHorseSelected = 2;
            tHorseSelected.Text = "2";

            HideRadioButtonsHorses();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("tick.wav"));

            se.Play();

            tMessageBoard.Text = "Select amount of bet";
            ShowRadioButtonsBets(); 

        }

        /// <summary>
        /// Same as horse 1, with 3.
        /// </summary>
        private void rbHorse3_Checked(object sender, RoutedEventArgs e)
        {
            iHorseSelected = 3;
            tHorseSelected.Text = "3";

            HideRadioButtonsHorses();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("tick.wav"));

            se.Play();

            tMessageBoard.Text = "Select amount of bet";
            ShowRadioButtonsBets(); 
        }

        /// <summary>
        /// Same as horse 1, with 4.
        /// </summary>
        private void rbHorse4_Checked(object sender, RoutedEventArgs e)
        {
            iHorseSelected = 4;
            tHorseSelected.Text = "4";

            HideRadioButtonsHorses();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("tick.wav"));

            se.Play();

            tMessageBoard.Text = "Select amount of bet";
            ShowRadioButtonsBets(); 
        }

        /// <summary>
        /// Same as horse 1, with 5.
        /// </summary>
        private void rbHorse5_Checked(object sender, RoutedEventArgs e)
        {
            iHorseSelected = 5;
            tHorseSelected.Text = "5";

            HideRadioButtonsHorses();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("tick.wav"));

            se.Play();

            tMessageBoard.Text = "Select amount of bet";
            ShowRadioButtonsBets(); 
        }

        /// <summary>
        /// Same as horse 1, with 6.
        /// </summary>
        private void rbHorse6_Checked(object sender, RoutedEventArgs e)
        {
            iHorseSelected = 6;
            tHorseSelected.Text = "6";

            HideRadioButtonsHorses();

            FrameworkDispatcher.Update();
            SoundEffect se = SoundEffect.FromStream(TitleContainer.OpenStream("tick.wav"));

            se.Play();

            tMessageBoard.Text = "Select amount of bet";
            ShowRadioButtonsBets(); 
        }

    }
}
