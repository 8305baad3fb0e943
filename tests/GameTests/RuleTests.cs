/*
 * Tests that drive the game through Play.Run sessions check the rules behind the jobs: array
 * sizing, loop dial limits, running out of shots, shared cells on level 5, repeated patterns on
 * level 2, and the log file. Each callback acts through clicks, dials, frames and waits. It reads
 * game fields by name through p[...], p.Ints, p.Is and p.Get. Screen positions and helpers such as
 * ResetUntil, Loop and Shoot come from JobTests via the static import. Several tests pass a
 * condition to ResetUntil to reach a wanted bunny layout before asserting.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static GameTests.JobTests;

namespace GameTests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        // drawBunnies' rule: the array, centred on the 10-wide layout, covers column c once it is
        // (5 - c) * 2 wide for c <= 4 and (c - 4) * 2 wide for c > 4.
        static int Needed(int column)
        {
            // Column 0 needs (5 - 0) * 2 = 10 and column 4 needs 2, while column 5 needs 2 and
            // column 9 needs 10, so only the two edge columns demand the full width.
            return column <= 4 ? (5 - column) * 2 : (column - 4) * 2;
        }

        [Fact]
        public void ArrayCoversBunniesOnlyWhenLargeEnoughAndTheHintNamesThatSize()
        {
            Play.Run(p =>
            {
                p.OpenLevel1();
                // Column 0 is a place like any other: a bunny there stays.
                ResetUntil(p, () => Enumerable.Range(0, 10).All(frame =>
                {
                    // Each of the ten checks advances one frame, and All stops at the first false,
                    // so the condition holds only if a bunny sits in column 0 through ten frames
                    // in a row.
                    p.Frame(0, 0, false);
                    return p.Ints("bunnyX").Take(5).Contains(0);
                }));
                p.GoOn(3);
                // With a bunny in column 0, Needed gives 10, which is the largest value any column
                // can yield.
                int needed = p.Ints("bunnyX").Take(5).Max(Needed);
                Assert.Equal(10, needed);
                Assert.Contains("Hint: An array size of 10 ", p.Text);
                // Step 4 locks the dials as soon as the array covers every bunny.
                p.Dial(SizeX, SizeY, "array_maxX", 10);
                Assert.True(p.Is("allIn"));

                // After these two presses the level reads 3, which the next assert confirms.
                p.F1();
                p.F1();
                Assert.Equal(3, p["level"]);
                // This is the deepest row among the first ten bunnies. Its row is covered only
                // when the height exceeds it: for a deepest row of 3, a height of 3 fails and 4
                // passes.
                int lowest = p.Ints("bunnyY").Take(10).Max();
                p.Dial(SizeX, SizeY, "array_maxX", 10);
                p.Dial(SizeRowX, SizeY, "array_maxY", lowest);
                Assert.False(p.Is("allIn"));
                p.Dial(SizeRowX, SizeY, "array_maxY", lowest + 1);
                Assert.True(p.Is("allIn"));
            });
            Play.Run(p =>
            {
                p.OpenLevel1();
                // Without column 0 the need comes from the extremes of the current layout.
                ResetUntil(p, () => !p.Ints("bunnyX").Take(5).Contains(0) && !p.Ints("bunnyX").Take(5).Contains(9));
                p.GoOn(3);
                // For bunnies at columns 2 and 7, Needed gives 6 for each, so the hint and the
                // dial must both name 6.
                int needed = p.Ints("bunnyX").Take(5).Max(Needed);
                Assert.Contains("Hint: An array size of " + needed + " ", p.Text);
                p.Dial(SizeX, SizeY, "array_maxX", needed - 1);
                Assert.False(p.Is("allIn"));
                // Dialing toward 10 stops at the covering size, because the dial locks once allIn
                // holds.
                p.Dial(SizeX, SizeY, "array_maxX", 10);
                Assert.Equal(needed, p["array_maxX"]);
                Assert.True(p.Is("allIn"));
            });
        }

        [Fact]
        public void LogJudgesShotsAfterAReloadAndTimesActivitiesAfterAReset()
        {
            Play.Run(p =>
            {
                p.StartLevel1();
                SizeLevel1(p);
                // The same column is shot before and after the reset and the reload click, so the
                // logged shot after the reload can be judged against a known bunny.
                int column = p.Ints("bunnyX")[0];
                Shoot(p, column);
                p.Click(ResetX, ResetY);
                p.Click(514, p["fireRectPosY"] + 272);
                Shoot(p, column);

                p.SkipTo(4);
                p.Click(ResetX, ResetY);
                p.OpenPanel();
                p.Click(514, p["fireRectPosY"] + 157);
                p.Wait(1100);
                Loop(p, 0, 1, 1);
                p.SkipTo(5);
                p.F1();
                p.Click(670, 535);

                // The log is read from the working directory after the session's actions.
                string log = File.ReadAllText("Logging.txt");
                string reloaded = log.Substring(log.IndexOf("User Reload!"));
                // 14 is the length of "Correct Shot: ", so the text starts at the first value
                // logged after the first reload.
                Assert.StartsWith("True", reloaded.Substring(reloaded.IndexOf("Correct Shot: ") + 14));
                string reset = log.Substring(log.IndexOf("User RESET!"));
                // 26 skips "Time on Current Activity: ". The 1100 ms wait before the loop keeps
                // the timer after the reset from reading zero.
                Assert.DoesNotMatch("^00:00:00", reset.Substring(reset.IndexOf("Time on Current Activity: ") + 26));
            });
        }

        [Fact]
        public void LoopDialsKeepTheirLimits()
        {
            Play.Run(p =>
            {
                p.SkipTo(4);
                // The maximum stops at the array size, 10 by 5.
                Assert.False(p.Dial(MaxX, ColumnY, "loopXmax", 11));
                Assert.Equal(10, p["loopXmax"]);
                Assert.False(p.Dial(RowMaxX, RowY, "loopYmax", 6));
                Assert.Equal(5, p["loopYmax"]);
                // The step stays below the maximum and at 1 or more.
                Assert.True(p.Dial(MaxX, ColumnY, "loopXmax", 3));
                // With a maximum of 3, a step of 3 settles at 2, one below the maximum. A step of
                // 0 is raised to 1.
                Assert.False(p.Dial(StepX, ColumnY, "increaseNum", 3));
                Assert.Equal(2, p["increaseNum"]);
                Assert.False(p.Dial(StepX, ColumnY, "increaseNum", 0));
                Assert.Equal(1, p["increaseNum"]);
                // A start past the maximum drags it up; the maximum cannot drop to the start.
                Assert.True(p.Dial(StartX, ColumnY, "loopIndex", 5));
                Assert.Equal(5, p["loopXmax"]);
                Assert.True(p.Dial(MaxX, ColumnY, "loopXmax", 6));
                // The maximum cannot fall to the start, so it stays at 6.
                Assert.False(p.Dial(MaxX, ColumnY, "loopXmax", 5));
                Assert.Equal(6, p["loopXmax"]);
                // A start of 10 is held at 9, the last column.
                Assert.False(p.Dial(StartX, ColumnY, "loopIndex", 10));
                Assert.Equal(9, p["loopIndex"]);
            });
        }

        [Fact]
        public void LoopRunStopsWhenShotsRunOutAndKeepsItsLoop()
        {
            Play.Run(p =>
            {
                p.SkipTo(4);
                // Fewer than 50 bunnies keeps the shots below the 50 cells the loop visits.
                ResetUntil(p, () => p["numEnemies"] < 50);
                int shots = p["ammoAvailable"];
                // Every cell of the 10 x 5 array: more cells than shots.
                Loop(p, 0, 10, 1, 0, 5, 1);
                Assert.Equal(0, p["ammoAvailable"]);
                Assert.Equal(1, p["loopAmmo"]);
                Assert.True(p["enemyDisplay"] > 0);
                // Cast flattens the 2-D array. The number of cells marked missed must equal the
                // shots held before the loop.
                Assert.Equal(shots, p.Get<bool[,]>("missed").Cast<bool>().Count(m => m));
                // The message appears only after a short wait.
                p.Wait(100);
                Assert.Contains("You ran out of ammo!", p.Text);
            });
        }

        [Fact]
        public void Level5SharedCellsMakeStrongBunniesAndCountOnceInTheScore()
        {
            Play.Run(p =>
            {
                p.SkipTo(5);
                p.Wait(1100);
                p.OpenPanel();
                ResetUntil(p, () => p.Ints("bunnyHit").Contains(2));
                int[] x = p.Ints("bunnyX"), y = p.Ints("bunnyY"), hit = p.Ints("bunnyHit");
                int n = p["numEnemies"], pairs = 0;
                // For each pair of bunnies on one cell, the earlier one has hit 1 and the later
                // one hit 2.
                for (int later = 0; later < n; later++)
                {
                    for (int earlier = 0; earlier < later; earlier++)
                    {
                        if (x[later] == x[earlier] && y[later] == y[earlier])
                        {
                            pairs++;
                            Assert.Equal(1, hit[earlier]);
                            Assert.Equal(2, hit[later]);
                        }
                    }
                }
                Assert.Equal(n, p["ammoAvailable"]);
                // Shots match the bunny count, but the score counts cells: for 6 bunnies with one
                // shared cell, pairs is 1 and the score is 5.
                Assert.Equal(n - pairs, p["stage0enemies"]);
                Assert.Equal(n - pairs, p["enemyDisplay"]);
            });
        }

        [Fact]
        public void Level2RedrawsARepeatedPatternOnceAndNotAfterAReplay()
        {
            Play.Run(p =>
            {
                p.SkipTo(2);
                p.Wait(1100);
                Level2Step7(p);
                Tuple<int, int>[] sets = new Tuple<int, int>[3];
                for (int set = 0; set < 3; set++)
                {
                    // Each set is recorded before it runs. Three distinct records mean a repeated
                    // pattern was redrawn rather than played again.
                    sets[set] = Tuple.Create(p["xStart"], p["xIncrease"]);
                    Loop(p, p["xStart"], 10, p["xIncrease"]);
                    p.Wait(2100);
                }
                Assert.Equal(3, sets.Distinct().Count());
                Assert.Equal(3, p["loopRun"]);

                // Replay, then a first set like the last play's third, which is no repeat.
                p.Click(590, 415);
                // The replay click clears the run count.
                Assert.Equal(0, p["loopRun"]);
                p.OpenPanel();
                // The first set is made equal to the last play's third set. It must still count as
                // run 1 and not as a repeat.
                ResetUntil(p, () => Tuple.Create(p["xStart"], p["xIncrease"]).Equals(sets[2]));
                Level2Step7(p);
                Loop(p, p["xStart"], 10, p["xIncrease"]);
                p.Wait(2100);
                Assert.Equal(1, p["loopRun"]);
                Tuple<int, int> second = Tuple.Create(p["xStart"], p["xIncrease"]);
                Assert.NotEqual(sets[2], second);
                // The second set stays, and its dials hold.
                Assert.True(p.Dial(MaxX, ColumnY, "loopXmax", 10));
                p.Wait(200);
                Assert.Equal(second, Tuple.Create(p["xStart"], p["xIncrease"]));
                Assert.Equal(10, p["loopXmax"]);
            });
        }
    }
}
