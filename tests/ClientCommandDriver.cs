using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PELRENIX.STB.Client;

namespace Stb.Tests
{
    /// <summary>
    /// Works the flight commands from inside the client's application domain (see ClientBoardSession.Open):
    /// a right click on a flight's row opens its menu as the mouse does, items run as a click does, keys
    /// reach the board as the keyboard gives them, and message boxes are read and closed.
    /// </summary>
    public sealed class ClientCommandDriver : MarshalByRefObject
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public override object InitializeLifetimeService() { return null; }

        private static Form Find(string typeName)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.IsHandleCreated && (f.GetType().Name == typeName || f.GetType().BaseType.Name == typeName));
        }

        private static T OnBoard<T>(Func<STBClient, T> look)
        {
            Form board = Find("STBClient");
            return (T)board.Invoke(new Func<T>(() => look((STBClient)board)));
        }

        private static object Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        private static void Call(object owner, string name, params object[] arguments)
        {
            owner.GetType().GetMethod(name, Members, null, arguments.Select(a => a.GetType()).ToArray(), null).Invoke(owner, arguments);
        }

        private static ContextMenu FlightMenu(STBClient board) { return (ContextMenu)Field(board, "_flightContextMenu"); }

        /// <summary>
        /// Right-clicks the upper grid's row whose column shows the value and gives the flight menu's items,
        /// each "text" or "text (off)" when disabled; separators are left out.
        /// </summary>
        public string[] RightClick(string column, string value)
        {
            Form board = Find("STBClient");
            ContextMenu menu = OnBoard(b => FlightMenu(b));
            object popup = null;
            board.BeginInvoke(new Action(() =>
            {
                DataGridView grid = (DataGridView)board.Controls.Find("upperGrid", true)[0];
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[column].FormattedValue) == value);
                System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns[column].Index, row.Index, false);
                Call(grid, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
            }));
            // The menu holds the window thread in its own loop while it is open: read it, then close it.
            for (DateTime stop = DateTime.UtcNow.AddSeconds(10); popup == null && DateTime.UtcNow < stop; Thread.Sleep(100))
                popup = OnBoard(b => Field(menu, "Wnd"));
            return OnBoard(b =>
            {
                if (popup == null) throw new InvalidOperationException("no menu");
                string[] items = menu.MenuItems.Cast<MenuItem>().Where(m => m.Text != "-").Select(m => m.Enabled ? m.Text : m.Text + " (off)").ToArray();
                object tracker = Field(menu, "tracker");
                tracker.GetType().GetMethod("Deactivate", Members).Invoke(tracker, null);
                return items;
            });
        }

        /// <summary>Runs the flight menu's item with the text (posted, so a window it opens does not hold the test).</summary>
        public void Command(string text)
        {
            Form board = Find("STBClient");
            board.BeginInvoke(new Action(() => FlightMenu((STBClient)board).MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick()));
        }

        /// <summary>Presses a key on the board as the keyboard does (posted).</summary>
        public void Key(Keys key)
        {
            Form board = Find("STBClient");
            board.BeginInvoke(new Action(() => Call(board, "OnKeyDown", new KeyEventArgs(key))));
        }

        /// <summary>Sets a live setting (a hot key's command, a simulator key), as the settings notebook leaves it.</summary>
        public void SetLiveSetting(string name, string value)
        {
            OnBoard(board => Set(Field(board, "_liveSettings"), name, value));
        }

        private static object Set(object settings, string name, string value)
        {
            FieldInfo setting = settings.GetType().GetField(name, Members);
            setting.SetValue(settings, setting.FieldType.IsEnum ? Enum.Parse(setting.FieldType, value) : Convert.ChangeType(value, setting.FieldType));
            return settings;
        }

        /// <summary>
        /// Changes live settings ("name=value") as the settings dialogue does around its OK: the simulator's key
        /// mappings are cleared, then mapped again per the settings, and the board gets scroll bars or paging.
        /// </summary>
        public void ApplySettings(params string[] settings)
        {
            OnBoard(board =>
            {
                object live = Field(board, "_liveSettings");
                Call(board, "ClearFsKeyMappings", live);
                foreach (string setting in settings)
                    Set(live, setting.Substring(0, setting.IndexOf('=')), setting.Substring(setting.IndexOf('=') + 1));
                Call(board, "MapFsKeysToTB");
                return typeof(STBClient).GetMethod("ConfigureVerticalScroll", Members).Invoke(board, null);
            });
        }

        /// <summary>
        /// Sets the board window's height and gives the old one; 0 makes the upper grid show one whole row, whether
        /// Mono still counts its horizontal scroll bar or not.
        /// </summary>
        public int BoardHeight(int height)
        {
            return OnBoard(board =>
            {
                int old = board.Height;
                DataGridView grid = (DataGridView)board.Controls.Find("upperGrid", true)[0];
                int oneRow = grid.ColumnHeadersHeight + grid.Rows[0].Height + SystemInformation.HorizontalScrollBarHeight + 2;
                board.Height = height > 0 ? height : old - grid.ClientSize.Height + oneRow;
                return old;
            });
        }

        /// <summary>The page counter's text and the upper grid's first row as the paging left it, "Page 1 of 2|0".</summary>
        public string Paging()
        {
            return OnBoard(board => board.Controls.Find("PageCounter", true)[0].Text + "|" + ((DataGridView)board.Controls.Find("upperGrid", true)[0]).FirstDisplayedScrollingRowIndex);
        }

        /// <summary>A field of the board, as text.</summary>
        public string Value(string field) { return OnBoard(board => Convert.ToString(Field(board, field))); }

        public bool MenuStripShown() { return OnBoard(board => board.Controls.Find("menuStrip1", true)[0].Visible); }

        /// <summary>Waits (up to 20 s) for a message box, gives its text and closes it with its first button.</summary>
        public string Message(int seconds = 20)
        {
            DateTime stop = DateTime.UtcNow.AddSeconds(seconds);
            Form box;
            while ((box = Find("MessageBoxForm")) == null && DateTime.UtcNow < stop)
                Thread.Sleep(100);
            if (box == null)
                return null;
            return (string)box.Invoke(new Func<string>(() =>
            {
                string text = (string)Field(box, "msgbox_text");
                box.Controls.OfType<Button>().First().PerformClick();
                return text;
            }));
        }

        /// <summary>Waits (up to 30 s) until the board's field (or MenuStripShown, Paging) reads as expected.</summary>
        public bool WaitUntil(string field, string expected)
        {
            Func<string> read = () => field == "MenuStripShown" ? MenuStripShown().ToString() : field == "Paging" ? Paging() : Value(field);
            DateTime stop = DateTime.UtcNow.AddSeconds(30);
            while (read() != expected && DateTime.UtcNow < stop)
                Thread.Sleep(200);
            return read() == expected;
        }
    }
}
