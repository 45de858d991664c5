/*
 * Gives tests reflection access to private handlers and fields of the program's forms, and answers
 * modal windows that would otherwise block the test thread. Call, Click, Get and Set find members
 * by name, non-public and static ones included. Answering polls the open forms every 100 ms while
 * its action runs. The assembly attribute turns off parallel tests, since Application.OpenForms
 * and the timer's message loop are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinoVex.MailMigration.Tests
{
    // Drives the program's screens as a user would: handlers by name, controls by field name,
    // and modal windows (alerts, dialogs) answered by a callback while they are shown.
    static class Ui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object p_objTarget, string p_strMethod, params object[] p_arrArgs)
        {
            // A Type argument targets static methods, invoked with a null instance. The first
            // method with the right name and argument count wins, so overloads with equal counts
            // are not told apart.
            Type objType = p_objTarget as Type ?? p_objTarget.GetType();
            foreach (MethodInfo objMethod in objType.GetMethods(All))
                if (objMethod.Name == p_strMethod && objMethod.GetParameters().Length == p_arrArgs.Length)
                    return objMethod.Invoke(p_objTarget is Type ? null : p_objTarget, p_arrArgs);
            throw new MissingMethodException(objType.Name, p_strMethod);
        }

        public static void Click(object p_objTarget, string p_strHandler)
        {
            // Handlers get a null sender and EventArgs.Empty.
            Call(p_objTarget, p_strHandler, null, EventArgs.Empty);
        }

        public static T Get<T>(object p_objTarget, string p_strField)
        {
            Type objType = p_objTarget.GetType();
            while (objType.GetField(p_strField, All) == null) objType = objType.BaseType;
            return (T)objType.GetField(p_strField, All).GetValue(p_objTarget);
        }

        public static void Set(object p_objTarget, string p_strField, object p_objValue)
        {
            Type objType = p_objTarget.GetType();
            while (objType.GetField(p_strField, All) == null) objType = objType.BaseType;
            objType.GetField(p_strField, All).SetValue(p_objTarget, p_objValue);
        }

        // Runs p_actRun; every window that opens meanwhile (other than those open before) is handed
        // to p_fnAnswer, which fills it in and returns the result that closes it. Returns the
        // texts of the windows seen, in order.
        public static List<string> Answering(Func<Form, DialogResult> p_fnAnswer, Action p_actRun)
        {
            var lstSeen = new List<string>();
            var objBefore = new HashSet<Form>();
            // Windows already open are remembered so they are never answered.
            foreach (Form f in Application.OpenForms) objBefore.Add(f);
            var objTimer = new Timer { Interval = 100 };
            // A Windows Forms timer ticks on the UI thread's message loop, which ShowDialog keeps
            // pumping, so this runs while p_actRun is blocked in a dialog.
            objTimer.Tick += delegate
            {
                // Copied first, since closing a form changes OpenForms mid-loop.
                foreach (Form f in new List<Form>(EnumerateForms()))
                    if (!objBefore.Contains(f) && f.Visible && f.Modal)
                    {
                        // Windows with a msgbox_text field are reported by it, and others by the
                        // text of their labels and text boxes.
                        FieldInfo objMessage = f.GetType().GetField("msgbox_text", All);
                        lstSeen.Add(f.Text + ": " + (objMessage != null ? objMessage.GetValue(f) : Texts(f)));
                        DialogResult r = p_fnAnswer(f);
                        // None leaves the window open for callbacks that close it through its own
                        // handler.
                        if (r != DialogResult.None) { f.DialogResult = r; f.Close(); }
                    }
            };
            objTimer.Start();
            try { p_actRun(); }
            finally { objTimer.Stop(); objTimer.Dispose(); }
            return lstSeen;
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        static string Texts(Control p_objControl)
        {
            string strText = "";
            // Recurses into nested containers, adding each label's and text box's text followed by
            // a space.
            foreach (Control c in p_objControl.Controls) strText += (c is Label || c is TextBox ? c.Text + " " : "") + Texts(c);
            return strText;
        }
    }
}
