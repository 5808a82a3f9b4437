using UnityEngine;

public class RobotCenter : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // The debug, database and network helpers are initialized before settings and robots,
        // which depend on them.
        ToolKitBaseDebugManager.Instance.Init();
        ToolKitBaseDBManager.Instance.Init();
        ToolKitNWHelper.Instance.Init();

        GameSetting.Instance.InitDefault();

        RobotManager.Instance.Init();
    }

    // Update is called once per frame
    void Update()
    {
        // All simulated robots are ticked once per frame from this single component.
        RobotManager.Instance.Update();
    }
}
