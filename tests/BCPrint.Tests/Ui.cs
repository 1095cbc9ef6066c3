using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace BCPrint.Tests
{
    /// <summary>Drives forms as a user would: shows them, reads their controls and answers message boxes.</summary>
    internal static class Ui
    {
        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Shows the form modally, runs whenShown once it is up, then closes it.</summary>
        public static void ShowDialog(Form form, Action whenShown)
        {
            ExceptionDispatchInfo error = null;
            form.Shown += (s, e) => form.BeginInvoke(new Action(() =>
            {
                try { whenShown(); }
                catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
                finally { if (!form.IsDisposed) form.Close(); }
            }));
            form.ShowDialog();
            form.Dispose();
            error?.Throw();
        }
    }

    /// <summary>Answers each message box that opens with the button that answer names, and keeps its text.</summary>
    internal sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        private readonly Timer m_timer = new Timer { Interval = 50 };

        public MessageBoxes(Func<string, string> answer = null)
        {
            m_timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    var text = Ui.Get<string>(box, "msgbox_text");
                    var buttons = Ui.Get<Button[]>(box, "buttons");
                    if (buttons == null) continue;
                    Shown.Add(text);
                    var wanted = answer?.Invoke(text) ?? "OK";
                    buttons.First(b => b != null && b.Text == wanted).PerformClick();
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
