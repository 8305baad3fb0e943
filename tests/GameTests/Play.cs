using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using WindowsGame1;

namespace GameTests
{
    /// <summary>
    /// A real Game1, started as Program.Main starts it, played frame by frame: each frame sets the
    /// mouse fields as Update would and calls Draw, where all game logic runs.
    /// </summary>
    sealed class Play : IDisposable
    {
        // MonoGame binds itself to the first thread that touches it, so every game lives on this one.
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Play()
        {
            new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true }.Start();
        }

        public static void Run(Action<Play> body)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        using (Play play = new Play())
                        {
                            body(play);
                        }
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
        }

        // The game reads the mouse again inside Draw, from the X server, so a press is made there too.
        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        static extern int XSync(IntPtr display, bool discard);

        [DllImport("libXtst.so.6")]
        static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool isPress, ulong delay);

        static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);
        static readonly Delegate pumpEvents = (Delegate)typeof(Game).Assembly.GetType("Sdl").GetField("PumpEvents").GetValue(null);
        static bool held;

        public readonly Game1 Game = new Game1();
        readonly Stopwatch clock = Stopwatch.StartNew();

        Play()
        {
            // Disposing a game shuts OpenAL down and nothing in MonoGame opens it again.
            typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController").GetMethod("EnsureInitialized").Invoke(null, null);
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            // Closed as Quit closes it; an open log's buffer would land in a later game's log
            // whenever the collector finalizes it.
            Get<TextWriter>("tw").Dispose();
            Game.Dispose();
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(Game);
        }

        public int this[string name]
        {
            get { return Get<int>(name); }
        }

        public bool Is(string name)
        {
            return Get<bool>(name);
        }

        public void Frame(int x, int y, bool pressed)
        {
            Field("mouseX").SetValue(Game, x);
            Field("mouseY").SetValue(Game, y);
            if (pressed != held)
            {
                XTestFakeButtonEvent(display, 1, pressed, 0);
                XSync(display, false);
                held = pressed;
                // SDL takes the new button state once it has read the event.
                SpinWait.SpinUntil(() =>
                {
                    pumpEvents.DynamicInvoke();
                    return Mouse.GetState().LeftButton == (pressed ? ButtonState.Pressed : ButtonState.Released);
                }, 1000);
            }
            ButtonState left = pressed ? ButtonState.Pressed : ButtonState.Released;
            Field("current_mouse").SetValue(Game, new MouseState(x, y, 0, left, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            typeof(Game1).GetMethod("Draw", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game, new object[] { new GameTime(clock.Elapsed, TimeSpan.FromMilliseconds(16)) });
            Game.GraphicsDevice.Present();
        }

        public void Click(int x, int y)
        {
            Frame(x, y, true);
            Frame(x, y, false);
        }

        public void Click(BoundingBox box)
        {
            Click((int)(box.Min.X + box.Max.X) / 2, (int)(box.Min.Y + box.Max.Y) / 2);
        }

        // Frames with the mouse away from every control, for ms of real time.
        public void Wait(int ms)
        {
            Stopwatch waited = Stopwatch.StartNew();
            do
            {
                Frame(0, 0, false);
            }
            while (waited.ElapsedMilliseconds < ms);
        }

        // Frames until the condition holds, for at most ms of real time.
        public bool WaitFor(Func<bool> condition, int ms)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!condition())
            {
                if (waited.ElapsedMilliseconds > ms)
                {
                    return false;
                }
                Frame(0, 0, false);
            }
            return true;
        }

        // F1 as Update sees it: down for one update, then up.
        public void F1()
        {
            MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic);
            MethodInfo update = typeof(Game1).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (List<Keys> keys in new[] { new List<Keys> { Keys.F1 }, new List<Keys>() })
            {
                setKeys.Invoke(null, new object[] { keys });
                update.Invoke(Game, new object[] { new GameTime(clock.Elapsed, TimeSpan.FromMilliseconds(16)) });
            }
            Frame(0, 0, false);
        }

        // Clicks a dial half until the field reaches the value; false if it stops short.
        public bool Dial(int x, int y, string name, int value)
        {
            for (int i = 0; i < 12 && this[name] != value; i++)
            {
                Click(x, this[name] < value ? y + 5 : y + 22);
            }
            Frame(0, 0, false);
            return this[name] == value;
        }

        // The button's box follows the panel a frame late.
        public void GoOn(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Frame(0, 0, false);
                Click(Get<BoundingBox>("GoOnBox"));
                Frame(0, 0, false);
            }
        }

        public void OpenPanel()
        {
            WaitFor(() => this["fireRectPosY"] <= 125, 3000);
        }

        // Start, and level 1's panel open once it stops holding step 1.
        public void OpenLevel1()
        {
            Click(590, 290);
            Wait(1100);
            OpenPanel();
        }

        // Start, then Go On to level 1's step 4.
        public void StartLevel1()
        {
            OpenLevel1();
            GoOn(3);
        }

        // Skips to the level with F1 from the start screen.
        public void SkipTo(int level)
        {
            while (this["level"] < level)
            {
                F1();
            }
        }

        public int[] Ints(string name)
        {
            return Get<int[]>(name);
        }

        public string Text
        {
            get { return Get<string>("text") + Get<string>("text2") + Get<string>("text3"); }
        }
    }
}
