using System.Reflection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObveTec.Tests
{
    /// <summary>
    /// Shows controls on a real form under Xvfb and raises their protected event methods, as
    /// Windows Forms does for a user's mouse and keys.
    /// </summary>
    internal static class Ui
    {
        public static Form Show(params Control[] controls)
        {
            var form = new Form { Width = 600, Height = 400 };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(controls);
            form.Controls.Add(panel);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static void Raise(object target, string method, object args)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null);
            info.Invoke(target, new[] { args });
        }

        public static MouseEventArgs LeftClick => new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);

        /// <summary>
        /// Answers the next modal dialog as a user would: answer reads or fills the dialog's form
        /// and names the button to press.
        /// </summary>
        public static void Answer(Func<Form, string> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null) return;
                timer.Stop();
                var button = answer(dialog);
                dialog.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
        }

        /// <summary>Pumps the UI thread until the worker's task has ended.</summary>
        public static void Wait(Task task)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!task.IsCompleted && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            task.Wait();
        }
    }
}
