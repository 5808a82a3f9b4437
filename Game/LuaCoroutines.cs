using UnityEngine;
using LuaInterface;

public class LuaCoroutines : MonoBehaviour
{
    /// <summary>
    /// Null before Start and again after the coroutine finishes, so Update becomes a no-op.
    /// </summary>
    LuaThread co;

    // A Lua coroutines test (will take ~10 seconds to run)
    string script =
    @"
            luanet.load_assembly('UnityEngine')
            local Time = luanet.import_type('UnityEngine.Time')

            -- This yields every frame that the global game time is still less than the desired timestamp
            function waitSeconds(t)
                local timeStamp = Time.time + t
                while Time.time < timeStamp do
                    coroutine.yield()
                end
            end

            function fib(n)
                local a, b = 0, 1
                while n > 0 do
                    a, b = b, a + b
                    n = n - 1
                end

                return a
            end

            function myFunc()
                print('Coroutine started')
                local i = 0
                for i = 0, 10, 1 do
                    print(fib(i))
                    waitSeconds(1)
                end
                print('Coroutine ended')
            end
        ";

    /// <summary>
    /// Starting the thread runs myFunc up to its first yield; Update resumes it from there.
    /// </summary>
    void Start()
    {
        // Create a script environment
        LuaState lua = new LuaState();

        // Load our script
        lua.DoString(script);

        // Get our function object
        LuaFunction func = lua.GetFunction("myFunc");

        // Make a C# wrapper around that function object, calls to C#.Resume()/C#.Call are analogous to Lua's coroutine.resume()
        co = new LuaInterface.LuaThread(lua, func);
        // Resumes are driven by Update, so each loop pass in waitSeconds takes one frame until the
        // timestamp passes.
        co.Start();
    }

    /// <summary>
    /// Each frame either steps the coroutine once or, when it is dead, reports exit once and drops
    /// it.
    /// </summary>
    void Update()
    {
        if (co == null)
            return;

        if (!co.IsDead())
            co.Resume();
        else
        { 
            print("Coroutine has exited.");
            // Clearing the field stops the exit message from printing again on later frames.
            co = null;
        }
    }
}
