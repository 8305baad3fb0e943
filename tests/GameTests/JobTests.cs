/*
 * Drives a real Game1 through Play, with one xUnit fact per job. Each fact runs inside Play.Run on
 * a fresh game, reaches its level and step by clicks, F1 presses and panel steps, then asserts on
 * the game's private fields, which are read by name. The helpers share the hit-box constants and
 * build on one another. SizeLevel1 and Shoot expect level 1's panel at step 4, as StartLevel1
 * leaves it. Loop expects free loop dials, as Level2Step7 or a skip to level 4 leaves them, and
 * LoopOnBunny narrows Loop to one cell. A shot or run is fired by a click on the fire box and is
 * over once fireOrdered turns false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using MercuryParticleEngine.Emitters;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame1;
using Xunit;

namespace GameTests
{
    /// <summary>One test for each job the game offers, numbered as in JOBS.md.</summary>
    public class JobTests
    {
        // Hit boxes of the 800 x 600 window.
        internal const int FireX = 300, FireY = 460, ResetX = 300, ResetY = 495;
        /// <summary>
        /// Each dial is turned by Play.Dial, which clicks 5 pixels below y to raise the value and
        /// 22 below to lower it; the Size and Index dials share a y, with a second x for the row
        /// value.
        /// </summary>
        internal const int SizeX = 584, SizeY = 471, SizeRowX = 534;
        internal const int IndexX = 584, IndexY = 516, IndexRowX = 534;
        /// <summary>
        /// ColumnY is the row of the column loop's dials and RowY the row of the nested row loop's
        /// dials; StepX serves both for the step.
        /// </summary>
        internal const int ColumnY = 539, RowY = 506, StartX = 495, MaxX = 585, RowStartX = 475, RowMaxX = 575, StepX = 675;

        // Level 1 from step 4: the array sized to cover every bunny, then to 10 at step 5, so an
        // index is a layout column.
        internal static void SizeLevel1(Play p)
        {
            // This turn is left unchecked, since at step 4 an array covering every bunny is
            // enough; the checked turn to exactly 10 comes after GoOn reaches step 5.
            p.Dial(SizeX, SizeY, "array_maxX", 10);
            p.GoOn();
            Assert.True(p.Dial(SizeX, SizeY, "array_maxX", 10));
        }

        /// <summary>
        /// Dial asserts on each value, so a dial that cannot reach it fails the test before
        /// anything is fired; the row defaults to 0 for level 1's single row.
        /// </summary>
        internal static void Shoot(Play p, int column, int row = 0)
        {
            Assert.True(p.Dial(IndexX, IndexY, "targetPosX", column));
            Assert.True(p.Dial(IndexRowX, IndexY, "targetPosY", row));
            p.Click(FireX, FireY);
            // One shot gets 2000 ms of real time to clear fireOrdered, where Loop allows 20000 ms
            // for a whole run; an idle frame with the button up follows before the caller reads
            // the result.
            Assert.True(p.WaitFor(() => !p.Is("fireOrdered"), 2000));
            p.Frame(0, 0, false);
        }

        internal static int EmptyColumn(Play p)
        {
            // Only the first numEnemies entries of bunnyX count. With bunnyX starting {2, 0, 5}
            // and numEnemies 3, columns 0 and 2 are taken and 1 is returned. First throws if all
            // ten columns are taken.
            return Enumerable.Range(0, 10).First(c => !p.Ints("bunnyX").Take(p["numEnemies"]).Contains(c));
        }

        // Level 2's panel from step 1 to step 7, where every loop dial is free.
        internal static void Level2Step7(Play p)
        {
            // Waits for the panel to rise, then five GoOn clicks move it from step 1 to step 6.
            p.OpenPanel();
            p.GoOn(5);
            // Step 6 frees the maximum until it passes the last bunny.
            p.Dial(MaxX, ColumnY, "loopXmax", 10);
            // Fails here, rather than at the loop, if the dial stops before passing maxXbunny.
            Assert.True(p["loopXmax"] > p["maxXbunny"]);
            p.GoOn();
        }

        // Takes the Reset menu's Reset until the new set fits.
        internal static void ResetUntil(Play p, Func<bool> fits)
        {
            // fits is tested before each round, so a set that already fits costs no reset; the
            // loop gives up after 200 rounds, and the Assert below then fails.
            for (int i = 0; i < 200 && !fits(); i++)
            {
                p.Click(ResetX, ResetY);
                p.OpenPanel();
                // The click is placed relative to fireRectPosY, so it follows the panel; Job09
                // shows that this offset sets resetRun off, array_maxX back to 1 and ten shots.
                p.Click(514, p["fireRectPosY"] + 157);
                p.Frame(0, 0, false);
            }
            Assert.True(fits());
        }

        // Sets the loop dials and fires; waits until the run ends. Each maximum is set before its
        // start, which must stay below it, and again after, as a start past it drags it along.
        internal static void Loop(Play p, int start, int max, int step, int rowStart = 0, int rowMax = 1, int rowStep = 1)
        {
            Assert.True(p.Dial(MaxX, ColumnY, "loopXmax", max));
            // Worked case: with the panel at start 0 and max 1, and a call for start 4 and max 10,
            // the first turn lifts max to 10 so start can climb to 4 below it; the repeated max
            // turn then still asserts 10.
            Assert.True(p.Dial(StartX, ColumnY, "loopIndex", start));
            Assert.True(p.Dial(MaxX, ColumnY, "loopXmax", max));
            Assert.True(p.Dial(StepX, ColumnY, "increaseNum", step));
            // Levels above 2 add the nested row loop, set in the same max, start, max order; at
            // level 2 the row arguments are ignored.
            if (p["level"] > 2)
            {
                Assert.True(p.Dial(RowMaxX, RowY, "loopYmax", rowMax));
                Assert.True(p.Dial(RowStartX, RowY, "loopIndexY", rowStart));
                Assert.True(p.Dial(RowMaxX, RowY, "loopYmax", rowMax));
                Assert.True(p.Dial(StepX, RowY, "increaseNumY", rowStep));
            }
            p.Click(FireX, FireY);
            // Checked at once after the click, so a refused run fails here instead of waiting out
            // the 20 s limit.
            Assert.True(p.Is("fireOrdered"));
            Assert.True(p.WaitFor(() => !p.Is("fireOrdered"), 20000));
            p.Frame(0, 0, false);
        }

        // A nested loop over the one cell that holds the bunny.
        internal static void LoopOnBunny(Play p, int bunny)
        {
            // Loops from x to x + 1 and from y to y + 1 with step 1: one column and one row, so
            // the one cell holding the bunny.
            int x = p.Ints("bunnyX")[bunny], y = p.Ints("bunnyY")[bunny];
            Loop(p, x, x + 1, 1, y, y + 1, 1);
        }

        static Cue BackgroundMusic()
        {
            // Reads Sound's private static BGLoop cue by reflection; GetValue takes null because
            // the field is static.
            return (Cue)typeof(Sound).GetField("BGLoop", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void Job01_StartScreenThenLevel1WithTenShots()
        {
            Play.Run(p =>
            {
                p.Frame(0, 0, false);
                Assert.Equal(0, p["level"]);
                // On the start screen the two cursor textures are the same object, and the
                // background cue is already playing.
                Assert.Same(p.Get<Texture2D>("mouseimg2"), p.Get<Texture2D>("mouseimg"));
                Assert.True(BackgroundMusic().IsPlaying);
                // The start box moves the game from level 0 to level 1 with 10 shots.
                p.Click(590, 290);
                Assert.Equal(1, p["level"]);
                Assert.Equal(10, p["ammoAvailable"]);
            });
        }

        [Fact]
        public void Job02_Level1RefusesSmallArrayThenCuresAndMisses()
        {
            Play.Run(p =>
            {
                p.StartLevel1();
                // Firing at step 4, before the array is sized, is refused: bunnyError is set, the
                // message shows, and no shot is spent.
                p.Click(FireX, FireY);
                p.Wait(100);
                Assert.True(p.Is("bunnyError"));
                Assert.Contains("Your array is too small!", p.Text);
                Assert.Equal(10, p["ammoAvailable"]);

                // The click at this offset under the panel clears the error, as Job10 asserts,
                // before the array is sized.
                p.Click(514, p["fireRectPosY"] + 257);
                SizeLevel1(p);
                int column = p.Ints("bunnyX")[0];
                Shoot(p, column);
                Assert.Equal(1, p.Ints("bunnyHit")[0]);
                Assert.Equal(9, p["ammoAvailable"]);
                // One hit lowers enemyDisplay from level 1's five to 4; the miss below marks
                // missed[empty, 0] and leaves the count at 4.
                Assert.Equal(4, p["enemyDisplay"]);

                int empty = EmptyColumn(p);
                Shoot(p, empty);
                Assert.True(p.Get<bool[,]>("missed")[empty, 0]);
                Assert.Equal(4, p["enemyDisplay"]);
            });
        }

        [Fact]
        public void Job03_Level2ForLoopCuresTheSet()
        {
            Play.Run(p =>
            {
                p.SkipTo(2);
                // Waits out the same 1100 ms that OpenLevel1 waits before the panel is opened.
                p.Wait(1100);
                Level2Step7(p);
                Assert.Equal(7, p["instructionSequence"]);
                int bunnies = p["numEnemies"];
                // Runs from xStart in steps of xIncrease up to 10; afterwards every bunny is hit
                // and neither loop ammo nor plain ammo remains.
                Loop(p, p["xStart"], 10, p["xIncrease"]);
                Assert.Equal(0, p["enemyDisplay"]);
                Assert.Equal(0, p["loopAmmo"]);
                Assert.Equal(0, p["ammoAvailable"]);
                Assert.Equal(bunnies, p.Ints("bunnyHit").Count(h => h == 1));
            });
        }

        [Fact]
        public void Job04_Level3TwoDimensionalShotCures()
        {
            Play.Run(p =>
            {
                p.SkipTo(3);
                Assert.True(p.Dial(SizeX, SizeY, "array_maxX", 10));
                Assert.True(p.Dial(SizeRowX, SizeY, "array_maxY", 5));
                // A 10 by 5 array covers every bunny, which allIn reports.
                Assert.True(p.Is("allIn"));
                Shoot(p, p.Ints("bunnyX")[3], p.Ints("bunnyY")[3]);
                Assert.Equal(1, p.Ints("bunnyHit")[3]);
                Assert.Equal(9, p["enemyDisplay"]);

                // An odd array's cells sit half a cell off the bunnies; index x still hits the
                // bunny in layout column x + (10 - 9) / 2.
                ResetUntil(p, () => Enumerable.Range(0, 3).All(frame =>
                {
                    // Three successive frames must each show the first ten columns within 1..8, so
                    // the 9-wide array's half-cell shift still reaches every bunny.
                    p.Frame(0, 0, false);
                    return p.Ints("bunnyX").Take(10).All(column => column > 0 && column < 9);
                }));
                Assert.True(p.Dial(SizeX, SizeY, "array_maxX", 9));
                Assert.True(p.Dial(SizeRowX, SizeY, "array_maxY", 5));
                Shoot(p, p.Ints("bunnyX")[3], p.Ints("bunnyY")[3]);
                Assert.Equal(1, p.Ints("bunnyHit")[3]);
            });
        }

        [Fact]
        public void Job05_Level4NestedLoopCuresTheSet()
        {
            Play.Run(p =>
            {
                p.SkipTo(4);
                // Reached through levels 2 and 3, the set holds its pattern's entries alone.
                Assert.Equal((4 - p["yStart"]) / p["yIncrease"] + 1, p["numEnemies"] / ((9 - p["xStart"]) / p["xIncrease"] + 1));
                // Worked case: xStart 1 and xIncrease 2 over 0..9 give (9 - 1) / 2 + 1 = 5
                // columns, and yStart 0 and yIncrease 2 over 0..4 give 3 rows: the 15 bunnies the
                // check above then demands.
                Loop(p, p["xStart"], 10, p["xIncrease"], p["yStart"], 5, p["yIncrease"]);
                Assert.Equal(0, p["enemyDisplay"]);
                Assert.Equal(0, p["ammoAvailable"]);
                // The cleared set gives way to the second of three, its labels in grey.
                p.Wait(2100);
                Assert.Equal(1, p["loopRun"]);
                Assert.Equal(Color.Gray, p.Get<Color>("xColor"));
            });
        }

        [Fact]
        public void Job06_Level5StrongBunnyNeedsTwoHitsThenQuit()
        {
            Play.Run(p =>
            {
                p.SkipTo(5);
                p.Wait(1100);
                p.OpenPanel();
                // A set with no shared cell is reset until one has a strong bunny.
                ResetUntil(p, () => p.Ints("bunnyHit").Contains(2));
                p.GoOn();
                // bunnyHit 2 marks the strong bunny. The first loop on its cell leaves it at 0,
                // and only the second reaches the 1 that the other tests read as a hit.
                int strong = Array.IndexOf(p.Ints("bunnyHit"), 2);
                LoopOnBunny(p, strong);
                Assert.Equal(0, p.Ints("bunnyHit")[strong]);
                LoopOnBunny(p, strong);
                Assert.Equal(1, p.Ints("bunnyHit")[strong]);

                bool exited = false;
                p.Game.Exiting += (sender, e) => exited = true;
                p.F1();
                p.Click(670, 535);
                // RunOneFrame runs a full Update and Draw, where Play.Frame runs Draw alone; the
                // Exiting handler sets exited, and the log must then hold the closing time.
                p.Game.RunOneFrame();
                Assert.True(exited);
                Assert.Contains("Time to complete Game", File.ReadAllText("Logging.txt"));
            });
        }

        [Fact]
        public void Job07_LevelCompleteScoresReplaysAndContinues()
        {
            Play.Run(p =>
            {
                p.StartLevel1();
                SizeLevel1(p);
                // One reload from the Reset menu costs 500 points.
                p.Click(ResetX, ResetY);
                p.Click(514, p["fireRectPosY"] + 272);
                Assert.Equal(1, p["numResets"]);
                for (int i = 0; i < 5; i++)
                {
                    Shoot(p, p.Ints("bunnyX")[i]);
                }
                p.Wait(2100);
                // Five hits at 50 each, less 500 for the one reset: 250 - 500 = -250.
                Assert.Equal(5 * 50 - 500, p["points"]);

                // This click replays level 1, giving five bunnies and ten shots again without
                // raising the level.
                p.Click(590, 415);
                Assert.Equal(1, p["level"]);
                Assert.Equal(5, p["enemyDisplay"]);
                Assert.Equal(10, p["ammoAvailable"]);

                p.OpenPanel();
                // Three GoOn clicks bring the replay to step 4, where SizeLevel1 starts.
                p.GoOn(3);
                SizeLevel1(p);
                for (int i = 0; i < 5; i++)
                {
                    Shoot(p, p.Ints("bunnyX")[i]);
                }
                p.Wait(2100);
                // With no reset this time the level scores 5 * 50 = 250.
                Assert.Equal(250, p["points"]);
                p.Click(590, 290);
                Assert.Equal(2, p["level"]);
                // totalPoints adds both plays of level 1, -250 and then 250, for 0.
                Assert.Equal(-250 + 250, p["totalPoints"]);
            });
        }

        [Fact]
        public void Job08_InstructionPanelStepsAndToggles()
        {
            Play.Run(p =>
            {
                p.SkipTo(3);
                p.Wait(1100);
                p.OpenPanel();
                // Text joins the three text fields: step 2 must change it, and Go Back must
                // restore it exactly.
                string first = p.Text;
                p.GoOn();
                Assert.Equal(2, p["instructionSequence"]);
                Assert.NotEqual(first, p.Text);
                p.Click(p.Get<BoundingBox>("GoBackBox"));
                Assert.Equal(1, p["instructionSequence"]);
                Assert.Equal(first, p.Text);

                // The click closes the panel, and fireRectPosY reaching 413 or more within 3 s
                // shows it has slid down; a second click reopens it.
                p.Click(600, 430);
                Assert.False(p.Is("panelOpen"));
                Assert.True(p.WaitFor(() => p["fireRectPosY"] >= 413, 3000));
                p.Click(600, 430);
                Assert.True(p.Is("panelOpen"));
                p.OpenPanel();
            });
        }

        [Fact]
        public void Job09_ResetMenuResetsAndReloads()
        {
            Play.Run(p =>
            {
                p.StartLevel1();
                SizeLevel1(p);
                // A miss spends one of the ten shots and marks a missed cell, which the reload
                // below must clear.
                Shoot(p, EmptyColumn(p));
                Assert.Equal(9, p["ammoAvailable"]);

                p.Click(ResetX, ResetY);
                Assert.True(p.Is("resetRun"));
                // At offset 272 the menu reloads: five shots, one counted reset, and no missed
                // cell left.
                p.Click(514, p["fireRectPosY"] + 272);
                Assert.Equal(5, p["ammoAvailable"]);
                Assert.Equal(1, p["numResets"]);
                Assert.DoesNotContain(true, p.Get<bool[,]>("missed").Cast<bool>());

                p.Click(ResetX, ResetY);
                // At offset 157 the menu resets the level instead: resetRun off, the array back to
                // size 1, and ten shots.
                p.Click(514, p["fireRectPosY"] + 157);
                Assert.False(p.Is("resetRun"));
                Assert.Equal(1, p["array_maxX"]);
                Assert.Equal(10, p["ammoAvailable"]);
            });
        }

        [Fact]
        public void Job10_ErrorsShowTryAgainAndReload()
        {
            Play.Run(p =>
            {
                p.StartLevel1();
                p.Click(FireX, FireY);
                p.Wait(100);
                p.Click(514, p["fireRectPosY"] + 257);
                Assert.False(p.Is("bunnyError"));
                Assert.DoesNotContain("too small", p.Text);

                SizeLevel1(p);
                int empty = EmptyColumn(p);
                // Ten misses spend every shot, so the eleventh fire sets ammoError.
                for (int i = 0; i < 10; i++)
                {
                    Shoot(p, empty);
                }
                p.Click(FireX, FireY);
                p.Wait(100);
                Assert.True(p.Is("ammoError"));
                Assert.Contains("You ran out of ammo!", p.Text);
                // The same offset that cleared bunnyError here reloads with five shots and counts
                // a reset.
                p.Click(514, p["fireRectPosY"] + 257);
                Assert.False(p.Is("ammoError"));
                Assert.Equal(5, p["ammoAvailable"]);
                Assert.Equal(1, p["numResets"]);
            });
        }

        [Fact]
        public void Job11_SoundButtonStopsAndRestartsMusic()
        {
            Play.Run(p =>
            {
                p.Click(590, 290);
                // The sound box swaps the button texture to soundOff and stops the BGLoop cue; a
                // second click swaps it back and plays the cue again.
                p.Click(240, 535);
                Assert.Same(p.Get<Texture2D>("soundOff"), p.Get<Texture2D>("soundButton"));
                Assert.True(BackgroundMusic().IsStopped);
                p.Click(240, 535);
                Assert.Same(p.Get<Texture2D>("soundOn"), p.Get<Texture2D>("soundButton"));
                Assert.True(BackgroundMusic().IsPlaying);
            });
        }

        [Fact]
        public void Job12_F1SkipsLevelsThenShowsFinalScreen()
        {
            Play.Run(p =>
            {
                p.SkipTo(2);
                // After skipping to level 2, the ammo equals the bunny count and the array is
                // already 10 wide.
                Assert.Equal(p["numEnemies"], p["ammoAvailable"]);
                Assert.Equal(10, p["array_maxX"]);
                // After a cleared set and a logged run on the next, F1 opens the next level at its
                // first set and intro, and its first run gets a header of its own in the log.
                p.SkipTo(4);
                Loop(p, p["xStart"], 10, p["xIncrease"], p["yStart"], 5, p["yIncrease"]);
                p.Wait(2100);
                LoopOnBunny(p, 0);
                // Started just before F1, so it is an upper bound on the level time logged for
                // level 5's first run.
                Stopwatch sinceF1 = Stopwatch.StartNew();
                p.F1();
                Assert.Equal(0, p["loopRun"]);
                Assert.Equal(1, p["instructionSequence"]);
                p.Wait(1100);
                p.OpenPanel();
                p.GoOn();
                LoopOnBunny(p, 0);
                // Flushes the game's log writer, so the file holds the last run before it is read.
                p.Get<TextWriter>("tw").Flush();
                string log = File.ReadAllText("Logging.txt");
                // Only the text from the last header onward is checked, so records of earlier
                // levels cannot satisfy the asserts.
                string record = log.Substring(log.LastIndexOf("New level or Activity!"));
                Assert.Contains("Level: 5", record);
                Assert.Contains("Sets Remaining: 3", record);
                string levelTime = record.Substring(record.IndexOf("Level Time: ") + 12);
                // Level Time is read up to the line end; a value of 00:00:01.2 parses to 1.2 s,
                // which must not exceed the stopwatch.
                Assert.True(TimeSpan.Parse(levelTime.Substring(0, levelTime.IndexOf('\n'))) <= sinceF1.Elapsed);
                // On level 5, F1 does not raise the level but opens the final screen, which sets
                // happyPlay.
                p.F1();
                p.Wait(100);
                Assert.Equal(5, p["level"]);
                Assert.True(p.Is("happyPlay"));
                // Play again from the final screen starts level 5 afresh.
                p.Click(675, 428);
                Assert.False(p.Is("happyPlay"));
                Assert.Equal(0, p["loopRun"]);
            });
        }

        [Fact]
        public void Job13_LogRecordsHeaderShotsAndClosingTimes()
        {
            Play.Run(p =>
            {
                p.StartLevel1();
                SizeLevel1(p);
                int column = p.Ints("bunnyX")[0];
                Shoot(p, column);
                Shoot(p, EmptyColumn(p));
                p.SkipTo(5);
                p.F1();
                p.Click(670, 535);
                // The strings may appear anywhere in the file; fire_on[column][0] is the shot on
                // bunny 0's column.
                string log = File.ReadAllText("Logging.txt");
                Assert.Contains("New level or Activity!", log);
                Assert.Contains("Array size: 10", log);
                Assert.Contains("int fire_on[" + column + "][0];", log);
                Assert.Contains("Correct Shot: True", log);
                Assert.Contains("Correct Shot: False", log);
                Assert.Contains("Time to complete Game (including Score screen):", log);
            });
            // Closing the window mid-level, as SDL's close event does, still keeps the last record.
            Play.Run(p =>
            {
                p.StartLevel1();
                SizeLevel1(p);
                Shoot(p, EmptyColumn(p));
                // Exit is requested directly, and one full frame lets the game act on it before
                // the log is read.
                p.Game.Exit();
                p.Game.RunOneFrame();
                Assert.Contains("Correct Shot: False", File.ReadAllText("Logging.txt"));
            });
        }

        [Fact]
        public void Job14_ExplosionSitsOnTargetOnlyDuringShot()
        {
            Play.Run(p =>
            {
                p.StartLevel1();
                SizeLevel1(p);
                Assert.True(p.Dial(IndexX, IndexY, "targetPosX", 3));
                p.Click(FireX, FireY);
                p.Wait(100);
                // 100 ms into the shot, the explosion sits 15 pixels right of and below the
                // target; by 1000 ms it is parked at (2000, 2000), outside the 800 x 600 window.
                Vector2 target = p.Get<Vector2>("target");
                Assert.Equal(target + new Vector2(15, 15), p.Get<Emitter>("explosion").Position);
                p.Wait(900);
                Assert.Equal(new Vector2(2000, 2000), p.Get<Emitter>("explosion").Position);
            });
        }

        [Fact]
        public void Job15_EveryCueThatTheCodePlaysIsInTheSoundBank()
        {
            Play.Run(p =>
            {
                foreach (string name in new[] { "Techno", "implosion", "battle029 2", "CARDSBU", "Loop_95", "HappySoHappy", "QUICKCL", "TICK", "errorBeep2" })
                {
                    // The cue name is passed as the assert message, so a failure shows which cue
                    // did not play.
                    Assert.True(Sound.Play(name).IsPlaying, name);
                }
            });
        }
    }
}
