/*
 * Turns activation notices into one-off tutorial lessons. Start clears the three static flags and
 * subscribes DDTutorialEvent to the lizard and claw events of DDay.DDObjectsPool, and OnDestroy
 * unsubscribes. The first call with a recognised event name looks up that name's lesson component,
 * launches it through LaunchEvent and sets its flag.
 */
using UnityEngine;
using TimeManagerEngine;

public class DDTutorialEventManager : MonoBehaviour {

    private TutorialImplementation implementation;
    /// <summary>
    /// The flags are static, so the once-only state is shared by every instance, and each Start
    /// resets it.
    /// </summary>
    private static bool isClawActivation;
    private static bool isPterodactilIsKill;
    private static bool isLizardActivation;

    void Start () {
        isClawActivation = false;
        isPterodactilIsKill = false;
        isLizardActivation = false;

        DDay.DDObjectsPool.LizardActivate += DDTutorialEvent;
        DDay.DDObjectsPool.ClawActivate += DDTutorialEvent;
    }

    void OnDestroy () {
        DDay.DDObjectsPool.LizardActivate -= DDTutorialEvent;
        DDay.DDObjectsPool.ClawActivate -= DDTutorialEvent;
    }

    public void DDTutorialEvent(string eventName)
    {
        switch (eventName)
        {
            case "PterodactilIsKill":
                if (isPterodactilIsKill == false)
                {
                    implementation = FindObjectOfType<DDTutorialImplementation12>();
                    isPterodactilIsKill = true;
                }
                break;
            case "LizardActivation":
                if (isLizardActivation == false)
                {
                    implementation = FindObjectOfType<DDTutorialImplementation21>();
                    isLizardActivation = true;
                }
                break;
            case "ClawActivation":
                if (isClawActivation == false)
                {
                    implementation = FindObjectOfType<DDTutorialImplementation34>();
                    isClawActivation = true;
                }
                break;
        }

        // A repeated or unknown name leaves implementation null, as does a lesson missing from the
        // scene, so the call only logs. Clearing the field after a launch keeps a later repeat
        // from relaunching the same lesson.
        if (implementation != null)
        {
            implementation.LaunchEvent();
            implementation = null;
        }
        else
        {
            Debug.LogFormat("<color=green>объект Скрипт урока не найден.</color>");
        }
    }
}
