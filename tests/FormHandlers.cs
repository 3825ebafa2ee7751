using System;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Reaches a form's private controls and handlers as the form's own events do.
    /// </summary>
    public static class FormHandlers
    {
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Raise(object form, string handler)
        {
            try
            {
                form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
