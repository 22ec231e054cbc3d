using System;
using System.Reflection;

// Calls the private event handlers of a form under test and reads its private controls.
internal static class Handlers
{
    private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

    public static void Run(object form, string handler)
    {
        try
        {
            // The handlers are called with a null sender and empty arguments.
            form.GetType().GetMethod(handler, Members).Invoke(form, new object[] { null, EventArgs.Empty });
        }
        catch (TargetInvocationException ex)
        {
            // Rethrows the handler's own exception rather than the reflection wrapper, so tests
            // can assert on its type.
            throw ex.InnerException;
        }
    }

    public static T Field<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, Members).GetValue(form);
    }
}
