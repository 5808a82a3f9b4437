/*
 * Holds a lazily created single instance whose UpdateLogic takes the current time and does nothing
 * with it.
 */
using UnityEngine;

public class MainCityManager
{
    public MainCityManager()
    {
    }

    private static MainCityManager instance = null;

    public static MainCityManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MainCityManager();
            }

            return instance;
        }
    }

    public void UpdateLogic(Fix64 fCurrentTime)
    {
    }
}
