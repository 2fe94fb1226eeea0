using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Reaches the forms' own fields and handlers, and answers the dialogs that a handler opens.
internal static class Dialogs
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Get<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Members).GetValue(target);
    }

    public static object Call(object target, string name, params object[] args)
    {
        return (target as Type ?? target.GetType()).GetMethod(name, Members).Invoke(target is Type ? null : target, args);
    }

    public static void Click(object form, string handler)
    {
        Call(form, handler, null, EventArgs.Empty);
    }

    // Runs the action; every form that opens meanwhile is handed to answer, and message boxes are
    // closed. Returns the texts of the message boxes.
    public static List<string> Answer(Action action, Action<Form> answer = null)
    {
        List<string> texts = new List<string>();
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    texts.Add(form.GetType().GetField("msgbox_text", Members).GetValue(form).ToString());
                    form.Close();
                }
                else if (answer != null && form.Visible)
                    answer(form);
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return texts;
    }
}
