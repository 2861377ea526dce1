using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms holds one set of windows for the process: test classes that open windows
// must not run at the same time on different threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyveNor.Tests
{
    /// <summary>
    /// What the tests share: a hex view opened on a form and loaded, keys and members reached as
    /// the program's own handlers reach them.
    /// </summary>
    internal static class TestViews
    {
        public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethods(Any).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        public static ToolStripItem MenuItem(ToolStrip strip, string text)
        {
            return strip.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        /// <summary>Runs the message loop until done holds, for 10 seconds at most.</summary>
        public static void WaitFor(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the action while each modal form it opens is handed to answer, which must close it.
        /// </summary>
        public static void WithDialogs(Action action, Action<Form> answer)
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (form != null)
                    {
                        timer.Stop();
                        answer(form);
                        timer.Start();
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>A file in dir whose byte n holds (n + add) mod 256.</summary>
        public static string MakeFile(string dir, string name, int size, int add = 0)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, Enumerable.Range(0, size).Select(i => (byte)(i + add)).ToArray());
            return path;
        }

        /// <summary>Shows a hex view of the file on the form, once the file is loaded.</summary>
        public static VerySimpleListView Open(Form form, string path)
        {
            var view = new VerySimpleListView { Dock = DockStyle.Fill, FileSpec = path };
            form.Controls.Add(view);
            form.Show();
            WaitLoaded(view, new FileInfo(path).Length);
            return view;
        }

        public static void WaitLoaded(VerySimpleListView view, long size)
        {
            WaitFor(() => view.Stream != null && view.Stream.Size == size && view.VirtualListSize == (size + view.BytesPerLine - 1) / view.BytesPerLine);
        }

        /// <summary>The column drop-downs are shared by every view: a test starts from the defaults.</summary>
        public static void DefaultColumnModes()
        {
            MenuItem(ContextMenuStripColumnViewMode.Instance(0, null, null), "Hex").PerformClick();
            MenuItem(ContextMenuStripColumnViewMode.Instance(1, null, null), "ASCII Text").PerformClick();
        }

        /// <summary>A left click, or double-click, on the first data column's byte at address (unscrolled).</summary>
        public static MouseEventArgs ClickOn(VerySimpleListView view, long address, int clicks = 1)
        {
            var lineHeight = (float)view.GetType().GetProperty("LineHeight", Any).GetValue(view);
            var top = (float)view.GetType().GetProperty("ClipBoundsY", Any).GetValue(view);
            var groupWidth = Field<float[]>(view, "m_CharacterGroupWidth")[0];
            int x = VSLV.NativeMethods.GetHeaderPositon(Field<ListView>(view, "userDrawnObjectListView1"), 1).X + (int)(groupWidth * (address % view.BytesPerLine + 0.5f));
            return new MouseEventArgs(MouseButtons.Left, clicks, x, (int)(top + lineHeight * (address / view.BytesPerLine + 0.5f)), 0);
        }

        public static long Cursor(VerySimpleListView view)
        {
            return Field<gridPosition>(view, "SelectedRange").StartAddress;
        }

        public static void Select(VerySimpleListView view, long start, long end)
        {
            Field<gridPosition>(view, "SelectedRange").setAddressRange(start, end, view.Stream.Size - 1, view.BytesPerLine);
        }

        /// <summary>
        /// Presses keys through target's key handler, the hex view's unless named, or hands it
        /// args (a click) instead. Shift and Ctrl are held meanwhile in Mono's X11 key table,
        /// where Control.ModifierKeys reads them.
        /// </summary>
        public static void Key(object target, Keys keys, string handler = "pxHexViewer_KeyDown", EventArgs args = null)
        {
            var keyboard = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var table = Field<byte[]>(keyboard, "key_state_table");
            table[0x10] = (byte)((keys & Keys.Shift) != 0 ? 0x80 : 0);
            table[0x11] = (byte)((keys & Keys.Control) != 0 ? 0x80 : 0);
            Call(target, handler, target, args ?? new KeyEventArgs(keys));
            table[0x10] = table[0x11] = 0;
        }
    }
}
