using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Sellania.Tests.GuiControls
{
    /// <summary>
    /// The GuiControls tests share one collection, so that only one of them drives Windows Forms
    /// at a time.
    /// </summary>
    [CollectionDefinition("GuiControls")]
    public class GuiCollection
    {
    }

    /// <summary>
    /// Runs Windows Forms code of the tests on a UI thread of its own and answers the message
    /// boxes it shows.
    /// </summary>
    internal static class Gui
    {
        /// <summary>
        /// Runs the action on a new STA thread with the invariant culture and rethrows what it
        /// throws; fails after a minute, e.g. on a message box nobody answers.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.CurrentCulture = CultureInfo.InvariantCulture;
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "The UI thread did not finish within a minute.");
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// A shown form holding the control, filling it.
        /// </summary>
        public static Form Show(Control control)
        {
            Form form = new Form { Width = 640, Height = 480 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Answers the message boxes titled caption that open on this thread from now on.
        /// </summary>
        public class Answerer
        {
            public DialogResult Answer;
            public int Count;
        }

        /// <summary>
        /// From now on every form titled caption that opens on this thread, as a message box
        /// does, is closed with the answerer's current Answer and counted.
        /// </summary>
        public static Answerer Answer(string caption, DialogResult answer)
        {
            Answerer answerer = new Answerer { Answer = answer };
            List<Form> answered = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.Text == caption && !answered.Contains(form))
                    {
                        answered.Add(form);
                        answerer.Count++;
                        form.DialogResult = answerer.Answer;
                    }
                }
            };
            timer.Start();
            return answerer;
        }

        public static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }
    }
}
