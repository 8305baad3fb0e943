/*
 * Runs an XNA game that teaches arrays and for loops. The player declares the size of an int array
 * on a console, then fires on grid cells holding bunnies: one index at a time in levels 1 and 3,
 * and through a loop or nested loops in levels 2, 4 and 5, with level 0 as the start screen.
 * Update only reads the keyboard and mouse. Draw calls, in a fixed order, methods that both draw
 * and change game state, so clicks, shots, hits, instructions and level changes all happen while
 * drawing. The methods share fields: dials set array sizes, indices and loop bounds, and the fire
 * handlers turn them into a target box. On the next frame drawGrid and drawBunnies test that box
 * to mark misses and cures. bunnyDeclare lays out each set of bunnies and expects counters zeroed
 * by reset or loopReset, and shots and loop runs are appended to a log file.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;
using MercuryParticleEngine;
using MercuryParticleEngine.Emitters;
using MercuryParticleEngine.Modifiers;
using System.IO;



namespace WindowsGame1
{
    /// <summary>
    /// Keeps all game state in fields. Most methods draw through sprites as well as change state,
    /// so they run only from Draw, between sprites.Begin and sprites.End. A few, such as Logging,
    /// reset, loopReset and bunnyDeclare, only change state or write the log.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Built in the constructor with an 800x600 back buffer. Initialize takes its
        /// GraphicsDevice for the SpriteBatch, and Draw reads the viewport size from it each frame.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// A ContentManager of its own, created on the game's Services. The textures and fonts
        /// loaded in Initialize come through it, and UnloadContent unloads them.
        /// </summary>
        ContentManager content;
        /// <summary>
        /// Particle system that owns the explosion emitter and the "xtra" image strip registered in
        /// Initialize.
        /// </summary>
        ParticleSystem system;
        

        /// <summary>
        /// Textures loaded in Initialize. mouseimg, goOn, loopButton and soundButton are swapped
        /// among the loaded ones at run time, while mouseimg1 and goOn1 keep the first images so a
        /// swap can be undone.
        /// </summary>
        Texture2D grid2;
        Texture2D fireControl;
        Texture2D mouseimg;
        Texture2D dial1Button;
        Texture2D dial2Button;
        Texture2D lineUp;
        Texture2D lineSide;
        Texture2D badBunny;
        Texture2D goodBunny;
        Texture2D strongBunny;
        Texture2D fireorder;
        Texture2D startup;
            
        Texture2D goOn;
        Texture2D goOn1;
        Texture2D goBack;
        Texture2D arrowPointer;
        Texture2D arrowPointerSide;
        Texture2D LevelComplete;
        Texture2D loopButton;
        Texture2D loopButtonLoop;
        Texture2D loopButtonStandard;
        Texture2D arrowPointUp;
        Texture2D mouseimg1;
        Texture2D mouseimg2;
        Texture2D goOn2;
        Texture2D tryAgainButton;
        Texture2D gameOverScreen;
        Texture2D missImg;
        Texture2D reloadButton;
        Texture2D resetButton;
        Texture2D soundOn;
        Texture2D soundOff;
        Texture2D soundButton;

        /// <summary>
        /// The one SpriteBatch, opened and closed once per Draw. Every drawing method adds to this
        /// same batch, so later draws cover earlier ones.
        /// </summary>
        SpriteBatch sprites;

        /// <summary>
        /// _font draws the field, console and panel text; end_font draws the level-complete and
        /// final score screens.
        /// </summary>
        SpriteFont _font;
        SpriteFont end_font;

        


        //Control box mouse static.
        MouseState current_mouse;
        MouseState old;
        /// <summary>
        /// Clear color of every frame. Levels 4 and 5 also draw the grid's index labels in this
        /// color on their third set, so the labels vanish into the background.
        /// </summary>
        Color bgColor = new Color(157, 187, 97, 255);
        /// <summary>
        /// Color of the main instruction text; text2 is drawn red and text3 blue at the same spot.
        /// </summary>
        Color textColor = new Color(79, 79, 79, 255);
        

        /// <summary>
        /// Times one shot: 750 ms in single-shot mode, or one 200 ms aiming window per cell in loop
        /// mode.
        /// </summary>
        Stopwatch shotTime = new Stopwatch();
        /// <summary>
        /// Gives each level a first second in which its instructions are forced back to page 1 with
        /// the panel open; it is reset when a new level starts.
        /// </summary>
        Stopwatch levelStartTime = new Stopwatch();
        /// <summary>
        /// Shared by the ammo, array-size and reset prompts to force the panel open for their first
        /// second.
        /// </summary>
        Stopwatch errorTime = new Stopwatch();
        /// <summary>
        /// Drives the 1.5 s flash cycle of the Go On button.
        /// </summary>
        Stopwatch goOnFlashTime = new Stopwatch();
        /// <summary>
        /// Measures the two-second pause after a set is cleared, before the next set or the
        /// level-complete screen appears.
        /// </summary>
        Stopwatch clearedTime = new Stopwatch();
        /// <summary>
        /// Blink cycle shared by all hint arrows.
        /// </summary>
        Stopwatch flashTime = new Stopwatch();

        //Resolution
        int resolutionWidth;
        /// <summary>
        /// Viewport size, read at the start of each Draw; the console, the dials and the centered
        /// grid are placed from it.
        /// </summary>
        int resolutionHeight;

        //For fire Line
            int moveLineX;
            int moveLineY;
            /// <summary>
            /// Vertical offset of the instruction panel from its lowered position at 410; it goes
            /// negative as the panel rises.
            /// </summary>
            int moveFBoxY;
            /// <summary>
            /// Pixels per frame for the two scan lines; the panel slides by lineSpeed + 5.
            /// </summary>
            int lineSpeed = 1;
            /// <summary>
            /// 1 while the vertical scan line moves right, 0 while it moves left.
            /// </summary>
            int right = 1;
            /// <summary>
            /// 1 while the horizontal scan line moves up, 0 while it moves down.
            /// </summary>
            int up = 1;
            int lineUpPosX;
            int lineUpPosY;
            int lineSidePosX;
            int lineSidePosY;

            /// <summary>
            /// Edge guard for F1. It is set again only while F1 is up and is cleared by a skip, so
            /// holding F1 skips just one level.
            /// </summary>
            bool slowInput = false;

        //Mouse Locations
            int mouseX;
            /// <summary>
            /// Cursor position copied from the mouse in Update; Draw builds mouseBox from these
            /// values.
            /// </summary>
            int mouseY;

        //Fire Cannon
            bool fireOrdered = false;
            /// <summary>
            /// Gate for every dial and the Fire button. instructions sets it from imovePossible
            /// each frame, and firing clears it until the shot or run ends.
            /// </summary>
            bool movePossible = true;
            /// <summary>
            /// Declared column count, 1..10 from the size dials. It also bounds the drawn grid, the
            /// column index and the loop maximum.
            /// </summary>
            int array_maxX = 1;
            /// <summary>
            /// Declared row count, 1..5 from the size dials; these limits match the [10, 5] cell
            /// arrays below.
            /// </summary>
            int array_maxY = 1;
            /// <summary>
            /// Cell being aimed at; the target box lies 75 px per step from hitDefault.
            /// </summary>
            int targetPosX = 0;
            int targetPosY;
            /// <summary>
            /// Loop start value for c (columns); loopIndexY is the same for r (rows).
            /// </summary>
            int loopIndex = 0;
            int loopIndexY = 0;
            /// <summary>
            /// Loop steps for c and r; the down dials keep each one at least 1.
            /// </summary>
            int increaseNum = 1;
            int increaseNumY = 1;
            /// <summary>
            /// Top-left pixel of the 15x15 target box, fireSector.
            /// </summary>
            Vector2 target;

            

            //Explosion Effect
            Emitter explosion;
            /// <summary>
            /// Corner of the last cell drawGrid placed.
            /// </summary>
            Vector2 gridPos = new Vector2();
            /// <summary>
            /// Pixel origin of the target box for cell (0, 0), computed by drawGrid from the
            /// declared column count.
            /// </summary>
            Vector2 hitDefault = new Vector2();
                /// <summary>
                /// Top edge of the sliding instruction panel; the buttons drawn on the panel ride
                /// along with it.
                /// </summary>
                int fireRectPosY;
            /// <summary>
            /// Main panel text. text2 and text3 are drawn at the same point and start with
            /// newlines, so they land on lines that text leaves blank.
            /// </summary>
            string text;
            /// <summary>
            /// Pixel position of each column and row in a fixed ten-column frame, filled by
            /// drawGrid and handed to every Bunny.
            /// </summary>
            int[] enemyXcoord = new int[100];
            int[] enemyYcoord = new int[100];
            /// <summary>
            /// Column (0..9) and row (0..4) of each bunny entry, counted in the ten-column frame,
            /// not in the declared array.
            /// </summary>
            int[] bunnyX = new int[100];
            int[] bunnyY = new int[100];
            /// <summary>
            /// Per-cell hit box, marker rectangle and fired-on flag, sized for the largest array
            /// the dials allow.
            /// </summary>
            BoundingBox[,] missBox = new BoundingBox[10, 5];
            Rectangle[,] missRect = new Rectangle[10, 5];
            bool[,] missed = new bool[10, 5];
            int randomX;
        /// <summary>
        /// Armed by a press on one half of an array-size dial and acted on when the button comes
        /// up.
        /// </summary>
        bool sizeXUpPressed = false;
        bool sizeXDownPressed = false;
        bool sizeYUpPressed = false;
        bool sizeYDownPressed = false;

        /// <summary>
        /// Dial positions shared by controls, firePositioning and loopFireTrue. Each of them
        /// rewrites these, so code later in a frame sees the last writer's values.
        /// </summary>
        int fireButton1x;
        int fireButton1y;

        int fireButton2x;
        int fireButton2y;

        int fireButton3x;
        int fireButton3y;

        int fireButton4x;
        int fireButton4y;

        /// <summary>
        /// Moved in step with instructionSequence by Go On, Go Back and the level start.
        /// </summary>
        int previousSequence;
        /// <summary>
        /// Each dial half arms its flag on a press inside it. The change is applied on a later
        /// frame when the button is up, wherever the cursor is by then.
        /// </summary>
        bool fireButton1UpPressed = false;
        bool fireButton1DownPressed = false;
        bool fireButton2UpPressed = false;
        bool fireButton2DownPressed = false;
        bool firePressed = false;
        bool resetPressed = false;
 
        Rectangle fireButton1Rect;
        Rectangle fireButton2Rect;
        Rectangle fireButton3Rect;
        Rectangle fireButton4Rect;
        /// <summary>
        /// The column-size dial's rectangle, from controls; instructionarrows aims the first hint
        /// arrow at it.
        /// </summary>
        Rectangle dialButton1Rect;
        Rectangle loopButtonRect;

        BoundingBox loopButtonBox;
            

                
        /// <summary>
        /// Number of entries in use in bunnyX and bunnyY. Drawing, hit counting, reloads and the
        /// strong-bunny marking all run over this count.
        /// </summary>
        int numEnemies = 1;

        /// <summary>
        /// 2x2 box around the cursor, rebuilt at the start of Draw. loopFireTrue, firePositioning
        /// and controls build a local of the same name with the same values.
        /// </summary>
        BoundingBox mouseBox;
        BoundingBox soundBox;
        BoundingBox resetBox;
        /// <summary>
        /// The target box. drawGrid and drawBunnies test it against cells and bunnies on the frame
        /// after a fire handler places it.
        /// </summary>
        BoundingBox fireSector;
        /// <summary>
        /// Hit box of the button that raises and lowers the instruction panel. loopFireTrue and
        /// firePositioning declare a local of this name for the Fire button instead.
        /// </summary>
        BoundingBox fireOrderBox;

        /// <summary>
        /// Rebuilt while the panel is drawn. When a button is hidden, its box is parked at (-100,
        /// -100) with no size, so no click reaches it.
        /// </summary>
        BoundingBox GoOnBox;
        BoundingBox GoBackBox;

        /// <summary>
        /// Whether the instruction panel is raised; instruction pages and error prompts force it
        /// open.
        /// </summary>
        bool panelOpen = false;
        /// <summary>
        /// True when every bunny fits inside the declared array, as drawBunnies computes; firing
        /// requires it.
        /// </summary>
        bool allIn = false;
        /// <summary>
        /// Set when Fire is pressed with a bunny outside the array; ammoError is set when shots or
        /// loops run out. errors() turns both into prompts.
        /// </summary>
        bool bunnyError = false;
        bool ammoError = false;
        bool GoOnVisible = true;
        bool GoBackVisible = true;
        /// <summary>
        /// Current page of the level's instruction panel. Go On and Go Back move it by one. Level
        /// code may also jump it: to 10 after a cleared loop set, or back to an earlier page when
        /// that page's condition lapses.
        /// </summary>
        int instructionSequence = 0;
        /// <summary>
        /// Hint arrows drawn by instructionarrows; set by the instruction pages and by errors().
        /// </summary>
        bool instructionArrow = false;
        bool instructionArrow2 = false;
        bool instructionArrow3 = false;
        bool instructionArrow4 = false;
        bool instructionArrow5 = false;
        /// <summary>
        /// Loop mode, set by runLevelSettings for levels 2, 4 and 5. In loop mode Draw runs
        /// loopFireTrue in place of firePositioning, and controls only shows the declaration.
        /// </summary>
        bool loopFire = false;
        /// <summary>
        /// Start values shown on the c and r dials. They move with loopIndex and loopIndexY and are
        /// set back to them when a run ends.
        /// </summary>
        int displayNum = 0;
        int displayNumY = 0;
        bool followStartDials = false;
        
        //For text box
            KeyboardState keyboardState;

        //For levels explinations
            bool closePanelPressed = false;
            bool openPanelPressed = false;
            bool goOnPressed = false;
            bool goBackPressed = false;
            bool level5SetupPending = false;
            bool fireButton3UpPressed = false;
            bool fireButton3DownPressed = false;
            bool fireButton4UpPressed = false;
            bool fireButton4DownPressed = false;
            bool loopXmaxUpPressed = false;
            bool loopXmaxDownPressed = false;
            bool loopYmaxUpPressed = false;
            bool loopYmaxDownPressed = false;
            bool continuePressed = false;
            /// <summary>
            /// Exclusive upper bounds of the c and r loops, shown as "c &lt; loopXmax".
            /// </summary>
            int loopXmax;
            int loopYmax;
            /// <summary>
            /// 0 is the start screen; 1 to 5 are the levels.
            /// </summary>
            int level;
            /// <summary>
            /// Entries still uncured, recounted by drawBunnies every frame; 0 means the set is
            /// cleared.
            /// </summary>
            int enemyDisplay = 1;           
            /// <summary>
            /// Start and step of the last pattern bunnyDeclare drew; in level 5 they end up holding
            /// the second pattern.
            /// </summary>
            int xIncrease;
            int yIncrease;
            int xStart;
            int yStart;

            


           
            /// <summary>
            /// Reloads used in this level; each one takes 500 points off the score screens.
            /// </summary>
            int numResets;

        //For switching enemies
            int enemies = 0;
            /// <summary>
            /// Cells counted for the first and second pattern. bunnyDeclare adds them up, and
            /// callers zero enemies beforehand.
            /// </summary>
            int enemies2 = 0;
            /// <summary>
            /// Cells in each of the level's three sets, filled by runLevelSettings and scored at 50
            /// points each.
            /// </summary>
            int stage0enemies;
            int stage1enemies;
            int stage2enemies;
            bool firstRun = true;

       //Cured
            int enemiesCured;
            /// <summary>
            /// Running totals over levels, added to when a score screen's button is used.
            /// </summary>
            int totalEnemies;
            int points;
            int totalPoints;
            /// <summary>
            /// A random value drawn in bunnyDeclare and shown on the score screens.
            /// </summary>
            int randomCured;


           
            /// <summary>
            /// Loop runs left. A run that ends normally spends one; a run cut short by lack of
            /// shots does not.
            /// </summary>
            int loopAmmo = 1;
            /// <summary>
            /// Shots left; every shot or loop step spends one.
            /// </summary>
            int ammoAvailable = 50;
            /// <summary>
            /// Array size named in level 1's hint.
            /// </summary>
            int bunnyHint;
            /// <summary>
            /// Next write index into bunnyX and bunnyY for bunnyDeclare's pattern loops; it must be
            /// 0 before a layout starts.
            /// </summary>
            int bunny = 0;
            


            /// <summary>
            /// Cell of the running loop. loopX moves by increaseNum per shot and wraps to loopIndex
            /// as loopY moves by increaseNumY.
            /// </summary>
            int loopX = 0;
            int loopY = 0;
            /// <summary>
            /// Links the loop fire step with drawBunnies' rule for strong bunnies.
            /// </summary>
            bool strongHit = false;
            /// <summary>
            /// Sets cleared in the current level, 0 to 3; at 3 the level ends.
            /// </summary>
            int loopRun = 0;
            bool goOnFlash = false;
            /// <summary>
            /// Armed by a click on the console while it is locked; the error beep plays on release.
            /// </summary>
            bool errorClick = false;
            

            bool imovePossible = false;
            /// <summary>
            /// Extreme bunny columns of the current set, used for level 1's hint and level 2's
            /// maximum check.
            /// </summary>
            int maxXbunny = 0;
            /// <summary>
            /// Shows the reload button after an ammo error; tryAgainBunny shows the try-again
            /// button after an array-size error.
            /// </summary>
            bool tryAgain = false;
            bool tryAgainBunny = false;
            int minXbunny = 10;
            /// <summary>
            /// The reset prompt is open; the console's reset button toggles it.
            /// </summary>
            bool resetRun = false;
            string text2;
            string text3;
            bool instrucInc = true;

        //Bunny Patterns
            int stage0Start;
            /// <summary>
            /// Start and step of each of level 2's three sets, compared so that no two sets repeat
            /// a pattern.
            /// </summary>
            int stage0increase;
            int stage1Start;
            int stage1increase;
            int stage2Start;
            int stage2increase;
            /// <summary>
            /// Colors of the column and row index labels, changed by set in levels 4 and 5.
            /// </summary>
            Color xColor;
            Color yColor;

            /// <summary>
            /// Keeps Initialize's music start to one call; cueHandleLoop keeps the clear cue to one
            /// play per cleared set.
            /// </summary>
            bool cueHandle = false;
            bool cueHandleLoop = false;

            bool happyPlay = false;

            /// <summary>
            /// Rebuilt from bunnyX and bunnyY on every frame by drawBunnies; Logging reads
            /// positions back from it.
            /// </summary>
            Bunny[] bunnyArray = new Bunny[100];
            /// <summary>
            /// Per-entry state: 0 uncured, 1 cured, 2 strong, which needs another hit.
            /// </summary>
            int[] bunnyHit = new int[100];
            bool soundClick;

        //Logging
             //txt file set up
            TextWriter tw = new StreamWriter("Logging.txt");
            /// <summary>
            /// Task description that Logging writes in each header.
            /// </summary>
            String activity;
            /// <summary>
            /// Session time; levelTime spans a level and activityTime a set.
            /// </summary>
            Stopwatch overallTime = new Stopwatch();
            Stopwatch levelTime = new Stopwatch();
            Stopwatch activityTime = new Stopwatch();
            /// <summary>
            /// Whether the last shot or run is judged correct, as written to the log.
            /// </summary>
            bool correct;
            /// <summary>
            /// Width of the fixed frame in which bunnies are placed; Logging uses it to turn frame
            /// columns into array indices.
            /// </summary>
            int array_sizeX = 10;
            /// <summary>
            /// Uncured count at the last logged shot of levels 1 and 3.
            /// </summary>
            int enemyCount = 5;
            /// <summary>
            /// Patterns of level 5's two loops (and level 2's one), kept for the activity text.
            /// </summary>
            int logXstart = 0;
            int logXincrease = 0;
            int logXstart2 = 0;
            int logXincrease2 = 0;
            int logYstart = 0;
            int logYincrease = 0;
            int logYstart2 = 0;
            int logYincrease2 = 0;
            /// <summary>
            /// Whether the log header for the current set has been written; cleared whenever a new
            /// set, level or reset starts.
            /// </summary>
            bool initialWrite = false;
            /// <summary>
            /// Sets left, as written to the log; a clearing loop run lowers it.
            /// </summary>
            int sets = 3;
            /// <summary>
            /// Loop runs in the current set, so level 5's log can tell its first loop from its
            /// second.
            /// </summary>
            int shots = 0;

       /// <summary>
       /// Shared random source for layouts, re-rolls and randomCured.
       /// </summary>
       Random X = new Random();
        /// <summary>
        /// Sets up only the device manager, content manager and particle system. Textures wait for
        /// Initialize, by which point XNA has created the graphics device.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            content = new ContentManager(Services);
            system = new ParticleSystem(this);

        }
        /// <summary>
        /// Loads every texture and font, builds the explosion emitter, seeds the level 2 pattern
        /// slots and starts the music. bunnyDeclare runs here at level 0, which has no branch, so
        /// no bunnies are laid out yet.
        /// </summary>
        protected override void Initialize()
        {
            

            fireControl = content.Load<Texture2D>("fireControlNew");
            grid2 = content.Load<Texture2D>("grid2");
            mouseimg = content.Load<Texture2D>("mouseimg");
            // Same cursor image loaded again and kept unchanged, so controls can restore mouseimg
            // after swapping it.
            mouseimg1 = content.Load<Texture2D>("mouseimg");
            dial1Button = content.Load<Texture2D>("dialButton");
            lineUp = content.Load<Texture2D>("lineUp");
            lineSide = content.Load<Texture2D>("lineSide");
            // Both dial roles share one texture.
            dial2Button = dial1Button;
            goodBunny = content.Load<Texture2D>("bunny0");
            badBunny = content.Load<Texture2D>("bunny1");
            _font = content.Load<SpriteFont>("SpriteFont1");
            end_font = content.Load<SpriteFont>("SpriteFont2");
            fireorder = content.Load<Texture2D>("fireorder");
            startup = content.Load<Texture2D>("StartScreenJPG");
            goOn = content.Load<Texture2D>("GoOnButton");
            // Plain Go On image kept aside; fireOrders flashes goOn between this and goOn2.
            goOn1 = content.Load<Texture2D>("GoOnButton");
            goOn2 = content.Load<Texture2D>("GoOnButtonFlash");
            goBack = content.Load<Texture2D>("GoBackButton");
            arrowPointer = content.Load<Texture2D>("arrowPoint");
            LevelComplete = content.Load<Texture2D>("LevelComplete");
            loopButtonLoop = content.Load<Texture2D>("newLoopButton");
            loopButtonStandard = content.Load<Texture2D>("newLoopButtonStandard");
            strongBunny = content.Load<Texture2D>("bunny2");
            arrowPointUp = content.Load<Texture2D>("arrowPointUp");
            arrowPointerSide = content.Load<Texture2D>("arrowPointSide");
            tryAgainButton = content.Load<Texture2D>("tryAgainButton");
            gameOverScreen = content.Load<Texture2D>("GameOverScreen");
            missImg = content.Load<Texture2D>("missImg");
            reloadButton = content.Load<Texture2D>("reload");
            resetButton = content.Load<Texture2D>("resetButton");
            mouseimg2 = content.Load<Texture2D>("mouseimg2");
            soundOn = content.Load<Texture2D>("soundpic");
            soundOff = content.Load<Texture2D>("soundpicNo");
            // Sound starts on; BGsound swaps this field between soundOn and soundOff.
            soundButton = soundOn;
            

            
            text = " ";
            text2 = " ";
            text3 = " ";

            activity = "";

            // Start on the title screen.
            level = 0;

            xColor = Color.Navy;
            yColor = Color.MediumVioletRed;
            // Loop maxima start at the 1x1 array size.
            loopXmax = array_maxX;
            loopYmax = array_maxY;
            sprites = new SpriteBatch(graphics.GraphicsDevice);
        //Explosion set-up
            explosion = new CircleEmitter(150, 0, false, CircleEmitter.RadialSpread.LINEAR);
            explosion.DischargeQuantity = 2;
            explosion.ParticleLifespan = 1000;
            explosion.ParticleSpeed = 30;
            explosion.ParticleSpeedRange = 50;
            
            explosion.ApplyModifier(new TimedTriggerController(200));
            
            explosion.ApplyModifier(new Opacity3Modifier(1, 0.5f, 0, 0, 128));
            explosion.ApplyModifier(new Color3Modifier(Color.Green.ToVector3(), Color.Brown.ToVector3(), 0.75f, Color.Red.ToVector3(), 128));
            explosion.ApplyModifier(new Scale2Modifier(0.9f, 1.5f));
            explosion.ApplyModifier(new ParticleRotationModifier(0.05f));

            
            // Parked off screen; the fire handlers move it while a shot is shown.
            explosion.Position = new Vector2(2000, 2000);

            // Registers a four-frame strip of 128x128 frames under the key "xtra"; the emitter
            // refers to it by that key and sets Frame 3.
            ImageStrip xtra = new ImageStrip("xtra");
            xtra.Asset = @"Resources\xtra1";
            xtra.FrameHeight = 128;
            xtra.Frames = 4;
            xtra.FrameWidth = 128;
            system.ImageStrips.Add("xtra", xtra);
            

            explosion.ImageStrip = "xtra";
            explosion.Frame = 3;
            
            system.AddEmitter(explosion);
        //
            randomX = X.Next(10);
            enemyDisplay = 1;
            numEnemies = 1;

           

            // Placeholder start and step pairs, distinct from one another and from any level 2
            // start (0..2).
            stage0Start = 9;
            stage0increase = 9;
            stage1Start = 8;
            stage1increase = 8;
            stage2Start = 7;
            stage2increase = 7;

            randomCured = X.Next(5);
            soundClick = false;
          

            // Level is still 0 here, so this lays out nothing.
            bunnyDeclare();
            overallTime.Start();
            base.Initialize();
            Sound.Initialize();
            // Music starts once, after Sound.Initialize.
            if (!cueHandle)
            {
                Sound.PlayTechno();
                
                Sound.BG();
                
                cueHandle = true;
                
            }
        }

        protected override void LoadContent()
        {
        }

        /// <summary>
        /// Releases content, shuts down sound and closes the log.
        /// </summary>
        protected override void UnloadContent()
        {
            content.Unload();
            Sound.Shutdown();
            tw.Close();
        }

        /// <summary>
        /// Reads only global input: the F1 skip and the mouse snapshot that Draw's methods use. All
        /// other logic runs in Draw.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
     
            
            //Global Input
            keyboardState = Keyboard.GetState();

            if(keyboardState.IsKeyUp(Keys.F1))
            {
               slowInput = true;
            }

            if (keyboardState.IsKeyDown(Keys.F1) && slowInput)
            {
                // F1 skips to the next level with a fresh bunny set, at set 1 of 3 with its
                // instructions, a new log header and its level time from zero, as Continue does.
                // Past level 5 it shows the final score screen, as level 5 does once its third
                // set is cleared.
                level++;
                reset();
                loopRun = 0;
                sets = 3;
                initialWrite = false;
                levelTime.Reset();
                if (level > 5)
                {
                    level = 5;
                    loopRun = 3;
                }
                slowInput = false;
            }



            // Read once per frame here; the handlers in Draw re-read the mouse after arming a
            // press.
            current_mouse = Mouse.GetState();
            mouseX = current_mouse.X;
            mouseY = current_mouse.Y;
            
            

            base.Update(gameTime);
            Sound.Update();
        }

        /// <summary>
        /// Runs the frame and nearly all game logic. Methods pass results to each other through
        /// fields, so the order of calls is part of the logic.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Parked every frame; a shot in progress moves it back onto the target later in this
            // frame.
            explosion.Position = new Vector2(2000, 2000);
            graphics.GraphicsDevice.Clear(bgColor);
            resolutionWidth = graphics.GraphicsDevice.Viewport.Width;
            resolutionHeight = graphics.GraphicsDevice.Viewport.Height;
            sprites.Begin();

         //Mouse Box
             mouseBox = new BoundingBox(new Vector3(mouseX - 1, mouseY - 1, 0), new Vector3(mouseX + 1, mouseY + 1, 0));
    //Note that drawGrid must be drawn before bunnies and hit boxes are defined!
            drawGrid();
            
            // drawBunnies recounts enemyDisplay and allIn and registers hits using the fireSector
            // and strongHit that the fire handler left on the previous frame.
            drawBunnies();
            

            // The panel is drawn before controls draws the console over the bottom third. When
            // lowered, the panel's top sits near 413, below the console's top at 407, so the
            // console hides it.
            fireOrders(gameTime);

            
               
            
            
            
                controls();
                lineMovement(gameTime);
                // Exactly one fire handler runs per frame; both write targetPos, target and
                // fireSector.
                if (!loopFire)
                {
                    firePositioning();
                }
                else if (loopFire)
                {
                    loopFireTrue();
                }
                // Drawn after the handlers so the arrows use this frame's dial positions.
                instructionarrows();

                BGsound();
                // Start and score screens are drawn here, over the field.
                runLevelSettings();
                

                // Cursor goes last so it sits on top of everything.
                mouse();
                sprites.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Sound toggle button: switches the background music off or on and swaps its icon.
        /// </summary>
        private void BGsound()
        {
            Rectangle soundRect = new Rectangle(220, 515, 40, 40);
            soundBox = new BoundingBox(new Vector3(220, 515, 0), new Vector3(260, 555, 0));
            sprites.Draw(soundButton, soundRect, Color.White);
            // A press inside arms soundClick. The toggle happens on release, even if the cursor
            // has left the button.
            if (mouseBox.Intersects(soundBox) && current_mouse.LeftButton == ButtonState.Pressed)
            {
                soundClick = true;
            }
            else if (soundClick && current_mouse.LeftButton == ButtonState.Released)
            {
                if (soundButton == soundOn)
                {
                    Sound.BGstop();
                    soundButton = soundOff;
                    Sound.Play("QUICKCL");
                }
                else if (soundButton == soundOff)
                {
                    Sound.BG();
                    Sound.Play("QUICKCL");
                    soundButton = soundOn;
                }
                soundClick = false;
            }
            
        }
        /// <summary>
        /// Loop-fire console for levels 2, 4 and 5. It draws the c loop dials (start, maximum,
        /// step), and from level 3 the r dials, then applies their clicks. It starts a run on Fire
        /// and steps the run one cell per shot. On each axis the dials keep 0 &lt;= start &lt;=
        /// maximum &lt;= array size and 1 &lt;= step &lt;= maximum.
        /// </summary>
        private void loopFireTrue()
        {
            Sound.Update();
            loopButtonRect = new Rectangle(395, 430, 110, 35);
            loopButtonBox = new BoundingBox(new Vector3(395, 430, 0), new Vector3(505, 465, 0));
            loopButton = loopButtonLoop;
            BoundingBox mouseBox = new BoundingBox(new Vector3(mouseX - 1, mouseY - 1, 0), new Vector3(mouseX + 1, mouseY + 1, 0));

           
            // fireButton3x and fireButton3y are read here before they are recomputed below, so the
            // c row is placed from last frame's values; with a steady viewport these are the same.
            fireButton1x = fireButton3x + 20;
            fireButton1y = fireButton3y + 33;

            fireButton2x = fireButton1x + 180;
            fireButton2y = fireButton1y;

            // r row of the console. On 800x600, fireButton3x is 475 and fireButton4x is 675; the c
            // row sits 33 px lower, starting at 495.
            fireButton3x = resolutionWidth - 325;
            fireButton3y = resolutionHeight - ((resolutionHeight / 3) - 40) + (fireControl.Height / 3);

            fireButton4x = fireButton3x + 200;
            fireButton4y = fireButton3y;

            // Maximum dials: c at fireButton1x + 90, r at fireButton3x + 100.
            int sliderButton1x = fireButton1x + 90;
            int sliderButton2x = fireButton3x + 100;
            fireButton1Rect = new Rectangle(fireButton1x, fireButton1y, 20, 30);
            fireButton2Rect = new Rectangle(fireButton2x, fireButton2y, 20, 30);
            fireButton3Rect = new Rectangle(fireButton3x, fireButton3y, 20, 30);
            fireButton4Rect = new Rectangle(fireButton4x, fireButton4y, 20, 30);

            Rectangle dialButton2Rect = new Rectangle(sliderButton1x, fireButton1y, 20, 30);
            Rectangle dialButton4Rect = new Rectangle(sliderButton2x, fireButton3y, 20, 30);

            sprites.Draw(dial1Button, fireButton1Rect, Color.White);
            sprites.Draw(dial1Button, dialButton2Rect, Color.White);
         
            BoundingBox fireOrderBox = new BoundingBox(new Vector3(272, 449, 0), new Vector3(347, 470, 0));
            resetBox = new BoundingBox(new Vector3(272, 484, 0), new Vector3(347, 506, 0));
            // Each dial is split: the top 14 px step a value up, and the lower half steps it down.
            BoundingBox fireButton1SliderBox1 = new BoundingBox(new Vector3(fireButton1x, fireButton1y, 0), new Vector3(fireButton1x + 20, fireButton1y + 14, 0));
            BoundingBox fireButton1SliderBox2 = new BoundingBox(new Vector3(fireButton1x, fireButton1y + 15, 0), new Vector3(fireButton1x + 20, fireButton1y + 30, 0));
            
            //fire button 2
            sprites.Draw(dial2Button, fireButton2Rect, Color.White);
            

          //Box drawn for fire button 2
            BoundingBox fireButton2SliderBox1 = new BoundingBox(new Vector3(fireButton2x, fireButton2y, 0), new Vector3(fireButton2x + 20, fireButton2y + 14, 0));
            BoundingBox fireButton2SliderBox2 = new BoundingBox(new Vector3(fireButton2x, fireButton2y + 15, 0), new Vector3(fireButton2x + 20, fireButton2y + 30, 0));
            BoundingBox dialButton2Box1 = new BoundingBox(new Vector3(sliderButton1x, fireButton1y, 0), new Vector3(sliderButton1x + 20, fireButton1y + 14, 0));
            BoundingBox dialButton2Box2 = new BoundingBox(new Vector3(sliderButton1x, fireButton1y + 15, 0), new Vector3(sliderButton1x + 20, fireButton1y + 30, 0));

         //move right and up

            if (mouseBox.Intersects(dialButton2Box1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                // c maximum, up.
                loopXmaxUpPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (loopXmaxUpPressed)
                {
                    // The maximum may not pass array_maxX. With array_maxX 10 and loopXmax 10, a
                    // click gives 11, ticks and returns to 10.
                    if (movePossible) loopXmax++;
                    if (loopXmax <= array_maxX && loopXmax > 0) Sound.PlayTurn();
                    if (loopXmax > array_maxX)
                    {
                        Sound.Play("TICK");
                        loopXmax--;
                    }
                    loopXmaxUpPressed = false;
                }

            }

         //move left and down

            if (mouseBox.Intersects(dialButton2Box2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                loopXmaxDownPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (loopXmaxDownPressed)
                {
                    // The maximum stays at least 0 and above the start, and it pulls the step down
                    // so the step stays within it. With loopIndex 3 and loopXmax 4, a click gives
                    // 3, which is not above 3, so it returns to 4.
                    if (movePossible) loopXmax--;
                    if (loopXmax < 0)
                    {
                        loopXmax = 0;
                        Sound.Play("TICK");
                    }
                    if (loopXmax <= array_maxX && loopXmax > loopIndex) Sound.PlayTurn();
                    if (loopXmax <= loopIndex)
                    {
                        Sound.Play("TICK");
                        loopXmax++;
                    }
                    if (increaseNum > loopXmax)
                    {
                        Sound.Play("TICK");
                        increaseNum--;
                    }

                    loopXmaxDownPressed = false;
                }

            }


            // The r loop dials exist from level 3 on.
            if (level > 2)
            {

                sprites.Draw(dial1Button, dialButton4Rect, Color.White);

                //Box drawn for fire button 3
                BoundingBox fireButton3SliderBox1 = new BoundingBox(new Vector3(fireButton3x, fireButton3y, 0), new Vector3(fireButton3x + 20, fireButton3y + 14, 0));
                BoundingBox fireButton3SliderBox2 = new BoundingBox(new Vector3(fireButton3x, fireButton3y + 15, 0), new Vector3(fireButton3x + 20, fireButton3y + 30, 0));

                //fire button 4
                BoundingBox fireButton4SliderBox1 = new BoundingBox(new Vector3(fireButton4x, fireButton4y, 0), new Vector3(fireButton4x + 20, fireButton4y + 14, 0));
                BoundingBox fireButton4SliderBox2 = new BoundingBox(new Vector3(fireButton4x, fireButton4y + 15, 0), new Vector3(fireButton4x + 20, fireButton4y + 30, 0));
                sprites.Draw(dial2Button, fireButton3Rect, Color.White);
                sprites.Draw(dial2Button, fireButton4Rect, Color.White);

                BoundingBox dial2Box1 = new BoundingBox(new Vector3(sliderButton2x, fireButton3y, 0), new Vector3(sliderButton2x + 20, fireButton3y + 14, 0));
                BoundingBox dial2Box2 = new BoundingBox(new Vector3(sliderButton2x, fireButton3y + 15, 0), new Vector3(sliderButton2x + 20, fireButton3y + 30, 0));


            //Position

                if (mouseBox.Intersects(dial2Box1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    loopYmaxUpPressed = true;
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released)
                {
                    //Position
                    if (loopYmaxUpPressed)
                    {
                        // Same rule as the c maximum, bounded by array_maxY.
                        if (movePossible) loopYmax++;
                        if (loopYmax <= array_maxY && loopYmax > 0) Sound.PlayTurn();
                        if (loopYmax > array_maxY)
                        {
                            Sound.Play("TICK");
                            loopYmax--;
                        }
                        loopYmaxUpPressed = false;
                    }

                }

                if (mouseBox.Intersects(dial2Box2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    loopYmaxDownPressed = true;
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released)
                {
                    //Position
                    if (loopYmaxDownPressed)
                    {
                        // Same rule as the c maximum going down, checked against loopIndexY and
                        // increaseNumY.
                        if (movePossible) loopYmax--;
                        if (loopYmax < 0)
                        {
                            loopYmax = 0;
                            Sound.Play("TICK");
                        }
                        if (loopYmax <= array_maxY && loopYmax > loopIndexY)
                        {
                            Sound.PlayTurn();
                        }
                        if (loopYmax <= loopIndexY)
                        {
                            Sound.Play("TICK");
                            loopYmax++;
                        }
                        if (increaseNumY > loopYmax)
                        {
                            Sound.Play("TICK");
                            increaseNumY--;
                        }

                        loopYmaxDownPressed = false;
                    }

                }


            if (mouseBox.Intersects(fireButton3SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton3UpPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton3UpPressed)
                {
                    if (movePossible)
                    {
                        // The r start stays below array_maxY and pushes loopYmax up if it passes
                        // it. With array_maxY 5, loopIndexY 4 goes to 5, ticks and returns to 4.
                        loopIndexY++;
                        displayNumY++;

                    }
                    if (loopIndexY < array_maxY && loopIndexY >= 0)
                    {
                        Sound.PlayTurn();

                    }

                    if (loopIndexY > loopYmax)
                    {
                        loopYmax++;

                    }
                    if (loopIndexY >= array_maxY)
                    {
                        Sound.Play("TICK");
                        loopIndexY--;
                        displayNumY--;
                    }
                    fireButton3UpPressed = false;
                }

            }

            if (mouseBox.Intersects(fireButton3SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton3DownPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton3DownPressed)
                {
                    if (movePossible)
                    {
                        // The r start floors at 0.
                        loopIndexY--;
                        displayNumY--;
                    }
                    if (loopIndexY <= 0)
                    {
                        loopIndexY = 0;
                        displayNumY = 0;
                        Sound.Play("TICK");
                    }
                    if (loopIndexY < loopYmax && loopIndexY > 0)
                    {
                        Sound.PlayTurn();
                    }
                    fireButton3DownPressed = false;
                }

            }

            if (mouseBox.Intersects(fireButton4SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton4UpPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                if (fireButton4UpPressed)
                {
                    // The r step stays below loopYmax. With loopYmax 3, step 2 becomes 3 and
                    // returns to 2.
                    if (movePossible) increaseNumY++;
                    if (increaseNumY < loopYmax && increaseNumY > 0 && increaseNumY < loopYmax) Sound.PlayTurn();
                    if (increaseNumY >= loopYmax)
                    {
                        Sound.Play("TICK");
                        increaseNumY--;
                    }
                    fireButton4UpPressed = false;
                }
            }
            if (mouseBox.Intersects(fireButton4SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton4DownPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                if (fireButton4DownPressed)
                {
                    // The r step floors at 1.
                    if (movePossible) increaseNumY--;
                    if (increaseNumY <= 1)
                    {
                        increaseNumY = 1;
                        Sound.Play("TICK");
                    }
                    if (increaseNumY < loopYmax && increaseNumY > 0 && increaseNumY > 1) Sound.PlayTurn();
                    fireButton4DownPressed = false;
                }
            }

            }


            if (mouseBox.Intersects(fireButton2SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton2UpPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton2UpPressed)
                {
                    // The c step stays below loopXmax. With loopXmax 5, step 4 becomes 5, ticks
                    // and returns to 4.
                    if (movePossible) increaseNum++;
                    if (increaseNum < loopXmax && increaseNum > 0) Sound.PlayTurn();
                    if (increaseNum >= loopXmax)
                    {
                        Sound.Play("TICK");
                        increaseNum--;
                    }
                    fireButton2UpPressed = false;
                }

            }

            if (mouseBox.Intersects(fireButton2SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton2DownPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton2DownPressed)
                {
                    // The c step floors at 1.
                    if (movePossible) increaseNum--;
                    if (increaseNum <= 1)
                    {
                        increaseNum = 1;
                        Sound.Play("TICK");
                    }
                    if (increaseNum < loopXmax && increaseNum > 1) Sound.PlayTurn();
                    fireButton2DownPressed = false;
                }

            }


            if (mouseBox.Intersects(fireButton1SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton1UpPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton1UpPressed)
                {
                    if (movePossible)
                    {
                        // The c start stays below array_maxX and raises loopXmax when it passes
                        // it.
                        loopIndex++;
                        displayNum++;

                    }
                    if (loopIndex < array_maxX && loopIndex > 0) Sound.PlayTurn();
                    if (loopIndex > loopXmax)
                    {
                        loopXmax++;
                    }
                    if (loopIndex >= array_maxX)
                    {
                        Sound.Play("TICK");
                        loopIndex--;
                        displayNum--;
                    }
                    fireButton1UpPressed = false;
                }

            }
            if (mouseBox.Intersects(fireButton1SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton1DownPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton1DownPressed)
                {
                    if (movePossible)
                    {
                        // The c start floors at 0.
                        loopIndex--;
                        displayNum--;
                    }
                    if (loopIndex <= 0)
                    {
                        loopIndex = 0;
                        displayNum = 0;
                        Sound.Play("TICK");
                    }
                    if (loopIndex <= loopXmax && loopIndex > 0) Sound.PlayTurn();
                    fireButton1DownPressed = false;
                }

            }
            //Fire!
            if (mouseBox.Intersects(fireOrderBox) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                // Press on Fire. followStartDials is set at once, so the target keeps showing the
                // start cell until a run's first counted shot.
                firePressed = true;
                followStartDials = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                if (firePressed)
                {
                 
                    // A run needs every bunny inside the array, a shot left and a loop left. Any
                    // failure only raises error flags, which instructions and errors() turn into
                    // panel prompts.
                    if (allIn && ammoAvailable > 0 && loopAmmo > 0)
                    {
                        // The run begins at the start dials.
                        loopX = loopIndex;
                        loopY = loopIndexY;

                        followStartDials = true;
                        fireOrdered = true;
                        movePossible = false;
                        firePressed = false;
                    }
                    if (!allIn) bunnyError = true;
                    if (ammoAvailable <= 0 || loopAmmo == 0) ammoError = true;
                }
                firePressed = false;
            }
            // While followStartDials is set, loopX and loopY follow the start dials, so a run
            // begins on the start cell. The first counted shot clears followStartDials; after
            // that loopX and loopY advance freely during the run.
            if (followStartDials)
            {

                targetPosX = loopIndex;
                targetPosY = loopIndexY;
                loopX = loopIndex;
                loopY = loopIndexY;

            }

            if (fireOrdered)
            {
                // Start does nothing while the stopwatch is already running, so each cell's 200 ms
                // window counts from its first frame.
                shotTime.Start();
                // Row wrap. With start 1, step 3 and maximum 10, the shots fall on 1, 4 and 7.
                // loopX then reaches 10, returns to 1, and loopY moves by increaseNumY.
                if (loopX >= loopXmax)
                {
                    loopX = loopIndex;
                    loopY += increaseNumY;
                }

                // Past the last row the run ends: movePossible is restored, positions return to
                // the start dials and one loop is spent. With a single row (loopYmax 1) the first
                // wrap ends the run, so the 1, 4, 7 run costs three shots and one loop.
                if (loopY >= loopYmax)
                {
                    fireOrdered = false;
                    followStartDials = true;
                    movePossible = true;
                    loopX = loopIndex;
                    loopY = loopIndexY;
                    targetPosX = 0;
                    targetPosY = 0;
                    displayNum = loopIndex;
                    displayNumY = loopIndexY;
                    loopAmmo--;
                }
                    // Each shot spends its first 200 ms aimed at (loopX, loopY): the target and the
                    // explosion sit there, and bunnies under it are hit. Elapsed.Milliseconds is
                    // only the millisecond part of the elapsed time, 0..999.
                    if (shotTime.Elapsed.Milliseconds < 200)
                {
                    strongHit = true;
                   
                    targetPosX = loopX;
                    targetPosY = loopY;
                    explosion.Position.X = target.X + 15;
                    explosion.Position.Y = target.Y + 15;
                   
                    // If shots run out during the run, it stops without spending a loop, and the
                    // ammo check below raises ammoError.
                    if(ammoAvailable < 1)
                    {
                        fireOrdered = false;
                        followStartDials = true;
                        movePossible = true;
                        loopX = loopIndex;
                        loopY = loopIndexY;
                        targetPosX = 0;
                        targetPosY = 0;
                        displayNum = loopIndex;
                        displayNumY = loopIndexY;
                    }
                }
                // After 200 ms the shot is counted: one shot is spent and loopX moves on.
                // targetPosX is not touched here, so the box stays on the old cell until the next
                // aiming window.
                if (shotTime.Elapsed.Milliseconds >= 200)
                {
                    strongHit = false;
                    Sound.PlayShot();
                    movePossible = false;
                    loopX += increaseNum;

                    // An increment of 0 would never move loopX or loopY, so these cases end the run at
                    // once. Because && binds tighter than ||, this reads: (no row step and the
                    // column finished) or (both steps zero).
                    if (increaseNumY == 0 && loopX >= loopXmax ||increaseNum ==0 && increaseNumY ==0)
                    {
                        strongHit = false;
                     
                        fireOrdered = false;
                        followStartDials = true;
                        loopX = loopIndex;
                        loopY = loopIndexY;
                        targetPosX = array_maxX;
                        targetPosY = array_maxY;
                        displayNum = loopIndex;
                        displayNumY = loopIndexY;
                        movePossible = true;
                        loopAmmo--;
                    }
                    if (increaseNum == 0)
                    {
                        strongHit = false;
                        loopY += increaseNumY;
                        
                    }

                    resetPressed = false;
                    // From the first counted shot on, the start dials stop pulling loopX and loopY
                    // back.
                    followStartDials = false;
                    ammoAvailable--;
                    shotTime.Stop();
                    shotTime.Reset();
                    
                }

                // Runs on the frame the run ends. It counts the run and judges it by whether the
                // set is now clear, which Logging writes for the loop levels; sets falls only for
                // a clearing run.
                if (!fireOrdered)
                {
                    shots ++;
                    if (enemyDisplay == 0)
                    {
                        correct = true;
                        sets--;
                    }
                    else if(enemyDisplay !=0)
                    {
                        correct = false;
                    }
                    Logging();
                }
            }

            // Checked every frame, so the flag stays raised until a reload or reset clears it.
            if (ammoAvailable <= 0 || loopAmmo <= 0)
            {
                ammoError = true;
            }



            // Reset toggles the reset prompt on release. Closing the prompt resets errorTime, so
            // the next prompt again forces the panel open for a second.
            if (mouseBox.Intersects(resetBox) && current_mouse.LeftButton == ButtonState.Pressed)
            {
                resetPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                if (resetPressed)
                {
                    if (resetRun)
                    {
                        Sound.Play("QUICKCL");
                        resetRun = false;
                        resetPressed = false;
                        errorTime.Reset();

                    }
                    else if (!resetRun)
                    {
                        Sound.Play("QUICKCL");
                        resetRun = true;
                        resetPressed = false;
                    }
                }

            }

            // One-off setup for the first level 5 set; bunnyDeclare raises level5SetupPending only on its
            // first run. Ammo equals the number of pattern entries. Of two entries on the same
            // cell, the earlier is marked cured (1) and the later strong (2). The cell then shows
            // one bunny that needs two hits, and the ammo covers both. Two loops are allowed.
            if (level5SetupPending)
            {

                ammoAvailable = numEnemies;

                for (int x = 0; x < bunnyHit.Length; x++)
                {

                    bunnyHit[x] = 0;

                }

                for (int x = 0; x < numEnemies; x++)
                {
                    for (int y = 0; y < x; y++)
                    {
                        if (bunnyY[x] == bunnyY[y] && bunnyX[x] == bunnyX[y])
                        {
                            bunnyHit[y] = 1;
                            bunnyHit[x] = 2;
                        }
                    }
                }
                loopAmmo = 2;
                errorTime.Reset();
                imovePossible = true;
                ammoError = false;
                tryAgain = false;
                for (int x = 0; x < array_maxX; x++)
                {
                    for (int y = 0; y < array_maxY; y++)
                    {
                        missed[x, y] = false;

                    }

                }
                

                level5SetupPending = false;


            }




            // The whole loop head is drawn in navy, then the same text without the number is drawn
            // in red over it, so only loopXmax stays navy. The spaces leave room for displayNum
            // and increaseNum, drawn next.
            sprites.DrawString(_font, "for (c =      ; c <" + loopXmax, new Vector2(fireButton1x - 100, fireButton2y + 5), Color.Navy);
            sprites.DrawString(_font, "for (c =      ; c <", new Vector2(fireButton1x - 100, fireButton2y + 5), Color.Red);
            sprites.DrawString(_font, "                        ; c+=     )", new Vector2(fireButton1x - 100, fireButton2y + 5), Color.Red);

            sprites.DrawString(_font, Convert.ToString(displayNum), new Vector2(fireButton1x - 15, fireButton1y + 5), Color.Navy);
            sprites.DrawString(_font, Convert.ToString(increaseNum), new Vector2(fireButton2x - 15, fireButton2y + 5), Color.Navy);

                if (level > 2)
                {
                    // Same layering for the r loop, with loopYmax left in violet.
                    sprites.DrawString(_font, "for (r =      ; r < " + loopYmax, new Vector2(fireButton3x - 100, fireButton3y + 5), Color.MediumVioletRed);
                    sprites.DrawString(_font, "for (r =      ; r <       ; r+=      )", new Vector2(fireButton3x - 100, fireButton3y + 5), Color.Red);
                    
                    sprites.DrawString(_font, Convert.ToString(displayNumY), new Vector2(fireButton3x - 15, fireButton3y + 5), Color.MediumVioletRed);
                    sprites.DrawString(_font, Convert.ToString(increaseNumY), new Vector2(fireButton4x - 15, fireButton4y + 5), Color.MediumVioletRed);
                }

        // Pixel target at 75 px per cell from hitDefault. With ten columns on an 800 px view,
        // hitDefault.X is 43 and cell c starts at 30 + 74c. The box therefore starts 13 + c px
        // into its cell: 22 px for c = 9.
        target.X = hitDefault.X + 75 * targetPosX;
        target.Y = hitDefault.Y + 75 * targetPosY;

            fireSector = new BoundingBox(new Vector3(target.X, target.Y, 0), new Vector3(target.X + 15, target.Y + 15, 0));
            
            sprites.Draw(loopButton, loopButtonRect, Color.White);



        }
        /// <summary>
        /// Draws the cursor image with its corner 15 px up and left of the pointer.
        /// </summary>
        private void mouse()
        {
            Vector2 mousePos = new Vector2(mouseX - 15, mouseY - 15);
            
            sprites.Draw(mouseimg, mousePos, Color.White);

        }
        /// <summary>
        /// Drives the sliding instruction panel: its raise/lower button, Go On and Go Back paging,
        /// and the reset, reload and try-again buttons shown on it. It then calls instructions() to
        /// choose this frame's texts, which it draws last.
        /// </summary>
        private void fireOrders(GameTime gameTime)
        {
            Sound.Update();
            // Box of the button that raises and lowers the panel.
            fireOrderBox = new BoundingBox(new Vector3(568, 414, 0), new Vector3(665, 449, 0));
            float elapsed = (150 * gameTime.ElapsedGameTime.Milliseconds) / (1000f);
            float move = lineSpeed * elapsed;

            // The panel's top is at 410 when lowered. When raised, it moves 6 px per frame
            // (lineSpeed + 5) while above 120; from 410 that takes 49 frames and stops at 116.
            fireRectPosY = 410 + moveFBoxY;
            int maxFRectPosY = 120;
            int minFRectPosY = 413;

            // Two toggles share one hit box. The first arms only while the panel is open and
            // closes it on release; the second arms only while it is closed and opens it. The
            // release that closes it in the first block finds openPanelPressed unarmed, so the second
            // block cannot reopen it in the same frame.
            if (mouseBox.Intersects(fireOrderBox) && current_mouse.LeftButton == ButtonState.Pressed && panelOpen == true)
            {
                closePanelPressed = true;
                old = current_mouse;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released && panelOpen == true)
            {
                //Position
                if (closePanelPressed)
                {
                    panelOpen = false;
                }
                closePanelPressed = false;
            }

            if (mouseBox.Intersects(fireOrderBox) && current_mouse.LeftButton == ButtonState.Pressed && panelOpen == false)
            {
                openPanelPressed = true;
                old = current_mouse;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released && panelOpen == false)
            {
                //Position
                if (openPanelPressed)
                {
                    panelOpen = true;
                }
                openPanelPressed = false;
            }
                if (panelOpen)
                {

                    if (fireRectPosY > maxFRectPosY)
                    {
                        moveFBoxY -= (lineSpeed + 5);
                    }

                }
		// When lowered, it moves back 6 px per frame until it reaches 413 or more.
		if(!panelOpen)
                {
                    if (fireRectPosY < minFRectPosY)
                    {
                        moveFBoxY += (lineSpeed + 5);
                    }
                }

            //for instructionSequence keeping track, and fireRectPosY limits
            if (mouseBox.Intersects(GoOnBox) && current_mouse.LeftButton == ButtonState.Pressed && panelOpen == true)
            {
                goOnPressed = true;
                old = current_mouse;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released && panelOpen == true)
            {
                //Position
                if (goOnPressed)
                {
                    // Go On has no upper limit; each level's pages decide what a step shows and
                    // when it goes back.
                    Sound.Play("QUICKCL");
                    instructionSequence++;
                    previousSequence++;
                   
                }
                goOnPressed = false;
            }

            if (mouseBox.Intersects(GoBackBox) && current_mouse.LeftButton == ButtonState.Pressed && panelOpen == true)
            {
                goBackPressed = true;
                old = current_mouse;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released && panelOpen == true)
            {
                //Position
                if (goBackPressed)
                {
                    Sound.Play("QUICKCL");
                    // Go Back stops at page 1.
                    instructionSequence--;
                    previousSequence--;
                    if (instructionSequence <= 0)
                    {
                        instructionSequence = 1;
                        previousSequence = 1;
                    }
                   
                }
                goBackPressed = false;
            }

            // Panel is 300x293 at x 382 and slides with fireRectPosY.
            Rectangle fireOrderRect = new Rectangle(382, fireRectPosY, 300, 293);
            sprites.Draw(fireorder, fireOrderRect, Color.White);


            // The boxes built here are the ones the click tests above use on the next frame.
            if (GoOnVisible)
            {
                GoOnBox = new BoundingBox(new Vector3(fireOrderRect.Right - goOn.Width, fireOrderRect.Bottom - goOn.Height, 0), new Vector3(fireOrderRect.Right, fireOrderRect.Bottom, 0));
                sprites.Draw(goOn, new Vector2(fireOrderRect.Right - goOn.Width, fireOrderRect.Bottom - goOn.Height), Color.White);
                // goOn shows goOn1 until 750 ms and goOn2 until 1500 ms, then the stopwatch starts
                // over. Pages that stop the flash set goOn back to goOn1.
                if (goOnFlash)
                {
                    goOnFlashTime.Start();
                    if (goOnFlashTime.Elapsed.TotalMilliseconds < 750)
                    {
                        goOn = goOn1;
                    }
                    if (goOnFlashTime.Elapsed.TotalMilliseconds > 750)
                    {
                        goOn = goOn2;
                    }
                    if (goOnFlashTime.Elapsed.TotalMilliseconds > 1500)
                    {
                        goOnFlashTime.Stop();
                        goOnFlashTime.Reset();
                    }
                }
            }
            if (GoBackVisible)
            {
                GoBackBox = new BoundingBox(new Vector3(fireOrderRect.Left, fireOrderRect.Bottom - goBack.Height, 0), new Vector3(fireOrderRect.Left + goBack.Width, fireOrderRect.Bottom, 0));
                sprites.Draw(goBack, new Vector2(fireOrderRect.Left, fireOrderRect.Bottom - goOn.Height), Color.White);
            }
            // Hidden buttons get a zero-size box off screen so clicks cannot reach them.
            if (!GoOnVisible)
            {
                GoOnBox = new BoundingBox(new Vector3(-100, -100, 0), new Vector3(-100, -100, 0));
            }
            if (!GoBackVisible)
            {
                GoBackBox = new BoundingBox(new Vector3(-100, -100, 0), new Vector3(-100, -100, 0));
            }

          //restart level button
            if (resetRun)
            {
                // With the reset prompt open, the hint arrows and side texts are cleared so
                // errors() shows only the prompt, and imovePossible locks the console.
                tryAgain = false;
                instructionArrow = false;
                instructionArrow2 = false;
                instructionArrow3 = false;
                instructionArrow4 = false;
                instructionArrow5 = false;
                text3 = " ";
                text2 = " ";
                Rectangle reloadRect = new Rectangle(475, fireRectPosY + 255, 100, 35);
                sprites.Draw(reloadButton, reloadRect, Color.White);
                BoundingBox reloadButtonBox = new BoundingBox(new Vector3(464,fireRectPosY + 255,0), new Vector3(564,fireRectPosY + 290,0));

                Rectangle resetRect = new Rectangle(475, fireRectPosY + 140, 100, 35);
                sprites.Draw(resetButton, resetRect, Color.White);
                BoundingBox resetButtonBox = new BoundingBox(new Vector3(464, fireRectPosY + 140, 0), new Vector3(564, fireRectPosY + 175, 0));

                imovePossible = false;
                if (mouseBox.Intersects(resetButtonBox) && current_mouse.LeftButton == ButtonState.Pressed && panelOpen)
                {
                    
                    // Reset acts on press. Loop levels go back to set 1 with new bunnies through
                    // loopReset and bunnyDeclare; single-shot levels rebuild through reset().
                    // Either way a marker goes to the log, the header is rewritten and the
                    // activity timer restarts.
                    fireOrdered = false;
                    if (loopFire)
                    {
                        loopReset();
                        Sound.Play("QUICKCL");
                        loopRun = 0;
                        bunnyDeclare();
                        tw.WriteLine("\n");
                        tw.WriteLine("***************************User RESET!***************************");
                        initialWrite = false;
                        activityTime.Restart();
                        
                        
                    }

                    else if (!loopFire)
                    {
                        reset();
                        tw.WriteLine("\n");
                        tw.WriteLine("***************************User RESET!***************************");
                        initialWrite = false;
                        activityTime.Restart();
                    }
                    sets = 3;
                    errorTime.Reset();
                    resetRun = false;
                }

            if (mouseBox.Intersects(reloadButtonBox) && current_mouse.LeftButton == ButtonState.Pressed && panelOpen)
            {
                // Reload keeps the same bunnies: shots go back to one per entry, hits and misses
                // are cleared, and one resupply is counted against the score. Level 5 re-marks
                // shared cells as bunnyDeclare does and gets two loops; lower levels get one.
                fireOrdered = false;
                resetRun = false;
                Sound.Play("QUICKCL");
                ammoAvailable = numEnemies;
                enemyCount = numEnemies;
                numResets++;

                if (level < 5)
                {
                    for (int x = 0; x < bunnyHit.Length; x++)
                    {

                        bunnyHit[x] = 0;

                    }
                    loopAmmo = 1;
                    imovePossible = true;
                    resetRun = false;
                }
                else if (level >= 5)
                {
                    for (int x = 0; x < bunnyHit.Length; x++)
                    {

                        bunnyHit[x] = 0;

                    }

                    for (int x = 0; x < numEnemies; x++)
                    {
                        for (int y = 0; y < x; y++)
                        {
                            if (bunnyY[x] == bunnyY[y] && bunnyX[x] == bunnyX[y])
                            {
                                bunnyHit[y] = 1;
                                bunnyHit[x] = 2;
                            }
                        }
                    }
                    imovePossible = true;
                    loopAmmo = 2;

                    shots = 0;
                  
                    
                }
                tw.WriteLine("***************************User Reload!***************************");

                errorTime.Reset();
                imovePossible = true;
                ammoError = false;
                tryAgain = false;
                for (int x = 0; x < array_maxX; x++)
                {
                    for (int y = 0; y < array_maxY; y++)
                    {
                        missed[x, y] = false;

                    }

                }
            }
            }

            // Reload button shown after an ammo error, with the same refill as in the reset
            // prompt; it also zeroes shots, which level 5's log counts.
            if (tryAgain)
            {

                Rectangle existingRect = new Rectangle(475, fireRectPosY+ 240, 100, 35);
                sprites.Draw(reloadButton, existingRect, Color.White);
                BoundingBox existingButtonBox = new BoundingBox(new Vector3(464, fireRectPosY + 240, 0), new Vector3(564, fireRectPosY + 275, 0));

                imovePossible = false;
                if (mouseBox.Intersects(existingButtonBox) && current_mouse.LeftButton == ButtonState.Pressed && panelOpen)
                {

                    Sound.Play("QUICKCL");
                    ammoAvailable = numEnemies;
                    enemyCount = numEnemies;
                    numResets++;

                    if (level < 5)
                    {
                        for (int x = 0; x < bunnyHit.Length; x++)
                        {

                            bunnyHit[x] = 0;

                        }
                        loopAmmo = 1;
                    }
                    else if (level >= 5)
                    {
                        for (int x = 0; x < bunnyHit.Length; x++)
                        {

                            bunnyHit[x] = 0;

                        }

                        for (int x = 0; x < numEnemies; x++)
                        {
                            for (int y = 0; y < x; y++)
                            {
                                if (bunnyY[x] == bunnyY[y] && bunnyX[x] == bunnyX[y])
                                {
                                    bunnyHit[y] = 1;
                                    bunnyHit[x] = 2;
                                }
                            }
                        }

                        loopAmmo = 2;
                    }
                    errorTime.Reset();
                    imovePossible = true;
                    ammoError = false;
                    tryAgain = false;
                    for (int x = 0; x < array_maxX; x++)
                    {
                        for (int y = 0; y < array_maxY; y++)
                        {
                            missed[x, y] = false;

                        }

                    }
                    tw.WriteLine("***************************User Reload!***************************");
                    shots = 0;
                }

            }


            // Try-again button after an array-size error. It clears the error and unlocks the
            // console, with no change to ammo or bunnies, and it needs no open panel.
            if (tryAgainBunny)
            {

                Rectangle tryAgainRect = new Rectangle(475, fireRectPosY + 240, 100, 35);
                sprites.Draw(tryAgainButton, tryAgainRect, Color.White);
                BoundingBox tryAgainButtonBox = new BoundingBox(new Vector3(464, fireRectPosY + 240, 0), new Vector3(564, fireRectPosY + 275, 0));

                imovePossible = false;
                if (mouseBox.Intersects(tryAgainButtonBox) && current_mouse.LeftButton == ButtonState.Pressed)
                {
                    Sound.Play("QUICKCL");
                    imovePossible = true;
                    bunnyError = false;
                    tryAgainBunny = false;
                    errorTime.Reset();
                }
            }
            // instructions() runs before the texts are drawn, so this frame's page shows.
            instructions();
            // text2 is drawn red only once the start screen is left.
            if(level >0) sprites.DrawString(_font, text2, new Vector2(fireOrderRect.Left + 10, fireOrderRect.Top + 25), Color.Red);
            sprites.DrawString(_font, text3, new Vector2(fireOrderRect.Left + 10, fireOrderRect.Top + 25), Color.Blue);
            sprites.DrawString(_font, text, new Vector2(fireOrderRect.Left + 10, fireOrderRect.Top + 25), textColor);

        }

        /// <summary>
        /// Rebuilds a Bunny for every entry each frame and registers hits from fireSector while a
        /// shot is in progress. It also recounts enemyDisplay, keeps levels 1 and 3 free of shared
        /// cells, and recomputes allIn.
        /// </summary>
        private void drawBunnies()
        {
            enemyDisplay = numEnemies;
            
            int enemyRightSide = 0;
            int enemyBottom = 0;
            for (int idx = 0; idx < numEnemies; idx++)
            {
                // Each Bunny gets the shared pixel tables and is drawn once before its hit state
                // is set, then again after.
                bunnyArray[idx] = new Bunny(bunnyX[idx], bunnyY[idx], "bad", enemyXcoord, enemyYcoord, content);
                bunnyArray[idx].Draw(sprites, enemyXcoord, enemyYcoord);

                // A hit turns state 0 into 1 (cured). A strong entry (2) hit while strongHit is
                // false drops to 0 and sets strongHit, so its cell needs a later hit. strongHit is
                // whatever the last fire step left.
                if (fireSector.Intersects(bunnyArray[idx].bunnyBox) && fireOrdered)
                {
                    if (bunnyHit[idx] == 0 && (!strongHit)) bunnyHit[idx] = 1;
                    if (bunnyHit[idx] == 0 && (strongHit))
                    {
                        bunnyHit[idx] = 1;
                        strongHit = false;
                    }
                    if (bunnyHit[idx] == 2 && (!strongHit))
                    {
                        strongHit = true;
                        bunnyHit[idx] = 0;
                    }

                }

                // Only cured entries lower enemyDisplay.
                if (bunnyHit[idx] < 1)
                {
                    bunnyArray[idx].bunnyHit = 0;
                    bunnyArray[idx].Draw(sprites, enemyXcoord, enemyYcoord);


                }
                else if (bunnyHit[idx] == 2)
                {
                    bunnyArray[idx].bunnyHit = 2;
                    bunnyArray[idx].Draw(sprites, enemyXcoord, enemyYcoord);

                }

                else if (bunnyHit[idx] == 1)
                {
                    bunnyArray[idx].bunnyHit = 1;
                    bunnyArray[idx].Draw(sprites, enemyXcoord, enemyYcoord);
                    enemyDisplay--;

                }
            }

            // Levels 1 and 3 place bunnies at random, so two entries may share a cell; when they
            // do, the earlier one is re-rolled. Setting idx to 1 ends the inner loop, and the
            // outer loop resumes at index 2; a pair still sharing a cell is found on the next
            // frame. At level 1, runLevelSettings puts every row back to 0 each frame.
            if (level == 1 || level == 3)
            {
                for (int idx = 1; idx < numEnemies; idx++)
                {
                    for (int x = 0; x < idx; x++)
                    {
                        if (bunnyY[idx] == bunnyY[x] && bunnyX[idx] == bunnyX[x])
                        {
                            bunnyY[x] = X.Next(5);
                            bunnyX[x] = X.Next(10);
                            idx = 1;
                            minXbunny = 10;

                        }


                    }
                }
            }
            // An entry fits if the declared array, centered in the ten-column frame, reaches its
            // column and the array has its row. Column 2 needs (5 - 2) * 2 = 6 columns, which span
            // frame columns 2 to 7; column 7 also needs (7 - 4) * 2 = 6.
            for (int idx = 0; idx < numEnemies; idx++)
            {
                if (bunnyX[idx] <= 4)
                {
                    int enemyReach = (5 - bunnyX[idx]) * 2;
                    if (enemyReach <= array_maxX) enemyRightSide++;
                }
                if (bunnyX[idx] > 4)
                {
                    int enemyReach = (bunnyX[idx] - 4) * 2;
                    if (array_maxX >= enemyReach) enemyRightSide++;
                }

                if (bunnyY[idx] < array_maxY)
                {
                    enemyBottom++;
                }
            }
            if (enemyRightSide == numEnemies && enemyBottom == numEnemies)
            {
                allIn = true;

            }
            else if (enemyRightSide != numEnemies || enemyBottom != numEnemies)
            {
                allIn = false;

            }
        }

        /// <summary>
        /// Lays out a new set for the current level and sets its ammo. Levels 2 and 4 write entries
        /// from index bunny without resetting it, and level 4 adds to enemies, so callers zero both
        /// first, as reset() and loopReset() do. Levels 1 and 5 call loopReset themselves, and
        /// level 0 lays out nothing.
        /// </summary>
        private void bunnyDeclare()
        {
            if (level == 1)
            {
                // loopReset zeroes numEnemies, so the count is set again after it.
                numEnemies = 5;
                loopReset();
                numEnemies = 5;
                // Ten shots and ten loops for five bunnies.
                ammoAvailable = 10;
                loopAmmo = 10;
                enemyCount = numEnemies;
                for (int i = 0; i < numEnemies; i++)
                {
                    bunnyX[i] = X.Next(10);
                    bunnyY[i] = 0;
                }
                randomCured = X.Next(numEnemies);
            }

            if (level == 2)
            {
                instructionArrow = false;
                array_maxY = 1;
                array_maxX = 10;
                    // Step is 1..4: a 0 is redrawn once from 0..3, then forced to 1. Start is
                    // 0..2.
                    xIncrease = X.Next(5);
                    xStart = X.Next(3);
               
                 
                    if (xIncrease == 0)
                    {
                        xIncrease = X.Next(4);
                        if (xIncrease == 0)
                        {
                            xIncrease = 1;
                        }
                    }
                // Counts the cells xStart, xStart + xIncrease, ... below 10. Start 1 and step 3
                // give 1, 4 and 7: three bunnies, so three shots and one loop.
                enemies = 0;
                

                //Determines the number of bunnies
                for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                {
                    enemies++;
                }

                
                numEnemies = enemies;

                for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                {


                    bunnyX[bunny] = idx;
                    bunnyY[bunny] = 0;

                    bunny++;

                }

                ammoAvailable = numEnemies;
                loopAmmo = 1;


                
                // Drawn below the sum of the stage counts; Random.Next returns 0 when that sum is
                // 0.
                randomCured = X.Next(stage0enemies + stage1enemies + stage2enemies);

                for (int idx = 0; idx < numEnemies; idx++)
                {
                    // maxXbunny only rises here; loopReset sets it back to 0.
                    if (bunnyX[idx] >= maxXbunny) maxXbunny = bunnyX[idx];
                   
                    

                }
            }


            if (level == 3)
            {
                // Ten random cells anywhere in the 10x5 frame, with two spare shots; the player
                // sizes the array.
                numEnemies = 10;
                ammoAvailable = numEnemies + 2;
                enemyCount = numEnemies;
                for (int i = 0; i < numEnemies; i++)
                {
                    bunnyX[i] = X.Next(10);
                    bunnyY[i] = X.Next(5);
                }
                randomCured = X.Next(numEnemies);
            }

            if (level == 4)
            {
                // Fixed 10x5 array. Column step is 1..4 (0 becomes 1, so 1 is drawn twice as
                // often) and start is 0..3; row start is 0..1 and row step 1..3.
                array_maxY = 5;
                array_maxX = 10;
                
                xIncrease = X.Next(5);
                if (xIncrease == 0)
                {
                    xIncrease = 1;
                }
                xStart = X.Next(4);

                yStart = X.Next(2);
                yIncrease = X.Next(4);

                if (yIncrease == 0)
                {
                    yIncrease = 1;
                }
                //Determines the number of bunnies
                for (int idy = yStart; idy < array_maxY; idy += yIncrease)
                {
                    for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                    {
                        enemies++;
                    }
                }

                
                // enemies is not cleared in this branch. With it at 0 on entry, rows 0, 2, 4 and
                // columns 1, 5, 9 give nine bunnies and nine shots.
                numEnemies = enemies;
                ammoAvailable = numEnemies;
                loopAmmo = 1;

                
                for (int idy = yStart; idy < array_maxY; idy += yIncrease)
                {
                    for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                    {

                        bunnyX[bunny] = idx;
                        bunnyY[bunny] = idy;

                        bunny++;

                    }
                }
                randomCured = X.Next(stage0enemies+stage1enemies+stage2enemies);
            }

            // Two independent patterns on the 10x5 array, the second appended after the first; row
            // starts go up to 3 here. numEnemies, and so the ammo, counts entries, so a cell in
            // both patterns takes two shots.
            if (level == 5)
            {
                loopReset();
                array_maxY = 5;
                array_maxX = 10;
                xIncrease = X.Next(5);
                if (xIncrease == 0)
                {
                    xIncrease = 1;
                }
                xStart = X.Next(4);
                

                yStart = X.Next(4);
                yIncrease = X.Next(4);

                if (yIncrease == 0)
                {
                    yIncrease = 1;
                }
                //Determines the number of bunnies
                for (int idy = yStart; idy < array_maxY; idy += yIncrease)
                {
                    for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                    {
                        enemies++;
                    }
                }

               
                numEnemies = enemies;

                for (int idy = yStart; idy < array_maxY; idy += yIncrease)
                {

                    for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                    {

                        bunnyX[bunny] = idx;
                        bunnyY[bunny] = idy;

                        bunny++;

                    }
                }
                // The first pattern is saved here because xStart and the others are redrawn for
                // the second.
                logXstart = xStart;
                logXincrease = xIncrease;
                logYstart = yStart;
                logYincrease = yIncrease;



                xIncrease = X.Next(5);
                if (xIncrease == 0)
                {
                    xIncrease = 1;
                }
                xStart = X.Next(4);


                yStart = X.Next(4);
                yIncrease = X.Next(4);

                if (yIncrease == 0)
                {
                    yIncrease = 1;
                }
                // enemies2 is zeroed here, since only this branch uses it.
                enemies2 = 0;
                //Determines the number of bunnies
                for (int idy = yStart; idy < array_maxY; idy += yIncrease)
                {
                    for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                    {
                        enemies2++;
                    }
                }


                numEnemies = enemies2 + enemies;

                ammoAvailable = numEnemies;
                loopAmmo = 2;


                for (int idy = yStart; idy < array_maxY; idy += yIncrease)
                {

                    for (int idx = xStart; idx < array_maxX; idx += xIncrease)
                    {

                        bunnyX[bunny] = idx;
                        bunnyY[bunny] = idy;

                        bunny++;

                    }
                }

                logXstart2 = xStart;
                logXincrease2 = xIncrease;
                logYstart2 = yStart;
                logYincrease2 = yIncrease;


                // Same shared-cell marking as the one-off level 5 setup in loopFireTrue.
                for (int idx = 0; idx < numEnemies; idx++)
                {
                    for (int idy = 0; idy < idx; idy++)
                    {
                        if (bunnyY[idx] == bunnyY[idy] && bunnyX[idx] == bunnyX[idy])
                        {
                            bunnyHit[idy] = 1;
                            bunnyHit[idx] = 2;
                        }


                    }
                }
                // firstRun limits the Draw-side setup (level5SetupPending) to the first level 5 set of the
                // session.
                if (firstRun)
                {
                    level5SetupPending = true;
                    firstRun = false;
                }
                randomCured = X.Next(stage0enemies + stage1enemies + stage2enemies);

            }


        }

        /// <summary>
        /// Single-shot console, used whenever loop mode is off. It draws the c index dial (and from
        /// level 2 the r dial) and fires one shot at (targetPosX, targetPosY) for one shot of ammo.
        /// It then shows the explosion for 750 ms and logs the shot.
        /// </summary>
        private void firePositioning()
        {
            loopButtonRect = new Rectangle(395, 430, 110, 35);
            loopButtonBox = new BoundingBox(new Vector3(395, 430, 0), new Vector3(505, 540, 0));
            loopButton = loopButtonStandard;
            BoundingBox mouseBox = new BoundingBox(new Vector3(mouseX - 1, mouseY - 1, 0), new Vector3(mouseX + 1, mouseY + 1, 0));

            // Index dials sit 45 px below controls' size dials on the same columns. On 800x600,
            // fireButton2 is at x 534 and fireButton1 at 584, with y at 450 + fireControl.Height /
            // 3.
            fireButton2x = resolutionWidth - (resolutionWidth / 3);
            fireButton2y = resolutionHeight - ((resolutionHeight / 3) - 50) + (fireControl.Height / 3);

            fireButton1x = fireButton2x + 50;
            fireButton1y = fireButton2y;


            fireButton1Rect = new Rectangle(fireButton1x, fireButton1y, 20, 30);


            sprites.Draw(dial1Button, fireButton1Rect, Color.White);

            BoundingBox fireOrderBox = new BoundingBox(new Vector3(272, 449, 0), new Vector3(347, 470, 0));
            resetBox = new BoundingBox(new Vector3(272, 484, 0), new Vector3(347, 506, 0));
            
         
         
            //Box drawn for fire button 1
            BoundingBox fireButton1SliderBox1 = new BoundingBox(new Vector3(fireButton1x, fireButton1y, 0), new Vector3(fireButton1x + 20, fireButton1y + 14, 0));
            BoundingBox fireButton1SliderBox2 = new BoundingBox(new Vector3(fireButton1x, fireButton1y + 15, 0), new Vector3(fireButton1x + 20, fireButton1y + 30, 0));
            
            if (level > 1)
            {
                fireButton2Rect = new Rectangle(fireButton2x, fireButton2y, 20, 30);

                sprites.Draw(dial2Button, fireButton2Rect, Color.White);

            //Box drawn for fire button 2
                BoundingBox fireButton2SliderBox1 = new BoundingBox(new Vector3(fireButton2x, fireButton2y, 0), new Vector3(fireButton2x + 20, fireButton2y + 14, 0));
                BoundingBox fireButton2SliderBox2 = new BoundingBox(new Vector3(fireButton2x, fireButton2y + 15, 0), new Vector3(fireButton2x + 20, fireButton2y + 30, 0));

                //move right and up

                if (mouseBox.Intersects(fireButton2SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    fireButton2UpPressed = true;
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released)
                {
                    //Position
                    if (fireButton2UpPressed)
                    {
                        // The row index stays below array_maxY.
                        if (movePossible) targetPosY++;
                        if (targetPosY < array_maxY && targetPosY > 0) Sound.PlayTurn();
                        if (targetPosY >= array_maxY)
                        {
                            Sound.Play("TICK");
                            targetPosY--;
                        }
                        fireButton2UpPressed = false;
                    }

                }

                //move left and down

                if (mouseBox.Intersects(fireButton2SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    fireButton2DownPressed = true;
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released)
                {
                    //Position
                    if (fireButton2DownPressed)
                    {
                        if (movePossible) targetPosY--;
                        if (targetPosY <= 0)
                        {
                            targetPosY = 0;
                            Sound.Play("TICK");
                        }
                        if (targetPosY < array_maxY && targetPosY > 0) Sound.PlayTurn();
                        
                        fireButton2DownPressed = false;
                    }

                }
            }
            if (mouseBox.Intersects(fireButton1SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton1UpPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton1UpPressed)
                {
                    // The column index stays below array_maxX.
                    if (movePossible) targetPosX++;
                    if (targetPosX < array_maxX && targetPosX > 0) Sound.PlayTurn();
                    if (targetPosX >= array_maxX)
                    {
                        Sound.Play("TICK");
                        targetPosX--;
                    }
                    fireButton1UpPressed = false;
                }

            }

            
            if (mouseBox.Intersects(fireButton1SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                fireButton1DownPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                //Position
                if (fireButton1DownPressed)
                {
                    if (movePossible) targetPosX--;
                    if (targetPosX <= 0)
                    {
                        targetPosX = 0;
                        Sound.Play("TICK");
                    }
                    if (targetPosX < array_maxX && targetPosX > 0) Sound.PlayTurn();
                    fireButton1DownPressed = false;
                }

            }

            if (mouseBox.Intersects(fireOrderBox) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
            {
                firePressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                if (firePressed)
                {
                    // The shot is paid for at once and lasts while shotTime is under 750 ms.
                    if (allIn && ammoAvailable > 0)
                    {
                        Sound.PlayImplosion();
                        fireOrdered = true;
                        ammoAvailable--;
                        shotTime.Start();
                        movePossible = false;
                        firePressed = false;
                    }
                    if (!allIn)
                    {
                        bunnyError = true;
                    }
                    if (ammoAvailable <= 0)
                    {
                        ammoError = true;
                    }
                }
                firePressed = false;
            }

          //restart level button

            if (mouseBox.Intersects(resetBox) && current_mouse.LeftButton == ButtonState.Pressed)
            {
                resetPressed = true;
                current_mouse = Mouse.GetState();
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                if (resetPressed)
                {
                    // Same reset-prompt toggle as in loop mode, without the click sound.
                    if (resetRun)
                    {
                        resetRun = false;
                        resetPressed = false;

                    }
                    else if (!resetRun)
                    {
                        resetRun = true;
                        resetPressed = false;
                    }
                }

            }

            // The array may shrink after an index is set. The size dials change by one per click,
            // so stepping back one per frame keeps the index inside.
            if (targetPosX >= array_maxX) targetPosX --;
            if (targetPosX < 0) targetPosX = 0;
            if (targetPosY >= array_maxY) targetPosY--;
            if (targetPosY < 0) targetPosY = 0;
            if (level == 1)
            {
                sprites.DrawString(_font, "fire_on ", new Vector2(fireButton1x - 100, fireButton1y + 5), Color.Red);
                sprites.DrawString(_font, Convert.ToString(targetPosX), new Vector2(fireButton1x - 15, fireButton1y + 5), Color.Navy);
                sprites.DrawString(_font, "[    ] = 1;", new Vector2(fireButton1x - 20, fireButton2y + 3), Color.Red);
            }
            if (level > 1)
            {

                // Shows fire_on[r][c] = 1, with the row on the left dial and the column on the
                // right.
                sprites.DrawString(_font, "fire_on ", new Vector2(fireButton2x - 100, fireButton2y + 5), Color.Red);
                sprites.DrawString(_font, Convert.ToString(targetPosX), new Vector2(fireButton1x - 15, fireButton1y + 5), Color.Navy);
                sprites.DrawString(_font, Convert.ToString(targetPosY), new Vector2(fireButton2x - 15, fireButton2y + 5), Color.MediumVioletRed);

                sprites.DrawString(_font, "[    ]", new Vector2(fireButton2x - 20, fireButton2y + 3), Color.Red);
                sprites.DrawString(_font, "[    ] = 1;", new Vector2(fireButton1x - 20, fireButton1y + 3), Color.Red);
            }
            // Same 75 px per cell mapping from hitDefault as in loop mode.
            target.X = hitDefault.X + 75 * targetPosX;
            target.Y = hitDefault.Y + 75 * targetPosY;

            fireSector = new BoundingBox(new Vector3(target.X, target.Y, 0), new Vector3(target.X + 15, target.Y + 15, 0));

           
    
         //fire, explosion, reset
         //fire

            if (fireOrdered)
            {
                
                // For the first 750 ms the explosion sits on the target. After that the shot ends,
                // movePossible is restored and Logging records the shot.
                if (shotTime.Elapsed.Milliseconds < 750)
                {
                    explosion.Position.X = target.X + 15;
                    explosion.Position.Y = target.Y + 15;
                }
                if (shotTime.Elapsed.Milliseconds >= 750)
                {
                    fireOrdered = false;
                    movePossible = true;

                    resetPressed = false;
                    Logging();
                    shotTime.Stop();
                    shotTime.Reset();
                }
            }
            sprites.Draw(loopButton, loopButtonRect, Color.White);
        }

        /// <summary>
        /// Appends one record per shot or loop run to the log. It writes a header the first time
        /// after initialWrite is cleared, then the timers, the player's statement and whether it
        /// counted. Levels 1 and 3 judge the shot here; loop levels keep the verdict loopFireTrue
        /// set.
        /// </summary>
        private void Logging()
        {
            if (level == 1 || level == 3)
            {
                // A shot counts as correct when it changed the remaining count since the last
                // logged shot. enemyCount holds that previous count; it is set to the set's count
                // whenever a set starts or is refilled.
                if (enemyDisplay == enemyCount)
                {
                    correct = false;
                }
                
                else if (enemyDisplay != enemyCount)
                {
                    correct = true;
                    enemyCount = enemyDisplay;
                }
                if (!initialWrite)
                {
                    tw.WriteLine("\n");
                    tw.WriteLine("\n");
                    tw.WriteLine("\n");
                    tw.WriteLine("New level or Activity!");
                    tw.WriteLine(DateTime.Now);
                    tw.WriteLine("Level: " + level);
                    tw.WriteLine("Task: " + activity);
                    tw.WriteLine("Array size: " + array_maxX);
                    for (int idx = 0; idx < numEnemies; idx++)
                    {
                        // Turns a frame column into an array index. array_maxX 6 is centered with
                        // (10 - 6) / 2 = 2 columns on each side, so frame column 2 is element 0.
                        int xposition2 = (bunnyArray[idx].bunnyX - (array_sizeX - array_maxX) / 2);
                        tw.WriteLine("Element " + idx + ": {y:" + bunnyArray[idx].bunnyY + ", " + "x:" + xposition2 + "}");

                    }
                    initialWrite = true;
                }


                    tw.WriteLine("\n");
                    tw.WriteLine("***********************************");
                    tw.WriteLine("\n\nUser Input at Time:");
                    tw.WriteLine("Overall time: " + overallTime.Elapsed);
                    tw.WriteLine("Level Time: " + levelTime.Elapsed);
                    tw.WriteLine("Time on Current Activity: " + activityTime.Elapsed);
                    tw.WriteLine("\n");
                    tw.WriteLine("User Input:");
                    // Single-shot levels log the target as fire_on[x][y].
                    tw.WriteLine("int fire_on[" + targetPosX + "][" + targetPosY + "];");

                    
                    tw.WriteLine("Correct Shot: "+ correct);
                    tw.WriteLine("Elements Remaining: " + enemyDisplay);

                    //If shot correct, print time to complete level
                    if (correct == true && enemyDisplay == 0)
                    {
                        tw.WriteLine("Time to complete activity: " + activityTime.Elapsed);
                    }
                }
                if (level == 2 || level == 4)
                {
                    if (!initialWrite)
                    {
                        tw.WriteLine("\n");
                        tw.WriteLine("\n");
                        tw.WriteLine("\n");
                        tw.WriteLine("New level or Activity!");
                        tw.WriteLine(DateTime.Now);

                        tw.WriteLine("Level: " + level);

                        tw.Write("Task: " + activity);
                        initialWrite = true;
                    }
                    tw.WriteLine("\n");
                    tw.WriteLine("***********************************");
                    tw.WriteLine("\n\nUser Input at Time:");
                    tw.WriteLine("Overall time: " + overallTime.Elapsed);
                    tw.WriteLine("Level Time: " + levelTime.Elapsed);
                    tw.WriteLine("Time on Current Activity: " + activityTime.Elapsed);
                    tw.WriteLine("\n");
                    tw.WriteLine("User Input:");
                    // Loop levels log the run as two for statements built from the dial values.
                    tw.WriteLine("for (int y = " + loopIndexY + "; y <= " + loopYmax + "; y += " + increaseNumY +";)");
                    tw.WriteLine("    for (int x = " + loopIndex + "; x <= " + loopXmax + "; x += " + increaseNum + ";)");

                    tw.WriteLine("Correct Loop: " + correct);
                    //If shot correct, print time to complete level
                    if (correct == true) tw.WriteLine("Time to complete activity: " + activityTime.Elapsed);
                    tw.WriteLine("Sets Remaining: " + sets);

                }

                //Only required for second loop as user is allowed to use two loops for level 5
                if (level == 5)
                {
                    if (!initialWrite)
                    {
                        tw.WriteLine("\n");
                        tw.WriteLine("\n");
                        tw.WriteLine("\n");
                        tw.WriteLine("New level or Activity!");
                        tw.WriteLine(DateTime.Now);

                        tw.WriteLine("Level: " + level);

                        tw.Write("Task: " + activity);
                        initialWrite = true;
                    }
                    tw.WriteLine("\n");
                    tw.WriteLine("***********************************");
                    tw.WriteLine("\n\nUser Input at Time:");
                    tw.WriteLine("Overall time: " + overallTime.Elapsed);
                    tw.WriteLine("Level Time: " + levelTime.Elapsed);
                    tw.WriteLine("Time on Current Activity: " + activityTime.Elapsed);
                    tw.WriteLine("\n");
                    tw.WriteLine("User Input:");
                    tw.WriteLine("for (int y = " + loopIndexY + "; y <= " + loopYmax + "; y += " + increaseNumY + ";)");
                    tw.WriteLine("    for (int x = " + loopIndex + "; x <= " + loopXmax + "; x += " + increaseNum + ";)");
                    // Level 5 needs two runs per set. The first run's record carries no verdict,
                    // and a correct verdict zeroes shots for the next set.
                    if (shots == 1)
                    {
                        tw.WriteLine("Correct Loops: N/A - Loop 1 of 2");
                    }
                    if (shots == 2)
                    {
                        tw.WriteLine("Correct Loops: " + correct);
                    }
                    
                    
                    //If shot correct, print time to complete level
                    if (correct == true)
                    {
                        tw.WriteLine("Time to complete activity: " + activityTime.Elapsed);
                        shots = 0;
                    }
                    tw.WriteLine("Sets Remaining: " + sets);
            }
            }
        /// <summary>
        /// Starts the current level over with a new set. It clears misses and hits, unlocks the
        /// console, shrinks the array to 1x1, returns the panel to page 1 and lays out new bunnies.
        /// </summary>
        private void reset()
        {

            // Misses are cleared over the current size before it shrinks, so every cell in use is
            // covered.
            for (int x = 0; x < array_maxX; x++)
            {

                for (int y = 0; y < array_maxY; y++)
                {

                    missed[x, y] = false;

                }

            }
            Sound.Play("QUICKCL");
            fireOrdered = false;
            movePossible = true;
            targetPosX = 0;
            targetPosY = 0;

            resetPressed = false;

           
            shotTime.Stop();
            shotTime.Reset();

            for (int i = 0; i < bunnyHit.Length; i++)
            {
                bunnyHit[i] = 0;
            }
            // bunnyDeclare writes from index bunny and adds to enemies, so both must be 0 before
            // the call below.
            bunny = 0;
            enemies = 0;
            bunnyError = false;
            ammoError = false;
            
            // The array drops to 1x1 before bunnyDeclare; levels 2, 4 and 5 set their own fixed
            // size there.
            array_maxX = 1;
            array_maxY = 1;
            instructionSequence = 1;
            bunnyDeclare();

            
        }
        /// <summary>
        /// Draws the console over the bottom third, swaps the cursor over the console and panel,
        /// and beeps on clicks while the console is locked. In single-shot mode it runs the two
        /// array-size dials and draws the declaration; in loop mode it only shows the declaration.
        /// </summary>
        private void controls()
        {
            BoundingBox mouseBox = new BoundingBox(new Vector3(mouseX - 1, mouseY - 1, 0), new Vector3(mouseX + 1, mouseY + 1, 0));
            //Fire control resize

            Rectangle screenRect = new Rectangle(0, resolutionHeight - (resolutionHeight / 3) + 7, resolutionWidth, resolutionHeight / 3);
            // Bottom third, from y 407 to 607 on a 600 px view, drawn over the lowered panel.
            sprites.Draw(fireControl, screenRect, Color.White);

            // Console area between x 105 and 695, plus the column above it where the panel slides.
            BoundingBox screenbox = new BoundingBox(new Vector3(105, resolutionHeight - (resolutionHeight / 3) + 7, 0), new Vector3(695, resolutionHeight, 0));
            BoundingBox enemybox = new BoundingBox(new Vector3(381, fireRectPosY, 0), new Vector3(680, resolutionHeight - (resolutionHeight / 3) + 7, 0));


            //change the mouse cursor image if pointer is in the control regions

            //mouse pointer change
            if (mouseBox.Intersects(screenbox) || mouseBox.Intersects(enemybox))
            {
                mouseimg = mouseimg2;

            }
            if (!mouseBox.Intersects(screenbox) && !mouseBox.Intersects(enemybox))
            {

                mouseimg = mouseimg1;

            }

            // Size dials at x 534 (rows) and 584 (columns), with y at 405 + fireControl.Height / 3
            // on 800x600.
            fireButton2x = resolutionWidth - (resolutionWidth / 3);
            fireButton2y = resolutionHeight - ((resolutionHeight / 3) - 5) + (fireControl.Height / 3);

            fireButton1x = fireButton2x + 50;
            fireButton1y = fireButton2y;
            // A press on the console while it is locked arms errorClick, and the release plays the
            // beep; clicks on the reset, panel and sound buttons are excluded.
            if (!movePossible && current_mouse.LeftButton == ButtonState.Pressed && mouseBox.Intersects(screenbox) &&
                                        !mouseBox.Intersects(resetBox) && !mouseBox.Intersects(fireOrderBox) && !mouseBox.Intersects(soundBox))
            {
                errorClick = true;
            }
            else if ( errorClick && current_mouse.LeftButton == ButtonState.Released
                && !mouseBox.Intersects(resetBox) && !mouseBox.Intersects(fireOrderBox) && !mouseBox.Intersects(soundBox))
            {

                Sound.Play("errorBeep2");
                errorClick = false;
            }
            


            if (!loopFire)
            {
                //fire button 1
                dialButton1Rect = new Rectangle(fireButton1x, fireButton1y, 20, 30);
                
                sprites.Draw(dial1Button, dialButton1Rect, Color.White);

      
                BoundingBox fireButton1SliderBox1 = new BoundingBox(new Vector3(fireButton1x, fireButton1y, 0), new Vector3(fireButton1x + 20, fireButton1y + 14, 0));
                BoundingBox fireButton1SliderBox2 = new BoundingBox(new Vector3(fireButton1x, fireButton1y + 15, 0), new Vector3(fireButton1x + 20, fireButton1y + 30, 0));
            // A size of 0 left by a down click is raised back to 1 here, on the next frame.
            if(array_maxX <= 0) array_maxX = 1;

            if(array_maxY <= 0) array_maxY = 1;


               //move right and up

                if (mouseBox.Intersects(fireButton1SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    sizeXUpPressed = true;
                    
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released && movePossible)
                {
                    //Position
                    if (sizeXUpPressed)
                    {
                       
                        if (movePossible)
                        {

                            // Columns go up to 10.
                            array_maxX++;
                            
                        }
                        if (array_maxX > 10)
                        {
                            array_maxX = 10;
                        }
                        if (array_maxY <= 0)
                        {
                            array_maxY++;
                        }
                        Sound.Play("QUICKCL");
                        sizeXUpPressed = false;
                        
                    }

                }



                //move left and down

                if (mouseBox.Intersects(fireButton1SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    sizeXDownPressed = true;
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released && movePossible)
                {
                    //Position
                    if (sizeXDownPressed)
                    {
                        if (movePossible)
                        {
                            // Columns go down; the floor of 1 is applied at the start of a later
                            // call.
                            array_maxX--;
                            Sound.Play("QUICKCL");
                            sizeXDownPressed = false;

                        }

                    }

                }




                //fire button 2
                BoundingBox fireButton2SliderBox1 = new BoundingBox(new Vector3(fireButton2x, fireButton2y, 0), new Vector3(fireButton2x + 20, fireButton2y + 14, 0));
                BoundingBox fireButton2SliderBox2 = new BoundingBox(new Vector3(fireButton2x, fireButton2y + 15, 0), new Vector3(fireButton2x + 20, fireButton2y + 30, 0));

                //move right and up

                if (mouseBox.Intersects(fireButton2SliderBox1) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    sizeYUpPressed = true;
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released && movePossible)
                {
                    //Position
                    if (sizeYUpPressed)
                    {
                        if (movePossible)
                        {
                            // Rows go up to 5.
                            array_maxY++;
                          
                        }
                        if (array_maxY > 5)
                        {
                            array_maxY = 5;
                        }
                        Sound.Play("QUICKCL");
                        if (array_maxX <= 0)
                        {
                            array_maxX++;
                        }
                        sizeYUpPressed = false;
                    }
                }

                //move left and down

                if (mouseBox.Intersects(fireButton2SliderBox2) && current_mouse.LeftButton == ButtonState.Pressed && movePossible)
                {
                    sizeYDownPressed = true;
                    current_mouse = Mouse.GetState();
                }
                else if (current_mouse.LeftButton == ButtonState.Released && movePossible)
                {
                    //Position
                    if (sizeYDownPressed)
                    {
                        if (movePossible)
                        {
                            array_maxY--;
                            Sound.Play("QUICKCL");
                            sizeYDownPressed = false;

                        }

                    }

                }

                //Draw Text

                if (level == 1)
                { 
                    // Draws "int fire_on [n];" with the size dial's value inside the brackets.
                    sprites.DrawString(_font, "int fire_on [     ];", new Vector2(fireButton1x - 125, fireButton1y + 5), Color.Red);
                    sprites.DrawString(_font,  "           " + array_maxX, new Vector2(fireButton1x - 117, fireButton1y + 5), Color.Navy);


                }
                if (level > 1)
                {
                    // Draws "int fire_on [rows][columns];" from several strings whose spaces place
                    // the values inside the brackets.
                    sprites.DrawString(_font, "int fire_on [    ]", new Vector2(fireButton2x - 125, fireButton2y + 5), Color.Red);
                    sprites.DrawString(_font, "           " + array_maxX, new Vector2(fireButton1x - 117, fireButton1y + 5), Color.Navy);
                    
                    sprites.DrawString(_font, "[    ];", new Vector2(fireButton1x - 20, fireButton1y + 5), Color.Red);
                    sprites.DrawString(_font, "            " + array_maxY, new Vector2(fireButton2x - 120, fireButton2y + 5), Color.MediumVioletRed);
                    
                    
                    
                    Rectangle dialButton3Rect = new Rectangle(fireButton2x, fireButton2y, 20, 30);
                    
                    sprites.Draw(dial2Button, dialButton3Rect, Color.White);
                }
            }

            //Code to write arrays for loop mode
            else
            {
                if (loopFire)
                {
                 
                    // Loop mode shows the declaration read-only, with the column count first.
                    sprites.DrawString(_font, "int fire_on [" + array_maxX + "] [" + array_maxY + "];", new Vector2(fireButton1x - 125, fireButton1y + 5), Color.Red);
                }
            }
        }


        /// <summary>
        /// Blinking hint arrows, drawn only while the panel is open (panelOpen). They all share
        /// flashTime: one size for 0..500 ms, the other for 500..1000 ms, then the timer restarts.
        /// </summary>
        private void instructionarrows()
        {
            if (instructionArrow && panelOpen)
            {

                // Before the array fits, the arrow is drawn above the column-size dial. Once it
                // fits, one arrow marks the target cell and another is drawn lower, beside the
                // dial.
                if (!allIn)
                {
                    Rectangle arrow1 = new Rectangle(dialButton1Rect.X + 20, dialButton1Rect.Y - 40, 20, 40);
                    Rectangle arrow2 = new Rectangle(dialButton1Rect.X + 20, dialButton1Rect.Y - 55, 30, 50);
                    flashTime.Start();
                    if (flashTime.Elapsed.Milliseconds < 500)
                    {
                        sprites.Draw(arrowPointer, arrow1, Color.White);
                    }
                    if (flashTime.Elapsed.Milliseconds > 500)
                    {
                        sprites.Draw(arrowPointer, arrow2, Color.White);
                    }
                    if (flashTime.Elapsed.Milliseconds > 1000)
                    {
                        flashTime.Stop();
                        flashTime.Reset();
                    }
                }

                if (allIn)
                {
                    Rectangle arrowx1 = new Rectangle((System.Convert.ToInt16(target.X + 29)), (System.Convert.ToInt16(target.Y - 60)) + 15, 20, 40);
                    Rectangle arrowx2 = new Rectangle((System.Convert.ToInt16(target.X + 29)), (System.Convert.ToInt16(target.Y - 60)), 30, 50);

                    Rectangle arrow1 = new Rectangle(dialButton1Rect.X + 20, dialButton1Rect.Y + 15, 20, 40);
                    Rectangle arrow2 = new Rectangle(dialButton1Rect.X + 20, dialButton1Rect.Y, 30, 50);
                    flashTime.Start();
                    if (flashTime.Elapsed.Milliseconds < 500)
                    {
                        sprites.Draw(arrowPointer, arrowx1, Color.White);
                        sprites.Draw(arrowPointer, arrow1, Color.White);
                    }
                    if (flashTime.Elapsed.Milliseconds > 500)
                    {
                        sprites.Draw(arrowPointer, arrowx2, Color.White);
                        sprites.Draw(arrowPointer, arrow2, Color.White);
                    }
                    if (flashTime.Elapsed.Milliseconds > 1000)
                    {
                        flashTime.Stop();
                        flashTime.Reset();
                    }

                }
            }
            // Drawn over the c maximum dial of the loop console (sliderButton1x is fireButton1x +
            // 90).
            if (instructionArrow2 && panelOpen)
            {
                Rectangle arrow1 = new Rectangle(fireButton1x + 105, fireButton3y - 5, 20, 40);
                Rectangle arrow2 = new Rectangle(fireButton1x + 105, fireButton3y - 20, 30, 50);
                flashTime.Start();
                if (flashTime.Elapsed.Milliseconds < 500)
                {
                    sprites.Draw(arrowPointer, arrow1, Color.White);
                }
                if (flashTime.Elapsed.Milliseconds > 500)
                {
                    sprites.Draw(arrowPointer, arrow2, Color.White);
                }
                if (flashTime.Elapsed.Milliseconds > 1000)
                {
                    flashTime.Stop();
                    flashTime.Reset();
                }

            }

            // Drawn over the c start and c step dials (at fireButton1x and fireButton1x + 180).
            if (instructionArrow3 && panelOpen)
            {
                Rectangle arrow1 = new Rectangle(fireButton1x + 10, fireButton3y - 5, 20, 40);
                Rectangle arrow2 = new Rectangle(fireButton1x + 10, fireButton3y - 20, 30, 50);
                Rectangle arrow3 = new Rectangle(fireButton1x + 190, fireButton3y - 5, 20, 40);
                Rectangle arrow4 = new Rectangle(fireButton1x + 190, fireButton3y - 20, 30, 50);
                flashTime.Start();
                if (flashTime.Elapsed.Milliseconds < 500)
                {
                    sprites.Draw(arrowPointer, arrow1, Color.White);
                    sprites.Draw(arrowPointer, arrow3, Color.White);
                }
                if (flashTime.Elapsed.Milliseconds > 500)
                {
                    sprites.Draw(arrowPointer, arrow2, Color.White);
                    sprites.Draw(arrowPointer, arrow4, Color.White);
                }
                if (flashTime.Elapsed.Milliseconds > 1000)
                {
                    flashTime.Stop();
                    flashTime.Reset();
                }

            }

            // Fixed near the Information readout of ammo and loops.
            if (instructionArrow4 && panelOpen)
            {

                Rectangle arrow1 = new Rectangle(220, 480, 60, 30);
                Rectangle arrow2 = new Rectangle(221, 476, 80, 40);

                flashTime.Start();
                if (flashTime.Elapsed.Milliseconds < 500)
                {
                    sprites.Draw(arrowPointerSide, arrow1, Color.White);
                }
                if (flashTime.Elapsed.Milliseconds > 500)
                {
                    sprites.Draw(arrowPointerSide, arrow2, Color.White);
                }
                if (flashTime.Elapsed.Milliseconds > 1000)
                {
                    flashTime.Stop();
                    flashTime.Reset();
                }
            }
            // Shows a strong-bunny image on the panel once the panel has risen above y 260.
            if (instructionArrow5 && panelOpen)
            {

                Rectangle arrow1 = new Rectangle(600, fireRectPosY + 80, 60, 80);

                if (fireRectPosY < 260)
                {
                    sprites.Draw(strongBunny, arrow1, Color.White);


                }
            }
        }

        /// <summary>
        /// Maps the lock and error flags onto movePossible and the forced panel opening, then runs
        /// the page logic of the current level.
        /// </summary>
        private void instructions()
        {
           
           // imovePossible true sets movePossible (dials and Fire free), false clears it (locked).
           // A fire in progress forces it to false. The levelNinstr calls below set it for the
           // next frame, since this mapping has already run.
           if(fireOrdered)
            {
                imovePossible = false;
            }
           if (imovePossible)
            {
                movePossible = true;

            }
           if (!imovePossible)
            {
                movePossible = false;

            }
            if (ammoError)
            {
                // For the first second after an error the panel is forced open (panelOpen) and the
                // reload button is shown. The stopwatch then stops; the button that clears the
                // error resets it.
                errorTime.Start();
                if (errorTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                   
                    
                    tryAgain = true;
                }
                if (errorTime.Elapsed.Seconds > 1)
                {
                    errorTime.Stop();
                }
            }
            // The reset prompt gets the same one-second forced opening, timed by the shared
            // errorTime.
            if (resetRun)
            {
                errorTime.Start();
                if (errorTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                }
                if (errorTime.Elapsed.Seconds > 1)
                {
                    errorTime.Stop();
                }
            }
            // Once the ammo error is gone, the reload button goes too.
            if (!ammoError)
            {
                tryAgain = false;
            }
            if (bunnyError)
            {
                errorTime.Start();
                if (errorTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                }
                if (errorTime.Elapsed.Seconds > 1)
                {
                    errorTime.Stop();
                }
            }

            // Each levelNinstr acts only when level matches, so only one of them runs.
            level1instr();
            level2instr();
            level3instr();
            level4instr();
            level5instr();
        }

        //Level One Instructions
        private void level1instr()
        {
            // Level 1 runs pages 1 to 6: three text pages, the sizing task (Go On appears only
            // once allIn holds), aiming, then clearing. Pages 5 and 6 fall back to page 4 whenever
            // the array stops fitting.
            if (level == 1)
            {
         
                
                // Start has no effect on a running stopwatch, so calling it every frame starts the
                // timers only once.
                levelTime.Start();
                activityTime.Start();
                activity = "Write code to fill the following elements of this array with '1'";
                // The extremes of the current layout give the size it needs, by drawBunnies' rule.
                maxXbunny = 0;
                minXbunny = 10;
                for (int a = 0; a < numEnemies; a++)
                {
                    if (bunnyX[a] >= maxXbunny)
                    {
                        maxXbunny = bunnyX[a];
                    }
                    if (bunnyX[a] < minXbunny)
                    {
                        minXbunny = bunnyX[a];
                    }
                }
                // The hint is the larger reach of the two extreme columns. With columns 2 to 6, 6
                // - 4 = 2 is less than 5 - 2 = 3, so the hint is 10 - 4 = 6.
                if (maxXbunny - 4 >= 5 - minXbunny)
                {
                    bunnyHint = (maxXbunny - 4) * 2;
                }
                else if (maxXbunny - 4 < 5 - minXbunny)
                {
                    bunnyHint = (10 - (2 * minXbunny));
                }

                
                

                if (instructionSequence != 4) text3 = " ";
                levelStartTime.Start();
                // For the first second of the level the panel is held open at step 1, so Go On
                // clicks in that second are undone. levelStartTime is reset only when a new level starts.
                if (levelStartTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                    instructionSequence = 1;
                    previousSequence = 1;
                }
                    if (levelStartTime.Elapsed.Seconds > 1)
                {
                    levelStartTime.Stop();
                }
    
                
                text2 = " ";
                text3 = " ";

                if (instructionSequence == 1)
                {
                    GoOnVisible = true;
                    GoBackVisible = false;
                   text = "  Welcome to Bunny Arrayser!  \nSoldier, there has been an \noutbreak of mutant bunnies all \nover America!  You have been \ntasked with curing these poor \ncreatures.  At your disposal is\nthe Bunny Arrayser, a very\nadvanced and sophisticated\nartillery machine. \n";
                   imovePossible = false;
                   goOnFlash = true;
                   panelOpen = true;

                   instructionArrow = false;
                   instructionArrow4 = false;
                    
                }
                else if (instructionSequence == 2)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    text = "To use the Bunny Arrayser,\nhowever, requires a knowledge\nof how to use arrays.\n  Arrays are a group elements \nof the same type that can be \naccessed using an identifier.  \n  Think about arrays like a row \nof mailboxes. The street name \nis like the array name, and the \naddress is like the identifier.";
                    panelOpen = true;
                    instructionArrow = false;
                    imovePossible = false;
                   
                }
               
                else if (instructionSequence == 3)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    text = "The Bunny Arrayser cannon \nuses an array of type 'int.' \n1 is an order to fire, and \n0 is an order to hold fire.\n  In C++, and on this cannon, \narrays are declared by giving \na type (int, float, string, etc.), \na name, and then enclosing the \narray size in square brackets[]. ";
                    panelOpen = true;
                    instructionArrow = false;
                    imovePossible = false;
                   
                }
                else if (instructionSequence == 4)
                {
                    GoOnVisible = false;
                    GoBackVisible = true;
                    text = "  Below on the control panel,\nthe array 'fire_on []'\nis declared for you.\n  Your task is to now use the\narrow button below to increase\nthe array size (in '[ ]') to a\nsize that is large enough \nto hold all of the elements \n(the evil red bunnies above).";

                    text3 = "\n\n\n\n\n\n\n\n\nHint: An array size of " + bunnyHint + " \n          is needed!";
                    if (!allIn)
                    {
                        instructionArrow = true;
                        GoOnVisible = false;
                        imovePossible = true;

                        instructionArrow4 = false;
                    }

                    if (allIn)
                    {
                        instructionArrow = false;
                       
                        text = "Great!\nNotice how the array starts\n at 0, not 1. This is crucial to \nremember! For example, an \narray initialized as \n'int fire_on[5]' \nwill be numbered 0 to 4! \nThis becomes especially \nimportant while filling \narrays with loops.";
                        text3 = " ";
                        GoOnVisible = true;
                        imovePossible = false;
                        goOnFlash = true;
                    }
                    panelOpen = true;
                }
                else if (instructionSequence == 5)
                {

                    text = "Now use the buttons \nbelow to change your firing \nposition. The statement \n'fire_on [x] = 1;' \nwill use 'x' as the index for \nthe array.  By pressing the \n'Fire!' button you will fill that \nelement of the array with '1', \nand the cannon will fire on 'x'.";
                    GoOnVisible = true;
                    goOnFlash = false;
                    instructionArrow = true;
                    imovePossible = true;
                    panelOpen = true;
                    goOn = goOn1;
                    instructionArrow4 = false;
                    
                    if (!allIn)
                    {
                        instructionSequence = 4;

                    }
                    // The first cure moves to page 6. instrucInc is not set back anywhere here, so
                    // this jump happens once per session; afterwards, Go On moves on.
                    if (enemyDisplay < 5 && instrucInc)
                    {
                        instructionSequence = 6;

                        instrucInc = false;
                      
                    }

                }
                else if (instructionSequence == 6)
                {
                    text = "Cure all of the bunnies \nto move on to the \nnext mission!\n\nNote: You may now open or \nclose this instruction panel \nby clicking the yellow \n'Instructions' button below.";
                    GoOnVisible = false;
                    imovePossible = true;
                    instructionArrow = true;
                    instructionArrow4 = false;
                    if (!allIn)
                    {
                        instructionSequence = 4;
                    }
                   
                }
                
                // errors() runs last so its texts and flags win over the page's.
                if (bunnyError || ammoError || resetRun)
                {

                    errors();

                }
            }
        }

        /// <summary>
        /// Level 2's pages 1 to 8 teach the single loop. Page 6 waits until loopXmax passes
        /// maxXbunny (bunnies at 1, 4 and 7 need c &lt; 8 or more), and pages 7 and 8 fall back to
        /// it. After the first cleared set, page 10 shows the sets left.
        /// </summary>
        private void level2instr()
        {
            if (level == 2)
            {
                levelTime.Start();
                
                levelStartTime.Start();
                if (levelStartTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                    instructionSequence = 1;
                    previousSequence = 1;
                    // The activity timer starts within the level's first second.
                    activityTime.Start();
                }
                if (levelStartTime.Elapsed.Seconds > 1)
                {
                    levelStartTime.Stop();
                    
                }
                text2 = " ";
                text3 = " ";

                // maxXbunny only rises here; loopReset lowers it for a new set.
                for (int a = 0; a < numEnemies; a++)
                {
                    if (bunnyX[a] >= maxXbunny)
                    {
                        maxXbunny = bunnyX[a];
                    }
                }


                if (instructionSequence == 1)
                {
                    GoOnVisible = true;
                    GoBackVisible = false;

                    instructionArrow2 = false;
                    instructionArrow3 = false;
                    imovePossible = false;
                    panelOpen = true;
                    goOnFlash = true;
                    instructionArrow4 = false;

                    text = "     Great job, Soldier!  \nBut there's still work to do! \n" +
                    "The bunnies here are arranged \nin a pattern! This is the\nperfect time to use the loop \nfire option of the cannon!\nBefore, you were filling the \narray manually.  However, \nloops can be used to do the \njob faster and easier!";

                }
                else if (instructionSequence == 2)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    instructionArrow4 = true;
                    imovePossible = false;
                    panelOpen = true;
                    goOnFlash = true;
                    
                    text =  "Note: You need to start \nkeeping an eye on your \nammunition!  We are often \nsupplied with only enough for \none shot per bunny, so be \ncareful!  'Ammo' is the total \nnumber of shots you can take,\nand 'Loops' is the number \nof loops you can currently run.";

                }
                else if (instructionSequence == 3)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    
                    imovePossible = false;
                    goOnFlash = true;
                    panelOpen = true;
                    instructionArrow4 = false;
                    
                    text =  "You should have some \nknowledge of loops, but we'll \nreview just to be sure!  \n'for loops' start by setting an \ninitial start value. Here, it is 'c.'  \nThen, the value is incremented \nby a given number (shown by \n'c += ?') until it reaches the \nmaximum ('c < ?'). ";
                }

                else if (instructionSequence == 4)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    
                    imovePossible = false;
                    goOnFlash = true;
                    instructionArrow4 = false;
                    panelOpen = true;
                    text =  "The starting position of the\nloop is given first.\nThis is the initial point where \nthe loop fire will begin. \nNext is the maximum.  This \nis the value at which the loop \nwill stop. Notice that this loop\nuses '<' and not '<=', so the\nloop will stop at '9' if \nthe maximum is set to 'c < 10.'";
                }
                else if (instructionSequence == 5)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    instructionArrow2 = false;
                    instructionArrow3 = false;
                    imovePossible = false;
                    panelOpen = true; 
                    goOnFlash = true;
                    text = "Incrementing the index \ndetermines how much the \nvalue will increase for each \nrun of the loop. \nFor example, incrementing 'c' \nby 2 (setting 'c += 2') \nwill hit every other element\nin the array.\n'c += 3' will hit every third,\nand so on.";

                }
                else if (instructionSequence == 6)
                {


                    GoBackVisible = true;
                    
                    panelOpen = true;
                    text = "These values are all \ndependent upon each other,\nso changing one may allow \nyou to change the others.";
                    text3 = "\n\n\n\n\nStart by setting the maximum\nvalue to an appropriate \nnumber. ";
                    instructionArrow2 = true;
                    instructionArrow3 = false;
            
                    if (loopXmax > maxXbunny)
                    {
                        GoOnVisible = true;
                        text = "That should do it!\n\nMove on for further\ninstruction!";
                        imovePossible = false;
                        instructionArrow2 = false;
                        text3 = "";
                    }
                    else if (loopXmax <= maxXbunny)
                    {
                        GoOnVisible = false;
                        imovePossible = true;
                        instructionArrow4 = false;
                    }
                }
                else if (instructionSequence == 7)
                {
                    imovePossible = true;
                    GoOnVisible = true;
                    GoBackVisible = true;
                    text =  "Now set a starting point and \nan incrementation value\nthat are appropriate for this \nloop.  Try not to hit any empty\nspaces! Press 'FIRE!' when you \nare ready to execute the \nloop!";
                    instructionArrow2 = false;
                    instructionArrow3 = true;
                    instructionArrow4 = false;
                    if (loopXmax <= maxXbunny)
                    {
                        instructionSequence = 6;
                    }
                }
            
                 else if (instructionSequence == 8)
            {
                text = "Cure all of the bunnies \nto move on to the \nnext mission!\n\nNote: You can open or close \nthis instruction panel\nby clicking the yellow \n'Instructions' button below.";
                GoOnVisible = false;
                GoBackVisible = true;
                instructionArrow = false;
                instructionArrow2 = false;
                instructionArrow3 = false;
                instructionArrow4 = false;

                if (loopXmax <= maxXbunny)
                {
                    instructionSequence = 6;
                }
            }

                // Overrides the page once a set is cleared, showing page 10 with the count of sets
                // left.
                if (loopRun > 0)
                {
                    
                    instructionSequence = 10;
                    imovePossible = true;
                    GoOnVisible = false;
                    GoBackVisible = false;
                    text = "Great job!  Try using loop fire\n again on this loop!\n\n           You have \n           " + (3 - loopRun) + " out of 3 \n        enemy sets left!";
                    instructionArrow2 = false;
                    instructionArrow3 = false;
                    instructionArrow4 = false;
                }
                 if (bunnyError || ammoError || resetRun)
                {

                    errors();
                }
            }
        }

        private void level3instr()
        {
            // Level 3 has three pages for the 2-D single-shot task, each set by its own if; page
            // 99 carries the array-too-small text.
            if (level == 3)
            {
                levelTime.Start();
               
                levelStartTime.Start();
                if (levelStartTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                    instructionSequence = 1;
                    previousSequence = 1;
                    activityTime.Start();
                }
                if (levelStartTime.Elapsed.Seconds > 1)
                {
                    levelStartTime.Stop();
                }
                text2 = " ";
                text3 = " ";

                if (instructionSequence == 1)
                {
                    instructionArrow4 = false;
                    imovePossible = true;
                   GoBackVisible = false;
                    goOn = goOn1;
                    GoOnVisible = true;
                    goOnFlash = false;
                    text = "You're really getting the hang \nof this! Now we are going to \nbegin using 2-D arrays!\n2-D arrays are like many 1-D \narrays piled on top of each \nother, and they have both\nr (rows) and c (columns).";
                }
                if (instructionSequence == 2)
                {
                    imovePossible = true;
                   GoBackVisible = true;
                   GoOnVisible = true;
                   goOnFlash = false;
                   goOn = goOn1;
                    instructionArrow4 = false;
                    text = "   Just like before, use the\narray declaration to increase \nthe size of the array, and then \nmanually fill elements of the \narray where you want to \nstrike! The format for a 2-D \narray is: \n     'int fire_on [r][c]'\n";
                    // Red text on the ninth line, which text leaves blank.
                    text2 = "\n\n\n\n\n\n\n\n     Once again, you are \n  firing one shot at a time! ";
                }
                if (instructionSequence == 3)
                {
                    imovePossible = true;
                    GoBackVisible = true;
                  
                    instructionArrow4 = false;
                    GoOnVisible = false;
                    // The remaining count is read live on every frame.
                    text = "Cure all of the bunnies \nto move on to the \nnext mission!\n     You have " + enemyDisplay + " target(s)\n           remaining!\n\n";
                    text3 = "\n\n\n\n\n\nNote: You can open or close \nthis instruction panel by \nclicking the yellow 'Instructions' \nbutton below.";
                }

                if (instructionSequence == 99)
                {
                    imovePossible = false;
                    GoBackVisible = false;
                    GoOnVisible = false;
                    instructionArrow4 = false;
                    text = "Your array is too small! \nIncrease the size in \norder to fire!";
                }
                

                if (bunnyError || ammoError || resetRun)
                {

                    errors();

                }
            }
        }

        private void level4instr()
        {
            // Level 4 has three pages on nested loops, then a clearing page; from the second set
            // on, page 10 shows the sets left. The console stays unlocked on every page.
            if (level == 4)
            {

                levelTime.Start();
                text2 = " ";
                text3 = " ";
               
                levelStartTime.Start();
                if (levelStartTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                    instructionSequence = 1;
                    previousSequence = 1;
                    activityTime.Start();
                }
                if (levelStartTime.Elapsed.Seconds > 1)
                {
                    levelStartTime.Stop();
                    
                }

                if (instructionSequence == 1)
                {
                    instructionArrow4 = false;
                    GoOnVisible = true;
                    GoBackVisible = false;
                    text = "Fantastic work, soldier!\n\nThese bunnies are becoming\norganized!  They are arranging\nthemselves in columns and \nrows! Now we need to use \n'nested loops' to defeat them!";
                    imovePossible = true;
                    goOnFlash = true;

                }

                if (instructionSequence == 2)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    text = "Just like when you made a \nloop for a 1-D array, you will \nnow have to loop both the \n'c' (columns) and 'r' (rows) \nof the array.  As before, \nchoose a starting point, \nmaximum, and incrementation \nvalue; but this time for the 'r.'";
                    imovePossible = true;
                    goOnFlash = true;
                    instructionArrow4 = false;

                }
                if (instructionSequence == 3)
                {
                    GoOnVisible = true;
                    GoBackVisible = true;
                    text = "After you have set the 'r,' \ndo the same for the 'c' value.  \nEvery time the loop for 'r' is \nexecuted, the inner 'nested' \nloop for 'c' will run.  Think \nabout the problem carefully \nbefore you fire, as ammunition \nis extremely limited.  \nAlso notice you only have \n1 loop fire available.";
                    imovePossible = true;
                    goOnFlash = false;
                    goOn = goOn1;
                    instructionArrow4 = false;
                }

                if (instructionSequence == 4)
                {
                    text = "Cure all of the bunnies \nto move on to the \nnext mission!";
                    text3 = "\n\n\n\nNote: You can open or close \nthis instruction panel\nby clicking the yellow \n'Instructions' button below.";
                    GoOnVisible = false;
                    GoBackVisible = true;

                    instructionArrow4 = false;
                    imovePossible = true;
                }

                if (loopRun > 0)
                {
                    instructionSequence = 10;
                    imovePossible = true;
                    GoOnVisible = false;
                    GoBackVisible = false;
                    text = "Great job!  Try using loop fire\n again on this loop!\n\n           You have \n           " + (3 - loopRun) + " out of 3 \n        enemy sets left!";
                    instructionArrow2 = false;
                    instructionArrow3 = false;
                    goOnFlash = false;
                    goOn = goOn1;
                    instructionArrow4 = false;
                    
                }
                 if (bunnyError || ammoError || resetRun)
                {

                    errors();
                }
            }
        }

        private void level5instr()
        {
            // Level 5 has an intro page, a page on strong bunnies with the example image
            // (instructionArrow5), then a clearing page; page 10 follows each cleared set.
            if (level == 5)
            {
                 
                levelTime.Start();
                text2 = " ";
                text3 = " ";
                if (instructionSequence != 1)
                {
                    text2 = " ";
                }
                
                
                levelStartTime.Start();
                if (levelStartTime.Elapsed.Seconds < 1)
                {
                    panelOpen = true;
                    instructionSequence = 1;
                    previousSequence = 1;
                    activityTime.Start();
                }
                if (levelStartTime.Elapsed.Seconds > 1)
                {
                    levelStartTime.Stop();
                }


                if (instructionSequence == 1)
                {
                    imovePossible = false;
                    panelOpen = true;
                    GoOnVisible = true;
                    goOnFlash = true;

                

                    GoBackVisible = false;
                    instructionArrow = false;
                    instructionArrow2 = false;
                    instructionArrow3 = false;
                    instructionArrow4 = false;
                    instructionArrow5 = false;
                    text = "   Look! These bunnies have \nbecome even more evil and \norganized!  They are now \norganized into complex \nformations that can only be hit \n" +
                            "\n \nAmmunition is still limited, \nso don't hit any empty spaces \nor bunnies that have \nbeen cured!";
                    // Red text on the sixth line, which text leaves blank.
                    text2 = "\n\n\n\n\nby firing twice, using 2\n 'nested for loops'!";
                }

                else if (instructionSequence == 2)
                {
                    imovePossible = true;

                    GoBackVisible = true;
                    GoOnVisible = true;
                    goOn = goOn1;
                    goOnFlash = false;
                    instructionArrow4 = false;
                    text = "Some of these bunnies \nare exceptionally strong!\nA leader bunny, \nlike the one on the\n right, will need to be \nhit twice to fully cure.  \nKeep this in mind while \ndeciding where to place your \nloops!";
                    instructionArrow5 = true;
                }

                else if (instructionSequence == 3)
                {
                    imovePossible = true;
                    text = "Cure all of the bunnies \nto move on to the \nnext mission!\n\nNote: You can open or close \nthis instruction panel\nby clicking the yellow \n'Instructions' button below.";
                    GoOnVisible = false;
                    GoBackVisible = true;
                    
                    instructionArrow4 = false;
                    instructionArrow5 = false;
                }

                if (loopRun > 0)
                {
                    instructionSequence = 10;
                    imovePossible = true;
                    GoOnVisible = false;
                    GoBackVisible = false;
                    text = "Great job!  Try using loop fire\n again on this loop!\n\n           You have \n           " + (3 - loopRun) + " out of 3 \n        enemy sets left!";
                    instructionArrow2 = false;
                    instructionArrow3 = false;
                    instructionArrow4 = false;
                    goOnFlash = false;
                    goOn = goOn1;
                }
                 if (bunnyError || ammoError || resetRun)
                {

                    errors();
                }
            }
        }
        /// <summary>
        /// Rewrites the panel for error states, with later blocks overriding earlier ones: array
        /// too small, then out of ammo or loops, then the reset prompt. It also sets tryAgainBunny
        /// and tryAgain, which fireOrders reads for its buttons on the next frame.
        /// </summary>
        private void errors()
        {
            
            if(!bunnyError)
            {
                tryAgainBunny = false;
            }
            if (bunnyError)
            {
                
                

                text = "Your array is too small! \nIncrease the size in \norder to fire!";
                
                text2 = " ";
                text3 = " ";
                GoBackVisible = false;
                GoOnVisible = false;
                instructionArrow = false;
                instructionArrow2 = false;
                instructionArrow3 = false;
                instructionArrow4 = true;
            tryAgainBunny = true;
            }
            if(!bunnyError)
            {
                tryAgainBunny = false;
            }
            if (ammoError)
            {


                // If shots and loops both ran out, the loop message is the one kept.
                if (ammoAvailable == 0)
                {
                    text =  "    \nBe more careful with your \nshots and keep an eye on \nyour shot ammunition\nin blue on your Information \nScreen!You often only have \nenough for 1 shot per enemy!\n Press 'Reload' to try again!";
                    text2 = "   You ran out of ammo!";
                }
                if (loopAmmo == 0)
                {
                    text = "    \nBe more careful with your \nshots, check you max values,\n and keep an eye on your\n loop and shot ammoin blue\n on your Information Screen!\nYou often only have \nenough for 1 shot per enemy!\n Press 'Reload' to try again!";
                    text2 = "   You ran out of loops! ";
                }
                
                text3 = " ";
                GoBackVisible = false;
                GoOnVisible = false;
                instructionArrow = false;
                instructionArrow2 = false;
                instructionArrow3 = false;
                instructionArrow4 = true;
                instructionArrow5 = false;
                
                tryAgain = true;
            }
            if (!ammoError)
            {
                text2 = " ";
                tryAgain = false;
                instructionArrow4 = false;
            }


            if (resetRun)
            {
                text = "\n\n  Restart the level from the \n   beginning with new sets \n          of enemies\n\n\n              OR\n    Reload the cannon and \n     try again on this set.";
                text2 = "Press 'Reset' again to cancel";
                text3 = " ";
                GoBackVisible = false;
                GoOnVisible = false;
                instructionArrow = false;
                instructionArrow2 = false;
                instructionArrow3 = false;
                instructionArrow4 = false;
                instructionArrow5 = false;
                
            }
            // The red subtitle clears unless the reset prompt or the reload button needs it.
            if (!resetRun && !tryAgain)
            {
                text2 = " ";
                instructionArrow4 = false;
            }
        }

        /// <summary>
        /// Moves two scan lines across the Information screen one pixel per frame and draws its
        /// readout: enemies and ammo, plus loops and sets left in loop mode.
        /// </summary>
        private void lineMovement(GameTime gameTime)
        {
            float elapsed = (150 * gameTime.ElapsedGameTime.Milliseconds) / (1000f);
            float move = lineSpeed * elapsed;
            lineUpPosX = 150 + moveLineX;
            lineUpPosY = 449;

            lineSidePosX = 128;
            lineSidePosY = 460 + moveLineY;

            int maxRight = 257;
            int minRight = 135;
            int maxDown = 540;
            int minDown = 455;

            // Going right, on the frame at 256 the first block adds one and flips right, and the
            // next block takes one back, so the line turns at 256. Going left, it turns at 135.
            if (lineUpPosX < maxRight && right == 1)
            {
                moveLineX += lineSpeed;
                if (lineUpPosX == maxRight - 1)
                {
                    right = 0;
                }

            }
            if (right == 0 && lineUpPosX > minRight)
            {
                moveLineX -= lineSpeed;
                if (lineUpPosX == minRight + 1)
                {
                    right = 1;
                }

            }

            // Likewise, the horizontal line turns at 539 on the way down and at 455 on the way up.
            if (up == 0 && lineSidePosY < maxDown)
            {
                moveLineY += lineSpeed;
                if (lineSidePosY == maxDown - 1)
                {
                    up = 1;
                }
            }
            if (lineSidePosY > minDown && up == 1)
            {
                moveLineY -= lineSpeed;

                if (lineSidePosY == minDown + 1)
                {
                    up = 0;
                }

            }

            Rectangle lineSideRect = new Rectangle(lineSidePosX, lineSidePosY, 131, 5);
            sprites.Draw(lineSide, lineSideRect, Color.White);
            Rectangle lineUpRect = new Rectangle(lineUpPosX, lineUpPosY, 5, 105);
            sprites.Draw(lineUp, lineUpRect, Color.White);


            // Readout text, placed from the scan-line limits.
            sprites.DrawString(_font, " Information:", new Vector2(minRight - 5, minDown - 25), Color.Red);
            sprites.DrawString(_font, "Enemies: " + enemyDisplay, new Vector2(minRight, minDown), Color.Blue);
            sprites.DrawString(_font, "Ammo: " + ammoAvailable, new Vector2(minRight, minDown + 20), Color.Blue);
            if (loopFire)
            {
                sprites.DrawString(_font, "Loops: " + loopAmmo, new Vector2(minRight, minDown + 40), Color.Blue);
                sprites.DrawString(_font, "Sets: " + (3 - loopRun) + "/3", new Vector2(minRight, minDown + 60), Color.Blue);
            }


        }

        /// <summary>
        /// Draws the declared array as 74 px cells centered across the view, labelling the columns
        /// along the top row and the rows down the first column. It also sets the geometry other
        /// methods read: hitDefault, the ten-column pixel tables and each cell's miss box.
        /// </summary>
        private void drawGrid()
        {
            for (int a = 0; a < array_maxX; a++)
            {
                for (int b = 0; b < array_maxY; b++)
                {
                    // Ten columns on an 800 px view start at x 30; a single column starts at 363.
                    // Rows start at y 40.
                    gridPos = new Vector2((resolutionWidth - 74 * array_maxX) / 2 + 74 * a, b * 74 + 40);

                    Vector2 xTextPos = new Vector2((resolutionWidth - 74 * array_maxX) / 2 + 74 * a + 35, b * 74 + 15);
                    sprites.Draw(grid2, gridPos, Color.White);

                    Vector2 yTextPos = new Vector2((resolutionWidth - 74 * array_maxX) / 2 + 74 * a - 15, b * 74 + 40 + 35);
                    sprites.Draw(grid2, gridPos, Color.White);
                    // The last cell drawn sets this to (W - 74N) / 2 + 22 - (N - 1): 43 for ten
                    // columns at W 800, and 385 for one column.
                    hitDefault.X = gridPos.X + 37 - 15 - (array_maxX - 1) * 15 - (array_maxX - 1) * 60;
                    hitDefault.Y = 62;

                    if (b == 0)
                    {
                        sprites.DrawString(_font, Convert.ToString(a), xTextPos, xColor);
                    }
                    if (a == 0)
                    {
                        sprites.DrawString(_font, Convert.ToString(b), yTextPos, yColor);
                    }
                    int arrayEnemySize = 99;

                    for (int idx = 0; idx < arrayEnemySize; idx++)
                    {
                        // Frame column x starts at 30 + 74x + 14 on an 800 px view whatever the
                        // declared size, so a bunny keeps its place while the centered grid grows
                        // around it.
                        enemyXcoord[idx] = ((resolutionWidth - 74 * array_sizeX) / 2 + 74 * idx) + 14;
                    }
                   
                    // Box from the cell's corner to 45 px in. A target box starts 13 to 22 px into
                    // its cell, so it touches only its own cell.
                    missBox[a, b] = new BoundingBox(new Vector3((resolutionWidth - 74 * array_maxX) / 2 + 74 * a, b * 74 + 40, 0), new Vector3(gridPos.X + 45, gridPos.Y + 45, 0));
                    missRect[a, b] = new Rectangle(System.Convert.ToInt16(gridPos.X + 25), System.Convert.ToInt16(gridPos.Y + 25), 28, 30);
                    // The marker is blue on frames while a shot covers the cell and white
                    // afterwards; missed stays set until reset, a reload or loopReset clears it.
                    if (fireSector.Intersects(missBox[a, b]) && fireOrdered)
                    {
                        sprites.Draw(missImg, missRect[a, b], Color.Blue);
                        missed[a, b] = true;


                    }
                    if (missed[a, b])
                    {
                        sprites.Draw(missImg, missRect[a, b], Color.White);
                    }
                    for (int idy = 0; idy < arrayEnemySize; idy++)
                    {
                        // Row r starts at y 54 + 74r.
                        enemyYcoord[idy] = (idy * 74) + 54;
                    }



                }
            
            }
        }

        /// <summary>
        /// Applies per-level rules every frame. These cover the start screen, forced sizes and
        /// modes, and the stage counts used for scoring. They also cover the two-second pause after
        /// a set is cleared, set rotation on loop levels, and the screens that end a level.
        /// </summary>
        private void runLevelSettings()
        {
            if (level == 0)
            {
                //Start screen.
                Rectangle startupRect = new Rectangle(0, 0, resolutionWidth, resolutionHeight);
                sprites.Draw(startup, startupRect, Color.White);

            // Start and Quit buttons of the title image.
            BoundingBox actionBox = new BoundingBox(new Vector3(491, 257, 0), new Vector3(694, 324, 0));

            BoundingBox quitBox = new BoundingBox(new Vector3(491, 387, 0), new Vector3(694, 444, 0));
               
                mouseimg = mouseimg2;
                if (mouseBox.Intersects(actionBox) && current_mouse.LeftButton == ButtonState.Pressed)
                {
                    
                    Sound.Play("QUICKCL");
               
                    // Start sets only the level and ammo; no layout runs here. Level 1 therefore
                    // begins from the entries bunnyX already holds (all 0 at launch), and
                    // drawBunnies' shared-cell pass spreads them out.
                    level = 1;                   
                    ammoAvailable = 10;
                    loopAmmo = 10;


                }

                if (mouseBox.Intersects(quitBox) && current_mouse.LeftButton == ButtonState.Pressed)
                {
                   

                    // Quit ends the game from the title screen.
                    this.Exit();

                }
            }

            else if (level == 1)
            {
                
                activity = "Write code to fill the following elements of this array with '1'";
                // Level 1 is held at five entries on one row every frame.
                numEnemies = 5;
                array_maxY = 1;
                for (int i = 0; i < numEnemies; i++)
                {
                    bunnyY[i] = 0;
                }

                if (loopRun == 0)
                {
                    stage0enemies = numEnemies;
                }
                    loopFire = false;

                // The level is cleared once enemyDisplay reaches 0. clearedTime holds the result for 2
                // s, and the cue starts once after the first second (cueHandleLoop). After that
                // the level-clear screen replaces the field. clearedTime is stopped but not reset, so
                // its Elapsed stays at 2 s and the screen keeps showing until nextLevelScreen
                // resets it.
                if (enemyDisplay == 0)
                {
                    clearedTime.Start();


                    if (clearedTime.Elapsed.Seconds < 2)
                    {
                        ammoError = false;


                        if (clearedTime.Elapsed.Seconds > 0)
                        {
                            if (!cueHandleLoop)
                            {
                                Sound.PlayTechno();
                                cueHandleLoop = true;
                            }
                        }





                    }
                    if (clearedTime.Elapsed.Seconds >= 2)
                    {
                        nextLevelScreen();
                        cueHandleLoop = false;
                        clearedTime.Stop();
                    }


                }

            }
            
            else if (level == 2)
            {
                instructionArrow = false;
                array_maxY = 1;
                array_maxX = 10;
                // Level 2 is held at a 10x1 array in loop mode.
                loopFire = true;
                if (loopRun == 0)
                {
                    stage0Start = xStart;
                    stage0increase = xIncrease;
                    // Sets not yet played keep Initialize's seeds, so they never match.
                    stage1Start = 8;
                    stage1increase = 8;
                    stage2Start = 7;
                    stage2increase = 7;
                }

             if (enemyDisplay == 0)
                {
                    clearedTime.Start();


                    if (clearedTime.Elapsed.Seconds < 2)
                     {
                       
                            if (clearedTime.Elapsed.Seconds > 0)
                         {
                            if (!cueHandleLoop)
                            {
                                Sound.PlayTechno();
                                cueHandleLoop = true;
                            }
                         }
                         
                         ammoError = false;




                        }
                       // After two seconds the next set comes in. loopReset must come before
                       // bunnyDeclare, because it zeroes bunny, enemies and numEnemies, which the
                       // layout builds on.
                       if (clearedTime.Elapsed.Seconds >= 2)
                       {
                     loopRun++;
                        loopReset();
                        bunnyDeclare();

                        //2nd stage set-up
                        if (loopRun == 1)
                        {
                            // The stage's start and step are saved for the repeat check below.
                            stage1Start = xStart;
                            stage1increase = xIncrease;
                        }
                        //3rd stage set-up
                        if (loopRun == 2)
                        {
                            stage2Start = xStart;
                            stage2increase = xIncrease;
                        }

                        activityTime.Stop();
                        activityTime.Reset();
                        activityTime.Start();

                        clearedTime.Stop();
                        clearedTime.Reset();
                        cueHandleLoop = false;

                        //Logging user input
                        initialWrite = false;

                    }
                }

                     //Used to generate a new set of bunnies if two stages share the same start and increment
                    if ((stage0Start == stage1Start && stage0increase == stage1increase) || (stage0Start == stage2Start && stage0increase == stage2increase) || (stage2Start == stage1Start && stage2increase == stage1increase))
                    {
                    // A new set that repeats an earlier set's start and step is laid out again.
                    // The check runs every frame, so on sets 2 and 3 it repeats until the patterns
                    // differ.
                    if (loopRun == 1)
                    {
                        loopReset();
                        bunnyDeclare();
                        stage1Start = xStart;
                        stage1increase = xIncrease;
                    }
                    //3rd stage set-up
                    if (loopRun == 2)
                    {
                        loopReset();
                        bunnyDeclare();
                        stage2Start = xStart;
                        stage2increase = xIncrease;
                    }
                }
                // Stage counts record each set's size for scoring.
                if (loopRun == 0)
                {
                    stage0enemies = numEnemies;
                }
                if (loopRun == 1)
                {
                    stage1enemies = numEnemies;
                }
                if (loopRun == 2)
                {
                    stage2enemies = numEnemies;
                }

                //End game screen
                if (loopRun == 3)
                {
                    // After the third set, the level-complete screen is drawn on every frame until
                    // a button is used.
                    nextLevelScreen();

                }
                logXstart = xStart;
                logXincrease = xIncrease;

                // Task text for the log, built from the current pattern.
                activity = "Look at the pattern above to make the following loop: 'for (int x =" + logXstart + "; x <= 10; x+=" + logXincrease + ";)' or its equivalent";
            }

            else if (level == 3)
            {
                activity = "Write code to fill the following elements of this array with '1'";
                loopFire = false;
                // Level 3 is single-shot and ends after one cleared set.
                if (enemyDisplay == 0)
                {
                    clearedTime.Start();


                    if (clearedTime.Elapsed.Seconds < 2)
                    {
                        ammoError = false;


                        if (clearedTime.Elapsed.Seconds > 0)
                        {
                            if (!cueHandleLoop)
                            {
                                Sound.PlayTechno();
                                cueHandleLoop = true;
                            }
                        }
                      




                    }
                    if (clearedTime.Elapsed.Seconds >= 2)
                    {
                        nextLevelScreen();
                        cueHandleLoop = false;
                    }


                }

                if (loopRun == 0)
                {
                    stage0enemies = numEnemies;

                
            }
            }
            else if (level == 4)
            {
                // Level 4 is a loop level with three sets.
                loopFire = true;
                if (enemyDisplay == 0)
                {
                    clearedTime.Start();


                    if (clearedTime.Elapsed.Seconds < 2)
                    {
                      
                        if (clearedTime.Elapsed.Seconds > 0)
                        {
                            if (!cueHandleLoop)
                            {
                                Sound.PlayTechno();
                                cueHandleLoop = true;
                            }
                        }
                       
                        ammoError = false;



                    }
                    if (clearedTime.Elapsed.Seconds >= 2)
                    {
                        // The panel opens for each new set.
                        panelOpen = true;
                        loopReset();
                        bunnyDeclare();
                        loopRun++;
                    
                        clearedTime.Stop();
                        clearedTime.Reset();
                        cueHandleLoop = false;

                        activityTime.Stop();
                        activityTime.Reset();
                        activityTime.Start();

                        initialWrite = false;
                    }


                }
                // Index labels fade by set: navy and violet, then gray, then the background color,
                // which hides them on the third set.
                if (loopRun == 0)
                {
                    stage0enemies = numEnemies;
                    xColor = Color.Navy;
                    yColor = Color.MediumVioletRed;
                }
                if (loopRun == 1)
                {
                    stage1enemies = numEnemies;
                    xColor = Color.Gray;
                    yColor = Color.Gray;
                }
                if (loopRun == 2)
                {
                    xColor = bgColor;
                    yColor = bgColor;
                    stage2enemies = numEnemies;
                }
                if (loopRun == 3)
                {
                    nextLevelScreen();
                }
                activity = "Look at the pattern above to make the following loop and nested loop: \n'for (int y =" + yStart + "; y <= 5; y+=" + yIncrease + ";)\nfor (int x =" + xStart + "; x <= 10; x+=" + xIncrease + ";)' or its equivalent";
            }

            else if (level == 5)
            {
                // Level 5 is a loop level with three sets and two loops per set.
                loopFire = true;
                if (enemyDisplay == 0)
                {
                    clearedTime.Start();


                    if (clearedTime.Elapsed.Seconds < 2)
                    {
                        
                        if (clearedTime.Elapsed.Seconds > 0)
                        {
                            if (!cueHandleLoop)
                            {
                                Sound.PlayTechno();
                                cueHandleLoop = true;
                            }
                        }
                       
                        ammoError = false;




                    }
                    if (clearedTime.Elapsed.Seconds >= 2)
                    {
                        loopReset();
                        bunnyDeclare();
                        loopRun++;
                        
                        clearedTime.Stop();
                        cueHandleLoop = false;
                        clearedTime.Reset();
                        activityTime.Stop();
                        activityTime.Reset();
                        activityTime.Start();
                        //Logging user input
                        initialWrite = false;
                        // shots restarts so the new set's first run is again loop 1 of 2.
                        shots = 0;
                    }


                }

                if (loopRun == 0)
                {
                    stage0enemies = numEnemies;
                    xColor = Color.Navy;
                    yColor = Color.MediumVioletRed;
                }
                if (loopRun == 1)
                {
                    stage1enemies = numEnemies;
                    xColor = Color.Gray;
                    yColor = Color.Gray;
                }
                if (loopRun == 2)
                {
                    xColor = bgColor;
                    yColor = bgColor;
                    stage2enemies = numEnemies;
                }

                //Only needed for Level 5 as this is the last level that contains strong bunnies AND loops counts problems.
                for (int idx = 0; idx < numEnemies; idx++)

                {
                    // The stage count was just set to numEnemies, so taking one off per shared
                    // pair counts cells instead of entries. Two patterns of six entries that share
                    // two cells count ten.
                    for (int idy = 0; idy < idx; idy++)
                    {
                        if (bunnyY[idx] == bunnyY[idy] && bunnyX[idx] == bunnyX[idy])
                        {
                            if (loopRun == 0)
                            {
                                stage0enemies--;
                            }
                            if (loopRun == 1)
                            {
                                stage1enemies--;
                            }
                            if (loopRun == 2)
                            {
                                stage2enemies--;
                            }
                        }
                    }
                }


                //End game screen
                if (loopRun == 3)
                {
                    // After the third set, the final score screen replaces the level-complete
                    // screen.
                    endGame();
                }


                activity = "Look at the pattern above to make the following loops and nested loops: \n1: 'for (int y =" + logYstart + "; y <= 5; y+=" + logYincrease + ";)\nfor (int x =" + logXstart + "; x <= 10; x+=" + logXincrease + ";)'  2: 'for (int y =" + logYstart2 + "; y <= 5; y+=" + logYincrease2 + ";)\nfor (int x =" + logXstart2 + "; x <= 10; x+=" + logXincrease2 + ";)'";
            }
        }

        /// <summary>
        /// Final score screen after level 5. It plays the end music once, shows this level's cures,
        /// resupplies and points with the running totals, and offers a replay of level 5 or quit.
        /// </summary>
        private void endGame()
        {
            

            if (!happyPlay)
            {
                Sound.BGstop();
                Sound.PlayHappy();
                happyPlay = true;
            }
            enemiesCured = stage0enemies + stage1enemies + stage2enemies;
            // 50 points per cured bunny, less 500 per resupply: 27 cures and one resupply give
            // 1350 - 500 = 850. The totals take this only when a button is used.
            points = ((stage0enemies + stage1enemies + stage2enemies) * 50) - (500 * numResets);
            fireOrdered = false;
            Rectangle startupRect = new Rectangle(0, 0, resolutionWidth, resolutionHeight);

            sprites.Draw(gameOverScreen, startupRect, Color.White);
            BoundingBox actionBox = new BoundingBox(new Vector3(595, 399, 0), new Vector3(756, 458, 0));


            BoundingBox quitBox = new BoundingBox(new Vector3(575, 501, 0), new Vector3(765, 570, 0));
            mouseimg = mouseimg2;

            sprites.DrawString(end_font, "Enemies Cured This Level: " + Convert.ToString(enemiesCured), new Vector2(25, 250), Color.Black);
            sprites.DrawString(end_font, "Ammunition Resupplies: " + Convert.ToString(numResets), new Vector2(25, 280), Color.Black);
            sprites.DrawString(end_font, "Points Earned: " +
                "\n    Enemies Cured: " + Convert.ToString(enemiesCured) + " * 50 = " + ((stage0enemies + stage1enemies + stage2enemies) * 50) +
                "\n   --Resupplies: " + numResets + " * 500 = " + numResets * 500 +
                "\n    = " + (points), new Vector2(25, 310), Color.Black);

            sprites.DrawString(end_font, "Bunnies Who Were Happier Being Evil: " + Convert.ToString(randomCured), new Vector2(25, 410), Color.Black);
            sprites.DrawString(end_font, "Total Points: " + (points+totalPoints), new Vector2(25, 500), Color.Black);
            sprites.DrawString(end_font, "Total Enemies Cured: " + (enemiesCured+totalEnemies), new Vector2(25, 540), Color.Black);
            //end game reset button
            if (mouseBox.Intersects(actionBox) && current_mouse.LeftButton == ButtonState.Pressed)
            {
                // Replay acts on press. It clears level 5's state, adds the points to the totals
                // and lays out a new level 5 set; the background music comes back only if sound is
                // on.
                Sound.Play("QUICKCL");

                fireOrdered = false;
                movePossible = true;
                targetPosX = 0;
                targetPosY = 0;

                array_maxX = 1;
                array_maxY = 1;
                instructionArrow = false;
                for (int i = 0; i < bunnyHit.Length; i++)
                {
                    bunnyHit[i] = 0;
                }
                loopRun = 0;
                stage0enemies = 0;
                stage1enemies = 0;
                stage2enemies = 0;
                numResets = 0;
                totalPoints += points;
                totalEnemies += enemiesCured;

                loopReset();
                bunnyDeclare();
                cueHandleLoop = false;
                


                //Play Background Music
                Sound.Happystop();
                if (soundButton == soundOn) Sound.BG();
                happyPlay = false;
                initialWrite = false;
                sets = 3;
                shots = 0;
            }

            //quit game button
            if (mouseBox.Intersects(quitBox) && current_mouse.LeftButton == ButtonState.Pressed)
            {
                // Quit writes the final times and closes the log before exiting.
                tw.WriteLine("Time to complete level (including Score screen): " + levelTime.Elapsed);
                tw.WriteLine("Time to complete Game (including Score screen): " + overallTime.Elapsed);
                tw.Close();
                this.Exit();

            }
        }

        /// <summary>
        /// Clears a loop set without laying out a new one. Misses are cleared over the current
        /// array, the loop dials go to start 0, maximum 1 and step 1, hits and layout counters are
        /// zeroed, errors and the reset prompt are cleared, and the panel returns to page 1. Until
        /// bunnyDeclare runs, numEnemies is 0, so drawBunnies would report enemyDisplay 0, the
        /// cleared state.
        /// </summary>
        private void loopReset()
        {

            for (int x = 0; x < array_maxX; x++)
            {

                for (int y = 0; y < array_maxY; y++)
                {

                    missed[x, y] = false;

                }

            }
            fireOrdered = false;
            movePossible = true;
            targetPosX = 0;
            targetPosY = 0;
           
            resetPressed = false;
            loopXmax = 1;
            loopYmax = 1;
            if (level == 2)
            {
                loopXmax = 1;
            }
           
            loopIndex = 0;
            loopIndexY = 0;
            displayNum = loopIndex;
            displayNumY = loopIndexY;
            increaseNum = 1;
            increaseNumY = 1;
            shotTime.Stop();
            shotTime.Reset();
            for (int i = 0; i < bunnyHit.Length; i++)
            {
                bunnyHit[i] = 0;
            }
            enemies = 0;
            enemies2 = 0;
            numEnemies = 0;
            bunny = 0;
            bunnyError = false; 
            ammoError = false;

            instructionSequence = 1;

            maxXbunny = 0;
            minXbunny = 10;
            resetRun = false;

        }

        /// <summary>
        /// Level-complete screen for levels 1 to 4, with the same score figures as endGame.
        /// Continue goes to the next level, and the lower button replays this one.
        /// </summary>
        private void nextLevelScreen()
        {

            enemiesCured = stage0enemies + stage1enemies + stage2enemies;
            points = ((stage0enemies + stage1enemies + stage2enemies) * 50) - (500 * numResets);
            fireOrdered = false;
            Rectangle levelEndRect = new Rectangle(0, 0, resolutionWidth, resolutionHeight);
            sprites.Draw(LevelComplete, levelEndRect, Color.White);
            BoundingBox actionBox = new BoundingBox(new Vector3(491, 257, 0), new Vector3(694, 324, 0));

            BoundingBox quitBox = new BoundingBox(new Vector3(491, 387, 0), new Vector3(694, 444, 0));
            mouseimg = mouseimg2;

            sprites.DrawString(end_font, "Enemies Cured This Level: " + Convert.ToString(enemiesCured), new Vector2(25, 250), Color.Black);
            sprites.DrawString(end_font, "Ammunition Resupplies: " + Convert.ToString(numResets), new Vector2(25, 280), Color.Black);
            sprites.DrawString(end_font, "Points Earned: " +
                "\n    Enemies Cured: " + Convert.ToString(enemiesCured) + " * 50 = " + ((stage0enemies + stage1enemies + stage2enemies) * 50) +
                "\n   --Resupplies: " + numResets + " * 500 = " + numResets * 500 +
                "\n    = " + points, new Vector2(25, 310), Color.Black);

            sprites.DrawString(end_font, "Bunnies Who Were Happier Being Evil: " + Convert.ToString(randomCured), new Vector2(25, 410), Color.Black);
            sprites.DrawString(end_font, "Total Points: " + (points + totalPoints), new Vector2(25, 500), Color.Black);
            sprites.DrawString(end_font, "Total Enemies Cured: " + (enemiesCured + totalEnemies), new Vector2(25, 540), Color.Black);


            
            // Continue acts on release through continuePressed; the replay button below acts on press.
            if (mouseBox.Intersects(actionBox) && current_mouse.LeftButton == ButtonState.Pressed)
            {
                continuePressed = true;
            }
            else if (current_mouse.LeftButton == ButtonState.Released)
            {
                if (continuePressed)
                {
                    // Continue logs the level time and clears the level through reset() and
                    // loopReset() while level still holds the old value. It then raises the level,
                    // zeroes the layout counters and lays out the new level; the points go into
                    // the totals.
                    tw.WriteLine("Time to complete level (including Score screen): " + levelTime.Elapsed);
                    levelTime.Stop();
                    levelTime.Reset();

                   


                    activityTime.Stop();
                    activityTime.Reset();

                    resetRun = false;
                    reset();
                    loopReset();
                    stage0enemies = 0;
                    stage1enemies = 0;
                    stage2enemies = 0;
                    numResets = 0;
                    fireOrdered = false;
                    loopRun = 0;
                    level++;
                    
                    numEnemies = 0;
                    bunny = 0;
                    enemies = 0;
                    array_maxX = 1;
                    array_maxY = 1;
                    maxXbunny = 0;
                    bunnyDeclare();
                    Sound.Play("QUICKCL");
                    movePossible = true;
                    targetPosX = 0;
                    targetPosY = 0;
                    // Resetting levelStartTime reopens the first-second window in which the level's
                    // instructions return to step 1 with the panel open.
                    levelStartTime.Reset();
                    numResets = 0;
                    totalPoints += points;
                    totalEnemies += enemiesCured;
                    for (int i = 0; i < bunnyHit.Length; i++)
                    {
                        bunnyHit[i] = 0;
                    }
                    clearedTime.Reset();
                    cueHandleLoop = false;
                    initialWrite = false;
                    sets = 3;
                    shots = 0;
                   
                }
                continuePressed = false;
            }

            //Used to restart Level from beginning
            if (mouseBox.Intersects(quitBox) && current_mouse.LeftButton == ButtonState.Pressed)
            {
                // Replay keeps the level: it does the same clearing, lays out a new set and writes
                // a log marker, and this level's points still go into the totals.
                resetRun = false;
                reset();
                loopReset();
                Sound.Play("QUICKCL");
                fireOrdered = false;
                movePossible = true;
                targetPosX = 0;
                targetPosY = 0;
                array_maxX = 1;
                array_maxY = 1;
                instructionArrow = false;

                for (int i = 0; i < bunnyHit.Length; i++)
                {
                    bunnyHit[i] = 0;
                }
                loopRun = 0;
                stage0enemies = 0;
                stage1enemies = 0;
                stage2enemies = 0;
                numResets = 0;
                totalPoints += points;
                totalEnemies += enemiesCured;

                bunnyDeclare();
                clearedTime.Reset();
                cueHandleLoop = false;

                tw.WriteLine("*******************USER RE-PLAYED LEVEL*****************");
                initialWrite = false;
                sets = 3;
                shots = 0;

            }
        }
    }
}
