using System;
using System.Reflection;

/// <summary>
/// TestChild.exe &lt;test assembly&gt; &lt;class&gt; &lt;method&gt;: makes the class (parameterless constructor), calls the
/// method and disposes the instance, as xunit does, but in a fresh process: the game's static singletons start clean.
/// Exit code 0 when it passed; otherwise the failure goes to stderr and the code is 1.
/// </summary>
public static class TestChild
{
    public static int Main(string[] vArgs)
    {
        int iCode = 0;
        try
        {
            Type vType = Assembly.LoadFrom(vArgs[0]).GetType(vArgs[1], true);
            object vTest = Activator.CreateInstance(vType);
            try
            {
                vType.GetMethod(vArgs[2], BindingFlags.Public | BindingFlags.Instance).Invoke(vTest, null);
            }
            finally
            {
                (vTest as IDisposable)?.Dispose();
            }
        }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Console.Error.WriteLine(e);
            iCode = 1;
        }
        Console.Out.Flush();
        Console.Error.Flush();
        // The game's and the server stand-in's threads must not keep the process alive.
        Environment.Exit(iCode);
        return iCode;
    }
}
